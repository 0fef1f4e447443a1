namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// This class is a wrapper for the underlying unmanaged Native code.
    /// </summary>
    internal static class GA4SDKNativeMethods
    {
        private const string APPANALYZEDLL = @"..\nativelib\x64\AppAnalyze4e_x64.dll";

        /// <summary>
        /// Get the Service manager object.
        /// </summary>
        /// <returns>
        /// The AppAnalyze Service Manager Handler.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_GetIServiceManager();

        /// <summary>
        /// Create a new Tracker.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="apisecret">The string of your own app api secret.</param>
        /// <param name="measurementid">The string of your own app measurement id.</param>
        /// <param name="userid">User provided client id or <see langword="null" />.</param>
        /// <returns>
        /// A new tracker handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_IsvmNewTracker(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)]string apisecret, [MarshalAs(UnmanagedType.LPWStr)] string measurementid, [MarshalAs(UnmanagedType.LPWStr)]string userid, bool bDebugMode);

        /// <summary>
        /// Remove an exist Tracker.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="trackingID">The Tracker's id, will be returned by @GAAPI_NewTracker.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmRemoveTracker(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)]string trackingID);

        /// <summary>
        /// Dispatch for tracker.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="timeoutInterval">The idle time in seconds after last successful dispatch, 0 means no need to check.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmDispatch(System.IntPtr serviceManagerHandle, int timeoutInterval);

        /// <summary>
        /// Get opt-out settings.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <returns>
        /// true if opt-out; otherwise, false.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GAAPI_IsvmGetOptOut(System.IntPtr serviceManagerHandle);

        /// <summary>
        /// Set opt-out.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="optOut">True if opt-out.</param>
        /// <param name="measurementid">The string of your own app measurement id.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmSetOptOutSpecifyTracker(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.Bool)]bool optOut, [MarshalAs(UnmanagedType.LPWStr)]string measurementid);

        /// <summary>
        /// Get License Agreement
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <returns>
        /// true if user agree the license agreement; otherwise, false.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GAAPI_IsvmGetLicenseAgreement(System.IntPtr serviceManagerHandle);

        /// <summary>
        /// Set License Agreement
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="agreement">true if user agree the license agreement.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmSetLicenseAgreement(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.Bool)]bool agreement);

        /// <summary>
        /// Create a new Screen builder.
        /// </summary>
        /// <returns>
        /// The new Screen builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_CreateScreenViewBuilder([MarshalAs(UnmanagedType.LPWStr)]string screen, [MarshalAs(UnmanagedType.LPWStr)] string location);

        /// <summary>
        /// Delete Screen builder.
        /// </summary>
        /// <param name="screenBuilder">The screen builder's handle.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_DeleteScreenViewBuilder(System.IntPtr screenBuilder);

        /// <summary>
        /// Create a new Event builder.
        /// </summary>
        /// <param name="category">A string object</param>
        /// <param name="action">A string object</param>
        /// <param name="label">A string object</param>
        /// <param name="value">An unsigned long number</param>
        /// <returns>
        /// The Event builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_CreateEventBuilder([MarshalAs(UnmanagedType.LPWStr)] string category, [MarshalAs(UnmanagedType.LPWStr)] string action, [MarshalAs(UnmanagedType.LPWStr)] string label, ref ulong value);

        /// <summary>
        /// Delete a exist Event builder.
        /// </summary>
        /// <param name="eventBuilder">The Event builder's handle.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_DeleteEventBuilder(System.IntPtr eventBuilder);

        /// <summary>
        /// Create a new Timing builder.
        /// </summary>
        /// <param name="category">A string object</param>
        /// <param name="value">An unsigned long number</param>
        /// <param name="name">A string object</param>
        /// <param name="label">A string object</param>
        /// <returns>
        /// The Timing builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_CreateTimingBuilder([MarshalAs(UnmanagedType.LPWStr)]string category, ref ulong value, [MarshalAs(UnmanagedType.LPWStr)]string name, [MarshalAs(UnmanagedType.LPWStr)]string label);

        /// <summary>
        ///  Delete a exist Timing builder.
        /// </summary>
        /// <param name="timingBuilder">The Timing builder's handle.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_DeleteTimingBuilder(System.IntPtr timingBuilder);

        /// <summary>
        /// Create a new Parameter builder.
        /// </summary>
        /// <returns>
        /// The new Parameter builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_CreateParameterBuilder();

        /// <summary>
        /// Delete a exist Parameter builder.
        /// </summary>
        /// <param name="parameterBuilder">The Parameter builder's handle.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_DeleteParameterBuilder(System.IntPtr parameterBuilder);

        /// <summary>
        ///  Build the event data and send it to tracker's dispatcher..
        /// </summary>
        /// <param name="trackerHandle">The Tracker's handle.</param>
        /// <param name="table">The Event/Screen builder or service launch object, it's a nullptr in this function.</param>
        /// <param name="userParam">The Parameter builder's handle.</param>
        /// <returns>
        /// true if success to call dispatcher & call back.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GAAPI_TrackerSend(System.IntPtr trackerHandle, System.IntPtr table, System.IntPtr userParam);

        /// <summary>
        /// Sets a sample rate.
        /// </summary>
        /// <param name="trackerHandle">The Tracker's handle.</param>
        /// <param name="parameters">The sample rate.</param>
        /// <returns>
        /// true if it succeeds; otherwise, false.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GAAPI_TrackerSetSampleRate(System.IntPtr trackerHandle, double parameters);

        /// <summary>
        /// Build the parameter from DB string.
        /// </summary>
        /// <param name="db">The parameter's DB string.</param>
        /// <returns>
        /// The new parameter handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_DbBuild(System.IntPtr db);

        /// <summary>
        /// Sets the param string.
        /// </summary>
        /// <param name="parameterBuilder">The parameter's handle.</param>
        /// <param name="key">The parameter's property key.</param>
        /// <param name="value">A string object.</param>
        /// <returns>
        /// The parameter builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_PbSetParamString(System.IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)]string key, [MarshalAs(UnmanagedType.LPWStr)]string value);

        /// <summary>
        /// Sets the param number.
        /// </summary>
        /// <param name="parameterBuilder">The parameter's handle.</param>
        /// <param name="key">The parameter's property key.</param>
        /// <param name="value">An unsigned number.</param>
        /// <returns>
        /// The parameter builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_PbSetParamNumber(System.IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)]string key, ref ulong value);

        /// <summary>
        /// Sets the param Boolean.
        /// </summary>
        /// <param name="parameterBuilder">The parameter's handle.</param>
        /// <param name="key">The parameter's property key.</param>
        /// <param name="value">A boolean value.</param>
        /// <returns>
        /// The parameter builder handle.
        /// </returns>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_PbSetParamBoolean(System.IntPtr parameterBuilder, [MarshalAs(UnmanagedType.LPWStr)]string key, ref bool value);

        /// <summary>
        /// Setup the installate information.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="temppath">The folder path of your application local temoporary folder.</param>
        /// <param name="name">The string of your application name .</param>
        /// <param name="id">The string of your application id.</param>
        /// <param name="version">The string of your application version.</param>
        /// <param name="installer">The string of your application installer's.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmInitialize(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)]string temppath, [MarshalAs(UnmanagedType.LPWStr)] string name, [MarshalAs(UnmanagedType.LPWStr)] string id, [MarshalAs(UnmanagedType.LPWStr)] string version, [MarshalAs(UnmanagedType.LPWStr)] string installer);

        /// <summary>
        /// Sets the log level.
        /// </summary>
        /// <param name="logLevel">Log Level</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_setLogLevel(LogLevel logLevel);

        /// <summary>
        /// Sets the size of the log.
        /// </summary>
        /// <param name="size">Size.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_setLogSize(ulong size);

        /// <summary>
        /// Sets the log file name.
        /// </summary>
        /// <param name="logFile">Log file.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_setLogFile([MarshalAs(UnmanagedType.LPWStr)]string logFile);

        /// <summary>
        /// Gets the region.
        /// </summary>
        /// <param name="serviceManagerHandle">The AppAnalyze SDK Service Manager's handle.</param>
        /// <param name="region">Region.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern bool GAAPI_IsvmGetRegion(System.IntPtr serviceManagerHandle, [MarshalAs(UnmanagedType.LPWStr)]System.Text.StringBuilder region);

        /// <summary>
        /// Sets the user properties.
        /// </summary>
        /// <param name="serviceManagerHandle">Service manager handle.</param>
        /// <param name="param">Parameter.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern void GAAPI_IsvmSetUserproperties(System.IntPtr serviceManagerHandle, System.IntPtr param);

        /// <summary>
        /// Gets the user properties.
        /// </summary>
        /// <returns>The user properties.</returns>
        /// <param name="serviceManagerHandle">Service manager handle.</param>
        [DllImport(APPANALYZEDLL, CallingConvention = CallingConvention.StdCall)]
        internal static extern System.IntPtr GAAPI_IsvmGetUserproperties(System.IntPtr serviceManagerHandle);
    }
}
