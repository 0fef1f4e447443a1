using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    ///     <para>USB Search class</para>
    /// </summary>
    public abstract class UsbSearchServiceBase : ServiceBase, IUsbSearchService
    {
        /// <summary>
        /// IsDetectEPPrinter
        /// </summary>
        public static IUsageInfo IsDetectEPPrinter { get; } = new UsageInfo(nameof(IsDetectEPPrinter));

        /// <summary>
        ///     Cnmpu3Wrapper instance
        /// </summary>
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;

        /// <summary>
        ///     Initializes a new instance of the <see cref="UsbSearchServiceBase"/> class
        ///     Constructor
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public UsbSearchServiceBase(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // Without this wrapper GetDeviceIDByPortName always returns false, so no USB device is
            // ever reported.
            this.cnmpu3Wrapper = LoggerFactory.CreateAutoLogger(
                dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
        }

        /// <summary>
        /// Gets or sets SearchCallBackAction
        /// </summary>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <returns>Is search success.</returns>
        public abstract bool SearchUsbPrinters();

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public abstract bool SearchUsbPrinters(int searchTimeoutMilliSec);

        /// <summary>
        ///     Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect usb printer</param>
        /// <returns>Is search success.</returns>
        public abstract bool SearchTargetUsbPrinter(IPrinter printer);

        /// <summary>
        /// Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect usb printer</param>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public abstract bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec);

        /// <summary>
        ///     Wrap create usb printer
        /// </summary>
        /// <param name="deviceIdStr">deviceIdStr</param>
        /// <param name="portName">port name</param>
        /// <returns>printer</returns>
        internal static IPrinter WrapCreateUsbPrinter(string deviceIdStr, string portName)
        {
            // Missing tags come back as empty strings, so a printer is still created from a
            // partial ID.
            var modelName = ParseDeviceID(deviceIdStr, DeviceIDTagType.MDL);
            var serialNumber = ParseDeviceID(deviceIdStr, DeviceIDTagType.SER);
            var cidEnd = ParseDeviceID(deviceIdStr, DeviceIDTagType.CID);

            return PrinterFactory.CreateUsbPrinter(modelName, serialNumber, portName, cidEnd);
        }

        /// <summary>
        ///     <para>Check device is support or not.</para>
        /// </summary>
        /// <param name="deviceIDStr">deviceIDStr</param>
        /// <returns>is support device</returns>
        internal static bool IsSupporUSBDevice(string deviceIDStr)
        {
            // Empty IDs are rejected here because ParseDeviceID throws on them.
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            // The "IJP" path requires CHMPu in SOJ; the result still depends on "IJP" being listed
            // in CoreConstants.CidEnd.
            if (IsMatchCIDEnd(deviceIDStr, "IJP") && IsSupportCHMPu(deviceIDStr))
            {
                return CoreConstants.CidEnd.Contains("IJP");
            }

            // The "OIP" path excludes models whose MDL contains "FAX". It sets the flag even if
            // "OIP" is not listed in CidEnd.
            if (IsMatchCIDEnd(deviceIDStr, "OIP") && !IsFaxPort(deviceIDStr))
            {
                IsDetectEPPrinter.UpdateByValue(true);
                return CoreConstants.CidEnd.Contains("OIP");
            }

            CrossModelHandler.TraceLog("not supported usb device");
            return false;
        }

        /// <summary>
        ///     Get device id by port name
        /// </summary>
        /// <param name="portName">port name</param>
        /// <param name="deviceID">deviceID</param>
        /// <returns>is Pu3 Communication Success</returns>
        internal bool GetDeviceIDByPortName(string portName, out string deviceID)
        {
            // The out value is empty on every failure path.
            deviceID = string.Empty;

            if (this.cnmpu3Wrapper == null || string.IsNullOrEmpty(portName))
            {
                return false;
            }

            // The handle is opened per port and closed below on both success and failure.
            var handle = this.cnmpu3Wrapper.Pu3Open();

            if (handle.Equals(IntPtr.Zero))
            {
                return false;
            }

            var detectUrl = "/selnevel/ij/command1/port1";
            bool ret = false;

            // The calls run in order and stop at the first error, so the device ID is read only
            // after the URL and port name are set.
            if (this.cnmpu3Wrapper.Pu3SetUrl(handle, detectUrl) == Cnmpu3Error.Cnmpu3ErrorSuccess &&
                this.cnmpu3Wrapper.Pu3SetPortName(handle, portName) == Cnmpu3Error.Cnmpu3ErrorSuccess &&
                this.cnmpu3Wrapper.Pu3GetDeviceID(handle, out deviceID) == Cnmpu3Error.Cnmpu3ErrorSuccess)
            {
                ret = true;
            }

            // Close always runs after a successful open, so no handle is left open.
            this.cnmpu3Wrapper.Pu3Close(handle);
            return ret;
        }

        /// <summary>
        /// Parser device id
        /// </summary>
        /// <param name="deviceIdStr">device id</param>
        /// <param name="tagType">device id type</param>
        /// <returns>tag value string</returns>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when <paramref name="deviceIdStr"/> is null or empty.
        /// </exception>
        internal static string ParseDeviceID(string deviceIdStr, DeviceIDTagType tagType)
        {
            if (string.IsNullOrEmpty(deviceIdStr))
            {
                throw new ArgumentNullException(nameof(deviceIdStr));
            }

            string dicKey = string.Empty;

            // Maps the tag type to its key text; a type with no entry is rejected below.
            foreach (var pair in CoreDictionaries.DeviceIDTagDictionary)
            {
                if (pair.Key == tagType)
                {
                    dicKey = pair.Value;
                    break;
                }
            }

            if (string.IsNullOrEmpty(dicKey))
            {
                throw new ArgumentNullException(nameof(tagType));
            }

            var ret = string.Empty;

            // Fields are separated by ';'. The first field containing the key supplies the text
            // that follows it, so with key "MDL:" the field "MDL:X1" gives "X1".
            foreach (var tag in deviceIdStr.Split(';'))
            {
                if (tag.Contains(dicKey))
                {
                    var index = tag.IndexOf(dicKey, StringComparison.Ordinal) + dicKey.Length;

                    // The index is at least the key length, so this break is taken only when the
                    // key is empty.
                    if (index <= 0)
                    {
                        break;
                    }

                    ret = tag.Substring(index);
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        ///     <para>Check match cidEnd or not.</para>
        /// </summary>
        /// <param name="deviceIDStr">deviceIDStr</param>
        /// <param name="cidEnd">cidEnd</param>
        /// <returns>is match cidEnd</returns>
        private static bool IsMatchCIDEnd(string deviceIDStr, string cidEnd)
        {
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            var cidValue = ParseDeviceID(deviceIDStr, DeviceIDTagType.CID);
            // The match is case-sensitive and must be at the end of the CID value.
            if (cidValue?.EndsWith(cidEnd) ?? false)
            {
                CrossModelHandler.TraceLog("CID end with " + cidEnd);
                return true;
            }

            return false;
        }

        /// <summary>
        ///     <para>Check support CHMPu protocol or not.</para>
        /// </summary>
        /// <param name="deviceIDStr">deviceIDStr</param>
        /// <returns>is Support</returns>
        private static bool IsSupportCHMPu(string deviceIDStr)
        {
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            var sojValue = ParseDeviceID(deviceIDStr, DeviceIDTagType.SOJ);

            // The match is case-sensitive and "CHMPu" may appear anywhere in the SOJ value.
            if (sojValue?.Contains("CHMPu") ?? false)
            {
                CrossModelHandler.TraceLog("SOJ contain CHMPu");
                return true;
            }

            CrossModelHandler.TraceLog("SOJ not contain CHMPu");
            return false;
        }

        /// <summary>
        ///     <para>Check is fax port or not.</para>
        /// </summary>
        /// <param name="deviceIDStr">deviceIDStr</param>
        /// <returns>is fax port</returns>
        private static bool IsFaxPort(string deviceIDStr)
        {
            if (string.IsNullOrEmpty(deviceIDStr))
            {
                return false;
            }

            string portNameInDevice = ParseDeviceID(deviceIDStr, DeviceIDTagType.MDL);
            // The check is case-sensitive and looks at the MDL value.
            if (portNameInDevice?.Contains("FAX") == true)
            {
                CrossModelHandler.TraceLog($"{portNameInDevice} is FAX Port");
                return true;
            }

            CrossModelHandler.TraceLog($"{portNameInDevice} is not FAX Port");
            return false;
        }
    }
}
