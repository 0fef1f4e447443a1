using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>Requests and replies between the setup and its helper over a named pipe.</summary>
    public class NamedPipeTests
    {
        /// <summary>
        /// Each test instance gets its own pipe name, so tests run side by side never open one
        /// another's pipe.
        /// </summary>
        private readonly string pipeName = "core-tests-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// xunit builds a new instance for every test, so CoreSettings.Apply runs before each of
        /// them.
        /// </summary>
        public NamedPipeTests() => CoreSettings.Apply();

        [Fact]
        public async Task ClientRequest_IsReadByTheServerAndAnsweredWithItsReply()
        {
            // The server as ProcessCommService makes it, the client as StandardSetupHelperCommHandler calls it.
            using (INamedPipeServerHandler server = LoggerFactory.CreateAutoLogger<NamedPipeServerHandler>(new NamedPipeServerHandler()))
            {
                Assert.True(server.CreateServer(pipeName));
                // The server runs on its own task because SendDataAndGetResponse returns only once
                // the reply has come back. Both sides wait at most 5000 ms.
                var serverSide = Task.Run(() =>
                {
                    Assert.True(server.WaitForConnection(5000));
                    var request = server.ReadFromStream(5000);
                    Assert.True(ApiHandler.AnalyzeRequest(request, out var typeName, out var apiName, out var args, out var genericType));
                    Assert.Equal(("ICnwwapiWrapper", "CnwwapiGetRegValue", typeof(uint)), (typeName, apiName, genericType));
                    // Slot 3 is the value the request sent as null. The server fills it, and the
                    // client must get 7u back in the same slot.
                    args[3] = 7u;
                    Assert.True(server.SendDataToStream(ApiHandler.CreateResultDictionary(true, args)));
                    // An ordinary request must not be taken for the end request.
                    Assert.False(server.IsCommEndRequest(request));
                });

                var reply = NamedPipeClientHandler.SendDataAndGetResponse(
                    pipeName,
                    ApiHandler.CreateRequestDictionary("ICnwwapiWrapper", "CnwwapiGetRegValue", new object[] { 2, @"SOFTWARE\Vendor", "Entry", null }, typeof(uint)),
                    5000);

                // Awaiting the server task makes its assertion failures fail this test.
                await serverSide;
                Assert.Equal(true, reply[CoreConstants.ProcessCommReturn]);
                Assert.Equal(new object[] { 2, @"SOFTWARE\Vendor", "Entry", 7u }, (object[])reply[CoreConstants.ProcessCommParams]);
            }
        }

        [Fact]
        public async Task EndRequest_IsToldApartByTheServer()
        {
            using (INamedPipeServerHandler server = new NamedPipeServerHandler())
            {
                Assert.True(server.CreateServer(pipeName));
                // With no client within the timeout, the read gives null.
                var read = Task.Run(() => server.WaitForConnection(5000) ? server.ReadFromStream(5000) : null);

                // The end request is a dictionary with the single key ProcessCommEnd and a null
                // value.
                Assert.True(NamedPipeClientHandler.SendData(pipeName, new Dictionary<string, object> { { CoreConstants.ProcessCommEnd, null } }));
                Assert.True(server.IsCommEndRequest(await read));
            }
        }

        [Fact]
        public void Client_WithNoServer_GetsNoConnection()
        {
            using (INamedPipeClientHandler client = new NamedPipeClientHandler())
            {
                // Creating the client succeeds with no server listening. Only WaitForConnection
                // reports the missing server, and a read then gives null.
                Assert.True(client.CreateClient(pipeName));
                Assert.False(client.WaitForConnection(300));
                Assert.Null(client.ReadFromStream(300));
            }
        }
    }
}
