/*
 * Finds USB printers in two steps, with UsbSearchServiceBase supplying the shared port, device-ID
 * and support helpers. A first device-list query, which can be time-limited, checks whether any
 * matching USB device is connected, and a successful query that finds none ends the search early.
 * Otherwise the printer ports are enumerated, each port's device ID is read and checked, and
 * supported ones are built into printers and passed to SearchCallBackAction. A private lock field
 * keeps overlapping searches from running that query at the same time.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Common.Utility;
using System;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    ///     <para>USB Search class</para>
    /// </summary>
    public class UsbSearchService : UsbSearchServiceBase, IUsbSearchService
    {
        /// <summary>
        ///     CnwiiusWrapper instance
        /// </summary>
        private readonly ICnwiiusWrapper cnwiiusWrapper;

        /// <summary>
        ///     CnwwapiWrapper instance
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        ///     For USB Search lock.
        /// </summary>
        private readonly object lockForUsbSearch = new object();

        /// <summary>
        ///     Initializes a new instance of the <see cref="UsbSearchService"/> class
        ///     Constructor
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public UsbSearchService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // The first wrapper runs the device-list query and the second enumerates ports; if
            // either is not in the list, every search method returns false.
            this.cnwiiusWrapper = LoggerFactory.CreateAutoLogger(
                dllWrapperList.FirstOrDefault(d => d is ICnwiiusWrapper) as ICnwiiusWrapper);

            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(
                dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <returns>Is search success.</returns>
        public override bool SearchUsbPrinters()
        {
            // A timeout of 0 skips CancelAfter, so the query is waited on until it finishes, with
            // no time limit.
            return this.SearchUsbPrinters(0);
        }

        /// <summary>
        /// Search usb printers.
        /// </summary>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public override bool SearchUsbPrinters(int searchTimeoutMilliSec)
        {
            IsDetectEPPrinter.UpdateByValue(false);

            if (this.cnwiiusWrapper == null || this.cnwwapiWrapper == null)
            {
                return false;
            }

            this.SearchUsbPrinterByQueryDeviceList(searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetect);

            // Only a successful query that reports no devices stops here; a failed, skipped or
            // timed-out query leaves isSearchSuccess false, so the port enumeration still runs.
            if (isSearchSuccess && !isDetect)
            {
                return false;
            }

            // Ports whose device ID cannot be read or is not supported are skipped, and true is
            // returned even when no printer was reported.
            if (this.cnwwapiWrapper.CnwwapiEnumPorts(out List<string> portList) && portList?.Count > 0)
            {
                foreach (var portName in portList)
                {
                    string deviceID;
                    if (this.GetDeviceIDByPortName(portName, out deviceID) && IsSupporUSBDevice(deviceID))
                    {
                        var printer = WrapCreateUsbPrinter(deviceID, portName);
                        this.SearchCallBackAction(printer);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect usb printer</param>
        /// <returns>Is search success.</returns>
        public override bool SearchTargetUsbPrinter(IPrinter printer)
        {
            // As with SearchUsbPrinters, 0 means the device-list query is waited on without a time
            // limit.
            return this.SearchTargetUsbPrinter(printer, 0);
        }

        /// <summary>
        /// Search target usb printer
        /// </summary>
        /// <param name="printer">search target printer info and detect usb printer</param>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <returns>Is search success.</returns>
        public override bool SearchTargetUsbPrinter(IPrinter printer, int searchTimeoutMilliSec)
        {
            IsDetectEPPrinter.UpdateByValue(false);

            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            if (this.cnwiiusWrapper == null || this.cnwwapiWrapper == null)
            {
                return false;
            }

            this.SearchUsbPrinterByQueryDeviceList(searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetect);

            // The same early exit as in SearchUsbPrinters: a successful query with no connected
            // device means the target cannot be present.
            if (isSearchSuccess && !isDetect)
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

                    // The first port whose printer matches the target wins; the callback receives
                    // the newly built printer, not the caller's target object.
                    if (printer.IsSamePrinter(comparePrinter))
                    {
                        this.SearchCallBackAction(comparePrinter);
                        return true;
                    }
                }
            }

            // Reached when enumeration fails, no port exists, or no port's printer matches the
            // target.
            return false;
        }

        /// <summary>
        ///     <para>call QueryDeviceList to check USB device is connect or not.</para>
        /// </summary>
        /// <param name="searchTimeoutMilliSec">searchTimeoutMilliSec</param>
        /// <param name="isSearchSuccess">isSearchSuccess</param>
        /// <param name="isDetectUsb">isDetectUsb</param>
        private void SearchUsbPrinterByQueryDeviceList(int searchTimeoutMilliSec, out bool isSearchSuccess, out bool isDetectUsb)
        {
            // These locals are written by the worker lambda and copied to the out parameters in
            // the finally block, so both outputs are set on every exit path.
            bool isSuccess = false;
            bool isDetect = false;
            try
            {
                using (var cancel = new CancellationTokenSource())
                {
                    if (searchTimeoutMilliSec > 0)
                    {
                        cancel.CancelAfter(searchTimeoutMilliSec);
                    }

                    Task task = Task.Run(() =>
                    {
                        bool isLockTakenOfQueryDevice = false;
                        // With a wait of 0, a search that finds the lock held by another search
                        // skips the query entirely, leaving both results false.
                        Monitor.TryEnter(this.lockForUsbSearch, 0, ref isLockTakenOfQueryDevice);

                        if (!isLockTakenOfQueryDevice)
                        {
                            CrossModelHandler.TraceLog("QueryDeviceList is not executed while locked");
                            return;
                        }

                        if (this.cnwiiusWrapper.QueryDeviceList(null, CoreConstants.ManufactureStr, out List<ICnwiiusConnectDeviceInfo> queryList) == CnwiiusError.CNWIIUS_ERROR_SUCCESS)
                        {
                            isSuccess = true;
                            // A null list makes the comparison null > 0, which is false, so
                            // isDetect stays false.
                            isDetect = queryList?.Count > 0;
                        }

                        Monitor.Exit(this.lockForUsbSearch);
                    });

                    // This loop polls without sleeping. With a timeout of 0 it exits only when the
                    // task completes; after a timeout it breaks while the task may still be
                    // running, and the results are whatever the task has written by then, false if
                    // it has not finished.
                    while (!task.IsCompleted)
                    {
                        if (cancel?.IsCancellationRequested == true)
                        {
                            CrossModelHandler.TraceLog("QueryDeviceList is timeout");
                            break;
                        }
                    }
                }
            }
            finally
            {
                isSearchSuccess = isSuccess;
                isDetectUsb = isDetect;
            }
        }
    }
}
