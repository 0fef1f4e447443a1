using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Print queue queries and port changes through the spooler (WinSpool). The param is a
    /// dictionary with "PrinterName", "PortName" or "HostName" as the method needs.
    /// </summary>
    public class PrintQueue : ILibraryContext
    {
        /// <summary>
        /// Unknown method names, and failures, return null.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            try
            {
                var input = param as Dictionary<string, object>;
                switch (methodName)
                {
                    case "IsPrinterOnline":
                        return WinSpool.IsPrinterOnline(input["PrinterName"] as string);
                    case "GetDriverVersion":
                        return WinSpool.GetDriverVersion(input["PrinterName"] as string);
                    case "GetInfPath":
                        return WinSpool.GetInfPath(input["PrinterName"] as string);
                    case "IsPortNameTCP":
                        return WinSpool.IsPortNameTCP(input["PortName"] as string);
                    case "CreateTcpIpPort":
                        return WinSpool.CreateTcpIpPort(input["HostName"] as string);
                    case "ChangePort":
                        return WinSpool.ChangePort(input["PrinterName"] as string, input["PortName"] as string);
                }
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.Message);
                FullTrustTrace.TraceError(e.StackTrace);
            }
            return null;
        }
    }
}
