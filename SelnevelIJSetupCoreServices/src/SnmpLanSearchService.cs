using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    ///     <para>Lan search class</para>
    /// </summary>
    public class SnmpLanSearchService : ServiceBase, ISnmpLanSearchService
    {
        /// <summary>
        ///     IEvroroWrapper instance
        /// </summary>
        private readonly IEvroroWrapper evroroWrapper;

        /// <summary>
        ///     is InitializeSuccess
        /// </summary>
        private readonly bool isInitializeSuccess;

        /// <summary>
        ///     IPv4 search instance
        /// </summary>
        private IntPtr v4SearchInstance = IntPtr.Zero;

        /// <summary>
        ///     IPv6 search instance
        /// </summary>
        private IntPtr v6SearchInstance = IntPtr.Zero;

        /// <summary>
        ///     Detected Printers
        /// </summary>
        private List<IPrinter> detectedPrinters = new List<IPrinter>();

        /// <summary>
        ///     Initializes a new instance of the <see cref="SnmpLanSearchService"/> class
        /// </summary>
        /// <param name="dllWrapperList">dllWrapperList</param>
        public SnmpLanSearchService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The wrapper is taken from the list by interface type; if none is present the service
            // stays uninitialised and every search returns false.
            this.evroroWrapper = LoggerFactory.CreateAutoLogger(
                    dllWrapperList.FirstOrDefault(w => w is IEvroroWrapper) as IEvroroWrapper);

            // Without the wrapper no native instances exist, so Terminate must not try to destroy
            // them; the flag records that.
            if (this.evroroWrapper == null)
            {
                this.isInitializeSuccess = false;
                return;
            }

            // Both the IPv4 and IPv6 instances must initialise for the service to count as ready.
            this.isInitializeSuccess = this.InitializeEvroroWrapper();
        }

        /// <summary>
        /// Gets or sets SearchCallBackAction
        /// </summary>
        public Action<IPrinter> SearchCallBackAction { get; set; }

        /// <summary>
        ///     Search infra printers.
        /// </summary>
        /// <returns>Is search success</returns>
        public async Task<bool> SearchInfraPrintersAsync()
        {
            // Runs the IPv4 and IPv6 searches together and reports every infra printer through the
            // callback.
            return await this.SearchPrintersAsync(this.SearchCallBackAll).ConfigureAwait(false);
        }

        /// <summary>
        ///     Search wifi infra printers.
        /// </summary>
        /// <returns>Is search success</returns>
        public async Task<bool> SearchWifiInfraPrintersAsync()
        {
            // Only printers that are wifi infra printers pass the callback filter.
            return await this.SearchPrintersAsync(this.SearchCallBackWifi).ConfigureAwait(false);
        }

        /// <summary>
        ///     Search wired infra printers.
        /// </summary>
        /// <returns>Is search success</returns>
        public async Task<bool> SearchWiredInfraPrintersAsync()
        {
            // Only printers that are wired infra printers pass the callback filter.
            return await this.SearchPrintersAsync(this.SearchCallBackWired).ConfigureAwait(false);
        }

        /// <summary>
        ///     Search target wifi printer
        /// </summary>
        /// <param name="printer">search target printer info and detect printer</param>
        /// <param name="filter">filter for search</param>
        /// <returns>Is search success</returns>
        public bool SearchTargetWifiLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            // The search task is started here and then polled by SearchTargetNetworkPrinter until
            // a match appears or the task ends.
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWifiInfraPrintersAsync);
        }

        /// <summary>
        ///     Search target wired printer
        /// </summary>
        /// <param name="printer">search target printer info and detect printer</param>
        /// <param name="filter">filter for search</param>
        /// <returns>Is search success</returns>
        public bool SearchTargetWiredLanPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter)
        {
            return this.SearchTargetNetworkPrinter(ref printer, filter, this.SearchWiredInfraPrintersAsync);
        }

        /// <summary>
        ///     <para>Search infra printer by ip.</para>
        /// </summary>
        /// <param name="ipAddress">search target ipAddress</param>
        /// <returns>detected printer</returns>
        /// <exception cref="ArgumentNullException">
        /// ipAddress is null
        /// </exception>
        public IPrinter SearchInfraPrinterByIp(IPAddress ipAddress)
        {
            if (ipAddress == null)
            {
                throw new ArgumentNullException(nameof(ipAddress));
            }

            // Results of an earlier search must not be returned as the answer for this address.
            this.detectedPrinters.Clear();

            // The address family picks which native instance is used; each instance is bound to
            // one family.
            if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                this.SearchByIpV4WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
            {
                this.SearchByIpV6WithCallBack(ipAddress.ToString(), this.SearchCallBackAll);
            }
            else
            {
                // Addresses that are neither IPv4 nor IPv6 are not searched.
                return null;
            }

            // Returns the first printer the callback accepted, or null when none answered.
            return this.detectedPrinters.FirstOrDefault();
        }

        /// <summary>
        ///     <para>Search infra printer by Host.</para>
        /// </summary>
        /// <param name="hostName">search target hostName</param>
        /// <returns>detected printer</returns>
        /// <exception cref="ArgumentNullException">
        /// hostName is null
        /// </exception>
        public IPrinter SearchInfraPrinterByHost(string hostName)
        {
            if (hostName == null)
            {
                throw new ArgumentNullException(nameof(hostName));
            }

            IPHostEntry entry;

            try
            {
                // A failed lookup is logged and treated as "not found" rather than thrown to the
                // caller.
                entry = Dns.GetHostEntry(hostName);
            }
            catch (Exception ex)
            {
                var message = string.Format(System.Globalization.CultureInfo.InvariantCulture, "Dns.GetHostEntry is Error: {0}.", ex.Message);
                CrossModelHandler.TraceLog(message);
                return null;
            }

            if (entry == null)
            {
                return null;
            }

            // Addresses are tried in the order DNS returns them; the first one that yields a
            // printer wins.
            foreach (var ipAddress in entry.AddressList)
            {
                IPrinter printer = this.SearchInfraPrinterByIp(ipAddress);
                if (printer != null)
                {
                    return printer;
                }
            }

            return null;
        }

        /// <summary>
        /// Terminate Service
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "evroroWrapper", Justification = "This is already disposed to call Terminate method.")]
        public override void Terminate()
        {
            // The instances are destroyed only when initialisation succeeded.
            if (this.isInitializeSuccess)
            {
                this.evroroWrapper.DestroyInstance(ref this.v4SearchInstance);
                this.evroroWrapper.DestroyInstance(ref this.v6SearchInstance);
            }

            base.Terminate();
        }

        /// <summary>
        ///     Initialize evroro wrapper
        /// </summary>
        /// <returns>Return true on success.</returns>
        private bool InitializeEvroroWrapper()
        {
            if (this.evroroWrapper == null)
            {
                return false;
            }

            // Two separate instances let the IPv4 and IPv6 searches run at the same time without
            // sharing native state.
            this.v4SearchInstance = this.evroroWrapper.CreateInstance();
            this.v6SearchInstance = this.evroroWrapper.CreateInstance();

            return this.InitializeInstance(ref this.v4SearchInstance) &&
                   this.InitializeInstance(ref this.v6SearchInstance);
        }

        /// <summary>
        ///     Initialize instance
        /// </summary>
        /// <param name="instance">wrapper instance</param>
        /// <returns>Return true on success</returns>
        private bool InitializeInstance(ref IntPtr instance)
        {
            // A zero handle means CreateInstance failed.
            if (instance == IntPtr.Zero)
            {
                return false;
            }

            // The community name must be set before the instance can search; any error other than
            // success fails initialisation.
            if (this.evroroWrapper.SetCommunityNameByFile(instance) !=
                EvroroError.EvroroErrorSuccess)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        ///     Search printers.
        /// </summary>
        /// <param name="searchCallBack">search call back function.</param>
        /// <returns>Return true or false.</returns>
        private async Task<bool> SearchPrintersAsync(NotifyCollectionChangedEventHandler searchCallBack)
        {
            // Both searches would fail anyway on an uninitialised service, so return early without
            // starting tasks.
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            var v4SearchTask = Task.Run(() =>
            {
                return this.SearchByIpV4WithCallBack(null, searchCallBack);
            });

            var v6SearchTask = Task.Run(() =>
            {
                return this.SearchByIpV6WithCallBack(null, searchCallBack);
            });

            // Waits for both families to finish even if one has already failed.
            await Task.WhenAll(v4SearchTask, v6SearchTask).ConfigureAwait(false);

            // The search counts as successful when either family succeeded; for example, an IPv6
            // failure with a working IPv4 search still returns true.
            return (v4SearchTask.Result || v6SearchTask.Result);
        }

        /// <summary>
        ///     Search by ipv4 with call back function.
        /// </summary>
        /// <param name="ipv4Address">ipv4Address</param>
        /// <param name="callBack">search call back function</param>
        /// <returns>Return true or false.</returns>
        private bool SearchByIpV4WithCallBack(string ipv4Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            uint count;
            // A null address asks the wrapper to search the whole network; a given address limits
            // the search to that host.
            return this.evroroWrapper.SearchByIpV4(this.v4SearchInstance, ipv4Address, callBack, out count) == EvroroError.EvroroErrorSuccess;
        }

        /// <summary>
        ///     Search by ipv6 with call back function.
        /// </summary>
        /// <param name="ipv6Address">ipv6Address</param>
        /// <param name="callBack">search call back function</param>
        /// <returns>Return true or false.</returns>
        private bool SearchByIpV6WithCallBack(string ipv6Address, NotifyCollectionChangedEventHandler callBack)
        {
            if (!this.isInitializeSuccess)
            {
                return false;
            }

            uint count;
            // A null address asks the wrapper to search the whole network; a given address limits
            // the search to that host.
            return this.evroroWrapper.SearchByIpV6(this.v6SearchInstance, ipv6Address, callBack, out count) == EvroroError.EvroroErrorSuccess;
        }

        /// <summary>
        ///     <para>Search call back function.</para>
        /// </summary>
        /// <param name="e">call back function parameter</param>
        /// <param name="filter">filter</param>
        private void SearchCallBack(NotifyCollectionChangedEventArgs e, Func<IPrinter, bool> filter)
        {
            // Only Add notifications carry newly found printers; other actions and null arguments
            // are ignored.
            if (e == null || e.Action != NotifyCollectionChangedAction.Add)
            {
                return;
            }

            foreach (var addedItem in e.NewItems)
            {
                // Items that are not printer info objects are skipped.
                if (addedItem is IEvroroPrinterInfo printerBasicInfo)
                {
                    var printer = PrinterFactory.CreateInfraPrinter(printerBasicInfo);
                    // The user callback is raised only for printers that pass the filter, and only
                    // those are kept, with every printer of the search's earlier notifications.
                    if (filter(printer))
                    {
                        this.SearchCallBackAction?.Invoke(printer);
                        this.detectedPrinters.Add(printer);
                    }
                }
            }
        }

        /// <summary>
        ///     <para>Search call back function(all Infra Printer).</para>
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">call back function parameter</param>
        private void SearchCallBackAll(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, p => p is IInfraPrinter);
        }

        /// <summary>
        ///     <para>Search call back function(wifi Infra Printer).</para>
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">call back function parameter</param>
        private void SearchCallBackWifi(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, p => p is IWifiInfraPrinter);
        }

        /// <summary>
        ///     <para>Search call back function(wired Infra Printer).</para>
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">call back function parameter</param>
        private void SearchCallBackWired(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SearchCallBack(e, p => p is IWiredInfraPrinter);
        }

        /// <summary>
        ///     Search target network printer in search result
        /// </summary>
        /// <param name="printer">print target info</param>
        /// <param name="filter">filter</param>
        /// <param name="task">searching task</param>
        /// <returns>task success</returns>
        /// <exception cref="ArgumentNullException">
        ///     Thrown when <paramref name="printer"/> is null.
        /// </exception>
        private bool SearchTargetNetworkPrinter(ref IPrinter printer, Predicate<IInfraPrinter> filter, Func<Task<bool>> startSearch)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // Start from an empty list so the loop sees only printers found by this search.
            this.detectedPrinters.Clear();
            Task<bool> searchTask = startSearch();

            // Polls the results until the search task completes, with one pass after it for the
            // printers found last; if it completes with no match, false is returned.
            while (true)
            {
                var isCompleted = searchTask.IsCompleted;
                // A copy is iterated because the callback may fill the list on another
                // thread during the loop.
                foreach (var target in new List<IPrinter>(this.detectedPrinters))
                {
                    if (printer.IsSamePrinter(target))
                    {
                        // A null filter accepts any printer that IsSamePrinter reports as the
                        // same.
                        if (filter == null || filter.Invoke(target as IInfraPrinter))
                        {
                            // On a match the ref argument is replaced with the detected printer,
                            // which carries the found details.
                            printer = target;
                            return true;
                        }
                    }
                }

                if (isCompleted)
                {
                    break;
                }

                // A short sleep keeps the polling loop from spinning at full CPU.
                Thread.Sleep(10);
            }

            return false;
        }
    }
}
