using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// The CHMP command channel to a printer on a USB port: the native printer library finds the
    /// printer by its queue name, so no IP address is given.
    /// </summary>
    public class ChmpUsb : ILibraryContext
    {
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;

            switch (methodName)
            {
                case "GetDeviceID":
                    ret = this.GetDeviceID(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Reads the device ID from the master port, through Chmp's own open, read and close.
        /// </summary>
        /// <param name="param">Dictionary with "PrinterName"</param>
        private byte[] GetDeviceID(object param)
        {
            try
            {
                var pDictionary = param as Dictionary<string, object>;
                var chmpParam = new Dictionary<string, object>
                {
                    ["PrinterName"] = pDictionary["PrinterName"],
                    ["IPAddress"] = null,
                    ["URL"] = Cnmpu2Url.Master.Url,
                };
                return new Chmp().CallMethod("GetDeviceID", chmpParam) as byte[];
            }
            catch (Exception e)
            {
                FullTrustTrace.TraceError(e.StackTrace);
                return null;
            }
        }
    }
}
