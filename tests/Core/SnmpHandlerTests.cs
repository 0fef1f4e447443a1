using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Net.Cnwidcs;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>The printer's initial-setup state read over SNMP, as the cableless setup reads it.</summary>
    public class SnmpHandlerTests
    {
        private const string InitialSetupState = "oid.1.3.6.1.4.1.1602.1.3.1.2.0=int:2\n";

        // The SNMPv1 probe for SHA2: bit 0x08 of octet 3 of the valid-octet OID and bit 0x04 of octet 25 of the data OID.
        private const string Sha2Support = "oid.1.3.6.1.4.1.1602.1.3.2.100.3.1.0=hex:000008\n"
            + "oid.1.3.6.1.4.1.1602.1.3.2.100.3.2.0=hex:00000000000000000000000000000000000000000000000004\n";

        public SnmpHandlerTests() => CoreSettings.Apply();

        [Theory]
        [InlineData(InitialSetupState + Sha2Support, 2)]
        [InlineData(InitialSetupState, 2)]
        [InlineData(Sha2Support, null)]
        public void GetInitSetupStateOidInfoBySNMPV3_GivesThePrintersStateOrNull(string oids, int? expected)
        {
            using (new WrappersDevices("[printer]\nname=Office\nip=127.0.0.2\n" + oids))
            {
                var handler = new SnmpHandler(new CnwidcsWrapper(), new CnwwapiWrapper(), "127.0.0.2", "127.0.0.1", 1);

                Assert.Equal(expected, handler.GetInitSetupStateOidInfoBySNMPV3());
            }
        }

        [Fact]
        public void GetInitSetupStateOidInfoBySNMPV3_WithNoPrinterAtTheAddress_GivesNull()
        {
            using (new WrappersDevices("[printer]\nname=Office\nip=127.0.0.2\n" + InitialSetupState))
            {
                var handler = new SnmpHandler(new CnwidcsWrapper(), new CnwwapiWrapper(), "127.0.0.9", "127.0.0.1", 1);

                Assert.Null(handler.GetInitSetupStateOidInfoBySNMPV3());
            }
        }
    }
}
