/*
 * Bridges string-named calls from the host into a native analytics library: CallMethod sends a
 * method name and an optional dictionary of parameters to private handlers, and each handler
 * returns a bool. Init must run first. It reads the user id, obtains the native service manager,
 * initializes it with a working folder, the app name and the package version, then creates a
 * tracker and sets its sample rate. The screen and event handlers each fill a native builder, turn
 * it into a table, send it through the tracker, dispatch the service manager and then delete the
 * builder. The wrapper instance is static and shared by every AppAnalyze4, while the
 * service-manager and tracker handles belong to each instance.
 */
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Windows.ApplicationModel;
using Windows.Storage;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Callers reach the analytics handlers only through CallMethod, because every handler is
    /// private.
    /// </summary>
    public class AppAnalyze4 : ILibraryContext
    {
        /// <summary>
        /// The package version parts are read once, from the current package identity, when the
        /// type is first used; they feed AppVersion.
        /// </summary>
        private static readonly ushort major = Package.Current.Id.Version.Major;
        private static readonly ushort minor = Package.Current.Id.Version.Minor;
        private static readonly ushort build = Package.Current.Id.Version.Build;
        /// <summary>
        /// Static, so any Init replaces the wrapper that every instance uses. It stays null until
        /// an Init gets past its UserId check, and until then the send and user-property handlers
        /// throw inside their try blocks.
        /// </summary>
        private static AppAnalyzeWrapper appAnalyzeWrapper;
        private IntPtr _manager;
        private IntPtr _tracker;
        private string _userid;
        /// <summary>
        /// Passed to SetSampleRate right after Init creates the tracker.
        /// </summary>
        private const double SamplingRate = 100;
        public IntPtr Manager { get => _manager; set => _manager = value; }
        public IntPtr Tracker { get => _tracker; set => _tracker = value; }
        /// <summary>
        /// The API secret and measurement id are handed to the native tracker, and
        /// GetInstanceTracker returns a zero handle if either one is empty. measurementid also keys
        /// tracker removal and opt-out.
        /// </summary>
        private string apisecret = "YOUR_GA4_API_SECRET";
        private string measurementid = "G-XXXXXXXXXX";
        /// <summary>
        /// Forwarded as the debug flag when the tracker is created.
        /// </summary>
        private bool bDebugMode = false;

        public string AppName { get; } = "Selnevel Inkjet Smart Connect";
        public string AppId { get; } = "";
        /// <summary>
        /// For package version 3.2.1 this yields "3.2.1". The outer Format receives that text as
        /// its format string, and it passes through unchanged because it holds no braces.
        /// </summary>
        public string AppVersion { get; } = string.Format(string.Format("{0}.{1}.{2}", major, minor, build));
        public string AppInstaller { get; } = "";
        /// <summary>
        /// Defaults that SendEvent uses when Label or Value is absent; an empty Value becomes event
        /// value 0.
        /// </summary>
        public string EventLabel { get; } = "";
        public string EventValue { get; } = "";
        /// <summary>
        /// Stays zero until Init gets the service manager. UsageSurveyOn, UsageSurveyOff and the
        /// finalizer check it, so they do nothing on an uninitialized instance.
        /// </summary>
        private IntPtr serviceManager = IntPtr.Zero;

        public AppAnalyze4()
        {
        }

        //−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
        // destructor
        //−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−−
        // deallocate resources
        ~AppAnalyze4()
        {
            // The null-conditional skips removal when no Init ever created the wrapper, and
            // RemoveTracker returns early if this instance's serviceManager is still zero.
            appAnalyzeWrapper?.RemoveTracker(serviceManager, measurementid);
        }

        /// <summary>
        /// Maps a method name to its handler and returns the handler's bool boxed as object. An
        /// unknown name returns null. param is passed through unchanged and is normally a
        /// Dictionary&lt;string, object&gt;.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            Object ret = null;
            switch (methodName)
            {
                case "Init":
                    ret = Init(param);
                    break;
                case "SetUserProperty":
                    ret = SetUserProperty(param);
                    break;
                case "Screen":
                    ret = SendScreen(param);
                    break;
                case "Event":
                    ret = SendEvent(param);
                    break;
                case "EventWithParam":
                    ret = SendEventWithParam(param);
                    break;

                // Terminate only logs and returns true; the tracker is removed in the finalizer.
                case "Terminate":
                    ret = Terminate();
                    break;
                case "UsageSurveyOn":
                    ret = UsageSurveyOn();
                    break;
                case "UsageSurveyOff":
                    ret = UsageSurveyOff();
                    break;
            }

            return ret;
        }
        /// <summary>
        /// Returns false when param has no UserId key, when the service manager handle is zero, or
        /// when anything throws. A param that is not a dictionary makes paramList null, so
        /// ContainsKey throws.
        /// </summary>
        private bool Init(object param)
        {
            FullTrustTrace.TraceInfo("Init called.");
            FullTrustTrace.TraceInfo("measurementid: " + measurementid + ".");
            FullTrustTrace.TraceInfo("AppName: " + AppName + ".");
            FullTrustTrace.TraceInfo("AppVersion: " + AppVersion + ".");

            try
            {
                Dictionary<string, object> paramList = param as Dictionary<string, object>;
                if (paramList.ContainsKey("UserId"))
                {
                    // A UserId value that is not a string yields null here rather than failing.
                    _userid = paramList["UserId"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }
                FullTrustTrace.TraceInfo("UserId: " + _userid + ".");
                appAnalyzeWrapper = new AppAnalyzeWrapper();
                if (appAnalyzeWrapper == null)
                {
                    return false;
                }

                // The service manager is needed first, because initialization, tracker creation,
                // dispatch and opt-out all take its handle.
                serviceManager = appAnalyzeWrapper.GetInstanceServiceManager();
                if (serviceManager == IntPtr.Zero)
                {
                    return false;
                }

                // Local working folder for the analytics layer under the roaming AppData folder,
                // for example %APPDATA%\Selnevel\SmartConnectG4.
                string temppath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Selnevel\SmartConnectG4");
                // id and installer are passed as null, not as the AppId and AppInstaller
                // properties.
                appAnalyzeWrapper.initialize(serviceManager, temppath, AppName, null, AppVersion, null);
                
                // The tracker handle can come back zero, for example with an empty secret. Init
                // still returns true, and SetSampleRate and every later SendTracker then return
                // early without sending.
                _tracker = appAnalyzeWrapper.GetInstanceTracker(serviceManager, apisecret, measurementid, _userid, bDebugMode);
                appAnalyzeWrapper.SetSampleRate(_tracker, SamplingRate);

                return true;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Gathers every dictionary entry into one native parameter builder, builds that into a
        /// table and stores it as user properties on the service manager. Returns true in every
        /// case, including after an exception has been caught and logged.
        /// </summary>
        private bool SetUserProperty(object param) {

            try
            {
                Dictionary<string, object> paramList = param as Dictionary<string, object>;
                IntPtr parameterBuilder = appAnalyzeWrapper.CreateParameterBuilder(null);

                foreach (var p in paramList)
                {
                    FullTrustTrace.TraceInfo($"UserProp[{p.Key}] = {p.Value}");
                    // The value's type picks the setter. Strings go as text, doubles as their
                    // ToString text, ulong and long as numbers, and bools as booleans. Any other
                    // type, including a boxed int such as 5, falls to default and is sent as the
                    // text "5". A null value also reaches default, where ToString throws and the
                    // loop stops.
                    switch (p.Value)
                    {
                        case string d:
                            appAnalyzeWrapper.SetParameterBuilderString(parameterBuilder, p.Key, d);
                            break;
                        case double d:
                            appAnalyzeWrapper.SetParameterBuilderString(parameterBuilder, p.Key, d.ToString());
                            break;
                        case ulong d:
                            appAnalyzeWrapper.SetParameterBuilderNumber(parameterBuilder, p.Key, d);
                            break;
                        case long d:
                            // The conversion keeps the value for non-negative input, so 7L becomes
                            // 7UL.
                            ulong temp = (ulong)d;
                            appAnalyzeWrapper.SetParameterBuilderNumber(parameterBuilder, p.Key, temp);
                            break;
                        case bool d:
                            appAnalyzeWrapper.SetParameterBuilderBool(parameterBuilder, p.Key, d);
                            break;
                        default:
                            appAnalyzeWrapper.SetParameterBuilderString(parameterBuilder, p.Key, p.Value.ToString());
                            break;
                    }
                }

                // The builder is deleted only after its table has been built and passed to
                // setUserproperties.
                var tableHandle = appAnalyzeWrapper.DatabaseBuild(parameterBuilder);
                appAnalyzeWrapper.setUserproperties(serviceManager, tableHandle);
                appAnalyzeWrapper.DeleteParameterBuilder(parameterBuilder);
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Sends one screen view named by the Screen key. Returns false when the key is missing or
        /// when any step throws.
        /// </summary>
        private bool SendScreen(object param) {
            try
            {
                Dictionary<string, object> paramList = param as Dictionary<string, object>;

                string screen;
                if (paramList.ContainsKey("Screen"))
                {
                    screen = paramList["Screen"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }
                // The screen name is passed as both the name and the location argument.
                IntPtr screenHandle = appAnalyzeWrapper.CreateScreenViewBuilder(screen, screen);

                var table = appAnalyzeWrapper.DatabaseBuild(screenHandle);
                // The send result is not checked. Dispatch runs regardless, and the builder is
                // deleted last, after the table built from it has been sent.
                var sendret = appAnalyzeWrapper.SendTracker(Tracker, table, IntPtr.Zero);
                appAnalyzeWrapper.Dispatch(serviceManager);
                appAnalyzeWrapper.DeleteScreenViewBuilder(screenHandle);
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Category and Action are required; Label and Value are optional. For example, Value "42"
        /// gives event value 42, and a missing or empty Value gives 0. A Value such as "abc" or
        /// "-1" makes UInt64.Parse throw, so the method logs and returns false without sending.
        /// </summary>
        private bool SendEvent(object param) { 
            try
            {
                Dictionary<string, object> paramList = param as Dictionary<string, object>;

                string category;
                if (paramList.ContainsKey("Category"))
                {
                    // as string yields null for a value that is not a string, and that null is
                    // passed on to the native builder.
                    category = paramList["Category"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }

                string action;
                if (paramList.ContainsKey("Action"))
                {
                    action = paramList["Action"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }

                string label;
                if (paramList.ContainsKey("Label"))
                {
                    label = paramList["Label"] as string;
                }
                else
                {
                    label = EventLabel;
                }

                string value;
                if (paramList.ContainsKey("Value"))
                {
                    value = paramList["Value"] as string;
                }
                else
                {
                    value = EventValue;
                }

                IntPtr eventHandle = appAnalyzeWrapper.CreateEventBuilder(category, action, label, string.IsNullOrEmpty(value) ? 0 : UInt64.Parse(value));

                var table = appAnalyzeWrapper.DatabaseBuild(eventHandle);
                var sendret = appAnalyzeWrapper.SendTracker(Tracker, table, IntPtr.Zero);
                appAnalyzeWrapper.Dispatch(serviceManager);
                appAnalyzeWrapper.DeleteEventBuilder(eventHandle);
            }
            catch(Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }

            return true;

        }
        /// <summary>
        /// Sends a dictionary as a payload of parameters only, built by CreateParameterBuilder with
        /// the same type rules as SetUserProperty. A null param returns false. A param that is not
        /// a dictionary becomes null after the cast, so an empty builder is sent.
        /// </summary>
        private bool SendEventWithParam(object param)
        {
            try
            {
                if (param == null) return false;

                Dictionary<string, object> paramList = param as Dictionary<string, object>;

                IntPtr eventHandle = appAnalyzeWrapper.CreateParameterBuilder(paramList);

                var table = appAnalyzeWrapper.DatabaseBuild(eventHandle);
                var sendret = appAnalyzeWrapper.SendTracker(Tracker, table, IntPtr.Zero);
                appAnalyzeWrapper.Dispatch(serviceManager);
                appAnalyzeWrapper.DeleteParameterBuilder(eventHandle);
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }

            return true;

        }
        /// <summary>
        /// The try block holds no work, so this returns true.
        /// </summary>
        private bool Terminate()
        {
            FullTrustTrace.TraceInfo("Terminate called.");
            try
            {
                return true;
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Clears opt-out for this measurement id before recording the license agreement;
        /// UsageSurveyOff does the reverse. Both return false before Init has produced a service
        /// manager, which also keeps them from touching the static wrapper while it is still null.
        /// </summary>
        private bool UsageSurveyOn()
        {
            FullTrustTrace.TraceInfo("LicenseOn called.");
            try
            {
                if (serviceManager == IntPtr.Zero)
                {
                    return false;
                }
                appAnalyzeWrapper.setOptOut(serviceManager, false, measurementid);
                appAnalyzeWrapper.setLicenseAgreement(serviceManager, true);
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
            return true;
        }
        private bool UsageSurveyOff()
        {
            FullTrustTrace.TraceInfo("LicenseOff called.");
            try
            {
                if (serviceManager == IntPtr.Zero)
                {
                    return false;
                }
                appAnalyzeWrapper.setOptOut(serviceManager, true, measurementid);
                appAnalyzeWrapper.setLicenseAgreement(serviceManager, false);
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
                return false;
            }
            return true;
            

        }
    }
    /// <summary>
    /// A thin layer over GA4SDKNativeMethods. Most methods return zero, false or nothing for a zero
    /// handle or an empty secret or id, without calling native code. Several forward with no check
    /// at all, such as the builder creators, DeleteScreenViewBuilder, getRegion, and the
    /// user-property and log calls.
    /// </summary>
    internal class AppAnalyzeWrapper
    {
        internal IntPtr GetInstanceServiceManager() {
            return GA4SDKNativeMethods.GAAPI_GetIServiceManager();
        }
        /// <summary>
        /// Returns zero without a native call if the service manager is zero or if the secret or
        /// measurement id is empty; userid is not checked.
        /// </summary>
        internal IntPtr GetInstanceTracker(IntPtr serviceManagerHandle, string apisecret, string measurementid, string userid, bool bDebugMode)
        {
            if (serviceManagerHandle == IntPtr.Zero || string.IsNullOrEmpty(apisecret) || string.IsNullOrEmpty(measurementid))
            {
                return IntPtr.Zero;
            }

            return GA4SDKNativeMethods.GAAPI_IsvmNewTracker(serviceManagerHandle, apisecret, measurementid, userid, bDebugMode);
        }

        internal void RemoveTracker(IntPtr serviceManagerHandle, string measurementid)
        {
            if (serviceManagerHandle == IntPtr.Zero || string.IsNullOrEmpty(measurementid))
            {
                return;
            }
            
            GA4SDKNativeMethods.GAAPI_IsvmRemoveTracker(serviceManagerHandle, measurementid);
        }
        /// <summary>
        /// Returns false when either handle is zero. That happens when DatabaseBuild got a zero
        /// builder or when the tracker was never created.
        /// </summary>
        internal bool SendTracker(IntPtr trackerHandle, IntPtr table, IntPtr userParam)
        {
            if (trackerHandle == IntPtr.Zero || table == IntPtr.Zero)
            {
                return false;
            }
            return GA4SDKNativeMethods.GAAPI_TrackerSend(trackerHandle, table, userParam);
        }

        internal void SetSampleRate(IntPtr trackerHandle, double rate)
        {
            if (trackerHandle == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_TrackerSetSampleRate(trackerHandle, rate);
        }

        internal void Dispatch(IntPtr serviceManagerHandle) {
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_IsvmDispatch(serviceManagerHandle, 1);
        }

        internal bool getOptOut(IntPtr serviceManagerHandle)
        {
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return false;
            }
            return GA4SDKNativeMethods.GAAPI_IsvmGetOptOut(serviceManagerHandle);
        }

        internal void setOptOut(IntPtr serviceManagerHandle, bool optoutFlag, string measurementid)
        {
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_IsvmSetOptOutSpecifyTracker(serviceManagerHandle, optoutFlag, measurementid);
        }

        internal IntPtr CreateScreenViewBuilder(string screen, string location)
        {
            return GA4SDKNativeMethods.GAAPI_CreateScreenViewBuilder(screen, location);
        }
        internal void DeleteScreenViewBuilder(IntPtr screenBuilder)
        {
            GA4SDKNativeMethods.GAAPI_DeleteScreenViewBuilder(screenBuilder);
        }

        internal IntPtr CreateEventBuilder(string category, string action, string label, UInt64 value)
        {
            // value is passed by reference to native code. It is this method's own copy of the
            // argument, so the caller's variable is unaffected.
            return GA4SDKNativeMethods.GAAPI_CreateEventBuilder(category, action, label, ref value);
        }
        internal void DeleteEventBuilder(IntPtr eventBuilder)
        {
            if (eventBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_DeleteEventBuilder(eventBuilder);
        }

        internal IntPtr CreateTimingBuilder(string category, UInt64 value, string name, string label)
        {
            // As with CreateEventBuilder, the by-reference value is this method's own copy.
            return GA4SDKNativeMethods.GAAPI_CreateTimingBuilder(category, ref value, name, label);
        }
        internal void DeleteTimingBuilder(IntPtr timingBuilder)
        {
            if (timingBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_DeleteTimingBuilder(timingBuilder);
        }

        /// <summary>
        /// With no dictionary, returns an empty native builder for the caller to fill. Otherwise it
        /// fills the builder using the same type mapping as SetUserProperty, but calls the native
        /// setters directly instead of going through the SetParameterBuilder methods. The caller
        /// owns the returned handle and frees it with DeleteParameterBuilder.
        /// </summary>
        internal IntPtr CreateParameterBuilder(Dictionary<string, object> dict = null)
        {
            if (dict == null)
            {
                return GA4SDKNativeMethods.GAAPI_CreateParameterBuilder();
            }
            else
            {
                IntPtr parameterBuilder = GA4SDKNativeMethods.GAAPI_CreateParameterBuilder();
                foreach (var p in dict)
                {
                    switch (p.Value)
                    {
                        case string d:
                            GA4SDKNativeMethods.GAAPI_PbSetParamString(parameterBuilder, p.Key, d);
                            break;
                        case double d:
                            // double.ToString uses the current culture, so 1.5 may become "1,5"
                            // under some locales.
                            GA4SDKNativeMethods.GAAPI_PbSetParamString(parameterBuilder, p.Key, d.ToString());
                            break;
                        case ulong d:
                            GA4SDKNativeMethods.GAAPI_PbSetParamNumber(parameterBuilder, p.Key, ref d);
                            break;
                        case long d:
                            ulong temp = (ulong)d;
                            GA4SDKNativeMethods.GAAPI_PbSetParamNumber(parameterBuilder, p.Key, ref temp);
                            break;
                        case bool d:
                            GA4SDKNativeMethods.GAAPI_PbSetParamBoolean(parameterBuilder, p.Key, ref d);
                            break;
                        default:
                            GA4SDKNativeMethods.GAAPI_PbSetParamString(parameterBuilder, p.Key, p.Value.ToString());
                            break;
                    }
                }
                return parameterBuilder;
            }
        }

        internal void DeleteParameterBuilder(IntPtr parameterBuilder)
        {
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_DeleteParameterBuilder(parameterBuilder);
        }

        /// <summary>
        /// Turns any builder handle (screen view, event or parameter) into the table that
        /// SendTracker and setUserproperties take; a zero builder yields zero.
        /// </summary>
        internal IntPtr DatabaseBuild(IntPtr db)
        {
            if (db == IntPtr.Zero)
            {
                return IntPtr.Zero;
            }
            return GA4SDKNativeMethods.GAAPI_DbBuild(db);
        }

        /// <summary>
        /// These setters skip a zero builder handle, so a builder that was never created leaves no
        /// properties set rather than raising an exception.
        /// </summary>
        internal void SetParameterBuilderString(IntPtr parameterBuilder, string key, string value)
        {
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_PbSetParamString(parameterBuilder, key, value);
        }
        internal void SetParameterBuilderNumber(IntPtr parameterBuilder, string key, UInt64 value)
        {
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_PbSetParamNumber(parameterBuilder, key, ref value);
        }
        internal void SetParameterBuilderBool(IntPtr parameterBuilder, string key, bool value)
        {
            if (parameterBuilder == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_PbSetParamBoolean(parameterBuilder, key, ref value);
        }

        /// <summary>
        /// temppath is passed as given; this method neither creates nor checks the folder.
        /// </summary>
        internal void initialize(IntPtr serviceManagerHandle, string temppath,
            string name, string id, string version, string installer)
        {
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_IsvmInitialize(serviceManagerHandle,
                temppath, name, id, version, installer);
        }

        /// <summary>
        /// The log settings take no handle and pass the value straight to native code.
        /// </summary>
        internal void setLogLevel(LogLevel logLevel)
        {
            LogLevel enumLogLevel = logLevel;
            GA4SDKNativeMethods.GAAPI_setLogLevel(enumLogLevel);
        }

        internal void setLogSize(ulong logSize)
        {
            ulong cLogSize = logSize;
            GA4SDKNativeMethods.GAAPI_setLogSize(cLogSize);
        }

        internal void setLogFile(string path)
        {
            string cPath = path;
            GA4SDKNativeMethods.GAAPI_setLogFile(cPath);
        }

        /// <summary>
        /// No zero-handle check here, unlike most other service-manager calls.
        /// </summary>
        internal bool getRegion(IntPtr serviceManagerHandle, System.Text.StringBuilder region) {
            return GA4SDKNativeMethods.GAAPI_IsvmGetRegion(serviceManagerHandle, region);
        }

        /// <summary>
        /// Forwards the table handle with no check on either handle; SetUserProperty deletes its
        /// builder right after this returns.
        /// </summary>
        internal void setUserproperties(IntPtr serviceManagerHandle, IntPtr param)
        {
            GA4SDKNativeMethods.GAAPI_IsvmSetUserproperties(serviceManagerHandle, param);
        }

        internal IntPtr getUserproperties(IntPtr serviceManagerHandle)
        {
            return GA4SDKNativeMethods.GAAPI_IsvmGetUserproperties(serviceManagerHandle);
        }

        internal void setLicenseAgreement(IntPtr serviceManagerHandle, bool licenseAgreementFlag)
        {
            if (serviceManagerHandle == IntPtr.Zero)
            {
                return;
            }
            GA4SDKNativeMethods.GAAPI_IsvmSetLicenseAgreement(serviceManagerHandle, licenseAgreementFlag);
        }

    }
}
