/*
 * Starts the executable named on the command line with the given arguments, optionally elevated,
 * tracing the inputs; it returns 0 once launched and 1 on any exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Selnevel.IJ.SmartConnect.FullTrust.Common;

namespace ProcessLauncher
{
  class Program
  {
    static int Main(string[] args)
    {
      try
      {
        var argsList = new List<string>(args);
        // With fewer than two arguments this throws, and the catch below returns 1.
        var exePath  = argsList[0];
        var argParam = argsList[1];
        var verb     = args.Length > 2 ? argsList[2] : string.Empty;

        FullTrustTrace.TraceInfo("exePath - " + exePath);
        FullTrustTrace.TraceInfo("argParam - " + argParam);
        FullTrustTrace.TraceInfo("verb - " + verb);
        ProcessStartInfo processStartInfo = new ProcessStartInfo();
        processStartInfo.FileName = exePath;
        processStartInfo.Arguments = argParam;

        if(!string.IsNullOrEmpty(verb))
        {
          // Any non-empty third argument requests elevation; its actual text is ignored.
          processStartInfo.Verb = "runas";
        }
        

        // Does not wait for the started process to exit.
        Process.Start(processStartInfo);
        return 0;
      }
      catch (Exception exp)
      {
        FullTrustTrace.TraceInfo(exp.Message);
        FullTrustTrace.TraceInfo(exp.StackTrace);
        // Also reached when Process.Start fails to launch.
        return 1;
      }
    }
  }
}
