/*
 * Builds a device ID string for a print queue and appends the driver version as "DRVVER:<n>;".
 * GetDeviceID reads a cached value from the spooler's printer data, while RawGetDeviceID asks the
 * device itself through the USB or network library classes, depending on the port name. Both paths
 * decode the bytes as ASCII, strip trailing NULs and return an empty string when nothing was read.
 * There is no exception handling here, so a missing dictionary key or a wrong param type throws to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class DeviceId : ILibraryContext
    {
        private const string PValueName = "CnmLM_DeviceIDCache";

        public object CallMethod(string methodName, object param = null)
        {
            object result = null;

            switch(methodName)
            {
                case "GetDeviceID":
                    result = this.GetDeviceID(param);
                    break;
                case "RawGetDeviceID":
                    result = this.RawGetDeviceID(param);
                    break;
            }

            return result;
        }

        private string GetDeviceID(object param)
        {
            Dictionary<string, object> dict = param as Dictionary<string, object>;
            string printerName = dict["PrinterName"] as string;

            //
            // Gets print queue's printer status
            //
            UInt32 type;
            // The whole 1024-byte zero-filled buffer is decoded below; the unused tail is NULs
            // that TrimEnd removes.
            Byte[] data = new byte[1024];
            UInt32 needBytes = 0;

            if(!Common.WinSpool.GetPrinterData(printerName, DeviceId.PValueName, out type, data, 1024, out needBytes))
            {
                FullTrustTrace.TraceError("Failed GetPrinterData.");
                return String.Empty;
            }

            string deviceId = System.Text.Encoding.ASCII.GetString(data);

            deviceId = deviceId.TrimEnd('\0');
            if(String.IsNullOrEmpty(deviceId))
            {
                FullTrustTrace.TraceError("deviceID is empty.");
                return String.Empty;
            }

            UInt32 driverVersion = Common.WinSpool.GetDriverVersion(printerName);
            // For example "ABC;" with driver version 5 becomes "ABC;DRVVER:5;".
            deviceId = deviceId + "DRVVER:" + driverVersion.ToString() + ";";

            return deviceId;

        }

        private string RawGetDeviceID(object param)
        {
            Dictionary<string, object> dict = param as Dictionary<string, object>;
            string printerName = dict["PrinterName"] as string;
            string portName = dict["PortName"] as string;
            // The unboxing cast throws if the "CHMPUSB" value is missing or is not a bool.
            bool CHMPUSB_supported = (bool)dict["CHMPUSB"];

            object deviceIdData = null;

            // For example "USB001" takes the USB path; every other port name, including an empty
            // one, goes to the network path.
            if(portName.StartsWith("USB"))
            {
                deviceIdData = RawGetDeviceIDUSB(param, CHMPUSB_supported);
            }
            else
            {
                deviceIdData = RawGetDeviceIDNW(param);
            }

            if(deviceIdData == null)
            {
                FullTrustTrace.TraceError("RawGetDeviceID faild.");
                return String.Empty;
            }

            // The object returned by the USB or network call must be a byte array for this
            // decoding to succeed.
            string deviceId = System.Text.Encoding.ASCII.GetString(deviceIdData as Byte[]);

            deviceId = deviceId.TrimEnd('\0');
            if(String.IsNullOrEmpty(deviceId))
            {
                FullTrustTrace.TraceError("deviceID is empty.");
                return String.Empty;
            }

            UInt32 driverVersion = Common.WinSpool.GetDriverVersion(printerName);
            deviceId = deviceId + "DRVVER:" + driverVersion.ToString() + ";";

            return deviceId;
        }

        private object RawGetDeviceIDUSB(object param, bool chmpusb_supported)
        {
            ILibraryContext instance;

            // ChmpUsb is used when the flag is true, Usb otherwise; both receive the same param
            // dictionary unchanged.
            if (chmpusb_supported == false)
            {
                instance = new Usb();
            }
            else
            {
                instance = new ChmpUsb();
            }
            return instance.CallMethod("GetDeviceID", param);
        }

        private object RawGetDeviceIDNW(object param)
        {
            ILibraryContext instance = new Chmp();

            return instance.CallMethod("GetDeviceID", param);
        }
    }
}
