using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.ComponentModel;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.SetupHelper.Properties;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Net.SetupHelper.SetupHelperCommHandler
{
    /// <summary>
    /// Class SetupHelperInterfaceHandler.
    /// </summary>
    /// <remarks>
    /// 外部exeをインストールルートのPathから呼び出す
    /// </remarks>
    /// <seealso cref="ISetupHelperCommHandler" />
    public abstract class SetupHelperCommHandlerBase : ISetupHelperCommHandler
    {
        #region field

        /// <summary>
        /// Instance of Action get setuphelper path
        /// </summary>
        private readonly Func<string> getExePath;

        #endregion field
        #region property

        /// <summary>
        /// Gets Arguments loader and Arguments start.
        /// </summary>
        protected abstract string FirstArg { get; }

        /// <summary>
        /// The type name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        public abstract T ExecuteAPI<T>(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        public abstract T ExecuteAPI<T>(string typeName, string apiName, Type[] argTypes, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        public abstract T1 ExecuteAPI<T1, T2>(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        /// <returns>The type name.</returns>
        public abstract T1 ExecuteAPI<T1, T2>(string typeName, string apiName, Type[] argTypes, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="args">The type name.</param>
        public abstract void ExecuteAPI(string typeName, string apiName, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <param name="typeName">The type name.</param>
        /// <param name="apiName">The type name.</param>
        /// <param name="argTypes">The type name.</param>
        /// <param name="args">The type name.</param>
        public abstract void ExecuteAPI(string typeName, string apiName, Type[] argTypes, ref object[] args);

        /// <summary>
        /// The type name.
        /// </summary>
        /// <param name="apiName">The type name.</param>
        /// <returns>The type name.</returns>
        public abstract bool IsTargetAPI(string apiName);
        #endregion property
        #region constractor

        /// <summary>
        ///　The type name.
        /// </summary>
        /// <param name="getExePath">The type name.</param>
        protected SetupHelperCommHandlerBase(Func<string> getExePath)
        {
            // A null getExePath is allowed here, and SetupHelperPath then reads as an empty
            // string, which makes RunAs fail.
            this.getExePath = getExePath;
        }

        #endregion constractor

        /// <summary>
        /// setup helperのパス
        /// </summary>
        public string SetupHelperPath => getExePath?.Invoke()??string.Empty;

        /// <summary>
        /// close helper
        /// </summary>
        public virtual bool Close()
        {
            // close helper
            return true;
        }

        /// <summary>
        /// open helper
        /// </summary>
        public virtual bool RunAs()
        {
            return RunAs(string.Empty);
        }

        /// <summary>
        /// 外部Exeをプロセス開始する
        /// </summary>
        protected bool RunAs(string argsAfterSecond)
        {
            // The log path is added to every launch, so it comes after all the other arguments,
            // including when there are none.
            argsAfterSecond += $" {SetupHelperConstants.SETUP_HELPER_EXEPARAM_LOGOUTPATH}:{CoreConstants.LogOutPath}";
            // SetupHelperの指定がない
            if (string.IsNullOrEmpty(SetupHelperPath))
            {
                return false;
            }
            // SetupHelperが存在しない
            var setupHelperPath = Path.Combine(SetupHelperPath??"",SetupHelperConstants.SetupHelperExeName);
            // The path returned by getExePath is a folder, and SetupHelperExeName is joined onto
            // it.
            if (!File.Exists(setupHelperPath))
            {
                return false;
            }
            // The "runas" verb only works with UseShellExecute set to true and asks Windows for
            // elevation, which may show a consent dialog.
            var psi = new ProcessStartInfo
            {
                FileName = setupHelperPath,
                Arguments = FirstArg + " " + (argsAfterSecond??string.Empty),
                Verb = "runas",
                UseShellExecute = true
            };

            try
            {
                // Process.Start can return null when ShellExecute reuses an existing process, and
                // that is reported here as a failure.
                return Process.Start(psi)!=null;
            }
            catch (Win32Exception)
            {
                // Win32Exception covers the user refusing the elevation prompt; any other
                // exception still reaches the caller.
                return false;
            }
        }
    }
}
