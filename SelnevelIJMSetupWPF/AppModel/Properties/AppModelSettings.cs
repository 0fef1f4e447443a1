using System;

namespace Selnevel.IJ.MSetup.WPF.AppModel.Properties
{
    /// <summary>
    /// Settings of the app-model layer; the application's settings class implements it.
    /// </summary>
    public interface IAppModelSettings
    {
        /// <summary>
        /// The Windows account the wizard runs under.
        /// </summary>
        AccountType LoginUserAccount { get; }

        /// <summary>
        /// Milliseconds the close waits for analytics still being sent.
        /// </summary>
        UInt32 AppAnalyzeSendTimeout { get; }

        /// <summary>
        /// The handle of the wizard's window, set once the window has one.
        /// </summary>
        IntPtr ApplicationWindowHandle { get; set; }
    }

    /// <summary>
    /// Holds the settings of the app-model layer, assigned once at startup.
    /// </summary>
    public static class AppModelSettings
    {
        public static IAppModelSettings Settings { get; set; }

        public static UInt32 AppAnalyzeSendTimeout => Settings?.AppAnalyzeSendTimeout ?? 3000;
    }
}
