using System;
using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwidcs;
using Xunit;

namespace Selnevel.Tests.Core
{
    public class WrappersSnmpTests
    {
        private const string InitialSetupStateOid = "1.3.6.1.4.1.1602.1.3.1.2.0";

        /// <summary>
        /// The printer answers the OID with int:2, and OctetsToInt must return that same 2.
        /// </summary>
        private const string Printer = "[printer]\nname=Office\nip=127.0.0.2\noid." + InitialSetupStateOid + "=int:2\n";

        [Fact]
        public void Comm_SNMPv3GetRequest_ReadsThePrintersOidValue()
        {
            using (new WrappersDevices(Printer))
            {
                var cnwidcs = new CnwidcsWrapper();
                var send = cnwidcs.CreatePacket(3);
                var recv = cnwidcs.CreatePacket(3);
                var comm = cnwidcs.CreateCommInstance("127.0.0.2", "127.0.0.1", 1);
                try
                {
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.SetCommand(send, 0xA0));
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.AddOid(send, new List<string> { InitialSetupStateOid }));
                    // Authentication is set and discovery done before Comm. Both must succeed
                    // first.
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.SetUsmWithInitSetupAndSHA2(comm));
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.DiscoveryV3(comm));
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.Comm(comm, send, recv));

                    // One OID was sent, so exactly one comes back, at index 0.
                    Assert.Equal(1, cnwidcs.GetOidCount(recv));
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.GetOid(recv, 0, out var value));
                    Assert.Equal(InitialSetupStateOid, value.OidStr);
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS, cnwidcs.OctetsToInt(IntPtr.Zero, value.Value, out var state));
                    Assert.Equal(2, state);
                }
                finally
                {
                    // Packets and the comm instance are destroyed in finally, even when an assert
                    // fails.
                    cnwidcs.DestroyPacket(send);
                    cnwidcs.DestroyPacket(recv);
                    cnwidcs.DestroyCommInstance(comm);
                }
            }
        }

        [Fact]
        public void Comm_ToAnAddressWithoutPrinter_TimesOut()
        {
            using (new WrappersDevices(Printer))
            {
                var cnwidcs = new CnwidcsWrapper();
                var send = cnwidcs.CreatePacket(1);
                var recv = cnwidcs.CreatePacket(1);
                var comm = cnwidcs.CreateCommInstance("127.0.0.9", "127.0.0.1", 1);
                try
                {
                    // The result of AddOid is not checked here; only the timeout matters.
                    cnwidcs.AddOid(send, new List<string> { InitialSetupStateOid });
                    Assert.Equal(CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_RECV_TIMEOUT, cnwidcs.Comm(comm, send, recv));
                }
                finally
                {
                    cnwidcs.DestroyPacket(send);
                    cnwidcs.DestroyPacket(recv);
                    cnwidcs.DestroyCommInstance(comm);
                }
            }
        }
    }
}
