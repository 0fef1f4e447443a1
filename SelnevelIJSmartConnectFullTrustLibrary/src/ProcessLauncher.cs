using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Starts a program as the ProcessLauncher helper does: "ExePath" with "ArgParam", and the runas
    /// verb when "Verb" is given and not empty.
    /// </summary>
    public class ProcessLauncher : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "Launch":
                    ret = this.Launch(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// True when the program was started; the process is not waited for.
        /// </summary>
        private bool Launch(object param)
        {
            try
            {
                var input = param as Dictionary<string, object>;
                var exePath = input["ExePath"] as string;
                var argParam = input.ContainsKey("ArgParam") ? input["ArgParam"] as string : string.Empty;
                var verb = input.ContainsKey("Verb") ? input["Verb"] as string : string.Empty;

                FullTrustTrace.TraceInfo("exePath - " + exePath);
                FullTrustTrace.TraceInfo("argParam - " + argParam);
                FullTrustTrace.TraceInfo("verb - " + verb);
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = exePath;
                processStartInfo.Arguments = argParam;

                if (!string.IsNullOrEmpty(verb))
                {
                    processStartInfo.Verb = "runas";
                }

                Process.Start(processStartInfo);
                return true;
            }
            catch (Exception exp)
            {
                FullTrustTrace.TraceError(exp.Message);
                FullTrustTrace.TraceError(exp.StackTrace);
                return false;
            }
        }
    }
}
