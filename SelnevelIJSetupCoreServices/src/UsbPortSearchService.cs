using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Common.Utility;
using System;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    ///     <para>USB Search class</para>
    /// </summary>
    public class UsbPortSearchService : UsbSearchServiceBase, IUsbPortSearchService
    {
        /// <summary>
        ///     CnwwapiWrapper instance
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        ///     Initializes a new instance of the <see cref="UsbPortSearchService"/> class
        ///     Constructor
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public UsbPortSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // The wrapper is taken from the list by interface type; if none is present every
            // search returns false.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(
                dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <returns>Is search success.</returns>
        public override bool SearchUsbPrinters()
        {
            // Reset before searching so the flag reflects only this search; IsSupporUSBDevice sets
            // it again.
            IsDetectEPPrinter.UpdateByValue(false);

            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // A failed or empty port enumeration still counts as a successful search with no
            // printers.
            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> portList) && portList?.Count > 0)
            {
                foreach (var portName in portList)
                {
                    string deviceID;
                    // Ports whose device ID cannot be read or is not a supported device are
                    // skipped.
                    if (this.GetDeviceIDByPortName(portName, out deviceID) && IsSupporUSBDevice(deviceID))
                    {
                        var printer = WrapCreateUsbPrinter(deviceID, portName);
                        // The callback is invoked without a null check, so it must be set before
                        // searching.
                        this.SearchCallBackAction(printer);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public override bool SearchUsbPrinters(int searchTimeoutMilliSec)
        {
            // This service does not use a timeout; the value is ignored.
            return this.SearchUsbPrinters();
        }

        /// <summary>
        ///     Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect printer</param>
        /// <returns>Is search success.</returns>
        public override bool SearchTargetUsbPrinter(IPrinter printer)
        {
            // The flag is reset before the null check, so it is cleared even when an exception is
            // thrown.
            IsDetectEPPrinter.UpdateByValue(false);

            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> portList) && portList?.Count > 0)
            {
                foreach (var portName in portList)
                {
                    string deviceID;

                    if (!this.GetDeviceIDByPortName(portName, out deviceID) || !IsSupporUSBDevice(deviceID))
                    {
                        continue;
                    }

                    var comparePrinter = WrapCreateUsbPrinter(deviceID, portName);

                    // Stops at the first port whose printer IsSamePrinter matches, and reports
                    // only that one.
                    if (printer.IsSamePrinter(comparePrinter))
                    {
                        this.SearchCallBackAction(comparePrinter);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect usb printer</param>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public override bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec)
        {
            // This service does not use a timeout; the value is ignored.
            return this.SearchTargetUsbPrinter(printer);
        }
    }
}
