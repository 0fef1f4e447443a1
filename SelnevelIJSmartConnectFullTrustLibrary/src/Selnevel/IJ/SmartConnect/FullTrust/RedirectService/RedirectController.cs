/*
 * Opens the URI stored under the NotifURI local setting with Process.Start, then logs either
 * completion or any failure.
 */
using System;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using System.Diagnostics;
using Windows.Storage;

namespace Selnevel.IJ.SmartConnect.FullTrust.RedirectService
{
    class RedirectController
    {
        public static void RedirectAsync()
        {
            FullTrustTrace.TraceInfo("Start ToastRedirect");
            try
            {
                // If the setting is missing or null, the lookup or ToString throws, and the catch
                // logs the error instead of propagating it.
                string uri = ApplicationData.Current.LocalSettings.Values["NotifURI"].ToString();
                Process.Start(uri);
                FullTrustTrace.TraceInfo("Completed RedirectAsync");
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
        }
    }
}
