using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Evroro;
using Xunit;

namespace Selnevel.Tests.Core
{
    public class WrappersLanSearchTests
    {
        /// <summary>
        /// Runs before every test, as xunit makes a new instance for each.
        /// </summary>
        public WrappersLanSearchTests() => CoreSettings.Apply();

        [Fact]
        public void SearchByIpV4_OnTheWholeLan_ReportsEachDescribedPrinter()
        {
            // The third printer has only a USB port and no address, so the IPv4 search must skip
            // it, giving a count of 2.
            const string Description =
                "[printer]\nname=Office\nmodel=Model 100\nip=127.0.0.2\nmac=001122334455\nserial=AB000001\nconnection=wireless\n" +
                "[printer]\nname=Lab\nmodel=Model 200\nip=127.0.0.3\nmac=001122334466\nserial=AB000002\nconnection=wired\n" +
                "[printer]\nname=Desk\nmodel=Model 300\nusbport=USB001\n";
            using (new WrappersDevices(Description))
            {
                var evroro = new EvroroWrapper();
                var instance = evroro.CreateInstance();
                var found = new List<IEvroroPrinterInfo>();
                NotifyCollectionChangedEventHandler handler = (sender, e) => found.AddRange(e.NewItems.Cast<IEvroroPrinterInfo>());
                try
                {
                    // The community name is read from file and set before any search.
                    Assert.Equal(EvroroError.EvroroErrorSuccess, evroro.SetCommunityNameByFile(instance));
                    // A null target searches the whole LAN. The handler collects each reported
                    // printer, and count gives the total found.
                    Assert.Equal(EvroroError.EvroroErrorSuccess, evroro.SearchByIpV4(instance, null, handler, out var count));

                    Assert.Equal(2u, count);
                    Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, found.Select(p => p.IpAddressStr));
                    Assert.Equal(new[] { "AB000001", "AB000002" }, found.Select(p => p.SerialNumberStr));
                    // "wireless" maps to WIRELESS_INFRA and "wired" to WIRED_INFRA, in description
                    // order.
                    Assert.Equal(
                        new[] { (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIRELESS_INFRA, (int)CnwiimmModeType.MM_CURRENT_CONNECT_MODE_WIRED_INFRA },
                        found.Select(p => p.CurrentConnectMode));
                }
                finally
                {
                    evroro.DestroyInstance(ref instance);
                }
            }
        }
    }
}
