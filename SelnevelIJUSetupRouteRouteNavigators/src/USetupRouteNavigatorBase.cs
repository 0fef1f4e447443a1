using System;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.Route.RouteNavigators
{
    /// <summary>
    /// Selnevel SmartGS SelectTarget navigator class
    /// </summary>
    /// <typeparam name="T">the type of class to be generics</typeparam>
    public abstract class USetupRouteNavigatorBase<T> : USetupRouteNavigatorBase where T : class
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="USetupRouteNavigatorBase{T}"/>
        /// </summary>
        protected USetupRouteNavigatorBase()
        {
            // Activator needs T to have a public parameterless constructor, or construction
            // throws. The instance is made once per navigator.
            MsRouteNavigator = Activator.CreateInstance(typeof(T)) as T;
        }

        /// <summary>
        /// Gets a MS route navigator
        /// </summary>
        public T MsRouteNavigator { get; }
    }

    /// <summary>
    /// Selnevel SmartGS SelectTarget navigator class
    /// </summary>
    public abstract class USetupRouteNavigatorBase : Common.ViewModel.Base.RouteNavigatorBase
    {
        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal abstract string GetNextViewModelNameBase();

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        public override string GetNextViewModelName()
        {
            // Routing branches on the four architecture and OS mode pairs. Any other combination
            // falls through to null.
            if (
                USetupViewModelSettings.CurrentArc == CpuArchitecture.X86X64
                && USetupViewModelSettings.CurrentOsMode == OsMode.Normal
                )
            {
                // An unknown admin-rights state (null) is routed the same as false, so only a
                // definite true takes the helper-executed path.
                if (
                    !USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth.HasValue
                    || !USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth.GetValueOrDefault()
                    )
                {
                    return GetNextVmNameForx86x64User();
                }
                else
                {
                    return GetNextVmNameForx86x64UserSetupHelperExecuted();
                }
            }
            else if
                (
                    USetupViewModelSettings.CurrentArc == CpuArchitecture.X86X64
                    && USetupViewModelSettings.CurrentOsMode == OsMode.Smode
                )
            {
                // S mode ignores the admin-rights flag entirely.
                return GetNextVmNameForx86x64UserSmode();
            }
            else if
                (
                    USetupViewModelSettings.CurrentArc == CpuArchitecture.Arm64
                    && USetupViewModelSettings.CurrentOsMode == OsMode.Normal
                )
            {
                if (
                    !USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth.HasValue
                    || !USetupViewModelSettings.IsSetupHelperExecutedWithAdmAuth.GetValueOrDefault()
                    )
                {
                    return GetNextVmNameForArm64User();
                }
                else
                {
                    return GetNextVmNameForArm64UserSetupHelperExecuted();
                }
            }
            else if (
                USetupViewModelSettings.CurrentArc == CpuArchitecture.Arm64
                && USetupViewModelSettings.CurrentOsMode == OsMode.Smode
                )
            {
                return GetNextVmNameForArm64UserSmode();
            }

            // Null means no next screen is defined for this architecture and mode.
            return null;
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextViewModelNameBaseForSmode()
        {
            // By default S mode routes like the shared path. Subclasses override this hook to
            // diverge only in S mode.
            return GetNextViewModelNameBase();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForx86x64User()
        {
            // The per-case hooks below all fall back to GetNextViewModelNameBase. A subclass
            // overrides just the cases that differ.
            return GetNextViewModelNameBase();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForArm64User()
        {
            return GetNextViewModelNameBase();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForx86x64UserSetupHelperExecuted()
        {
            // Without an override, the helper-executed case routes exactly like the non-admin
            // case.
            return GetNextVmNameForx86x64User();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForArm64UserSetupHelperExecuted()
        {
            // As on x86/x64, without an override the admin case here shares the non-admin route.
            return GetNextVmNameForArm64User();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForx86x64UserSmode()
        {
            // Both architectures' S mode hooks funnel into one S mode hook. Overriding that single
            // hook changes both architectures.
            return GetNextViewModelNameBaseForSmode();
        }

        /// <summary>
        /// Gets a next view model name
        /// </summary>
        /// <returns>Next view model name</returns>
        internal virtual string GetNextVmNameForArm64UserSmode()
        {
            return GetNextViewModelNameBaseForSmode();
        }
    }
}
