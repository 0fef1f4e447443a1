using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>
    /// Downloads through CnwhdlWrapper from a one-shot HTTP server on the loopback address.
    /// </summary>
    public class WrappersDownloadTests
    {
        /// <summary>
        /// Serves one HTTP request on 127.0.0.1 (a port of the system's choosing) with the given
        /// status and body; the task gives the request line and headers it received.
        /// </summary>
        private static Task<string> ServeOnce(TcpListener listener, string status, byte[] body)
        {
            // Only one client is accepted. The connection closes when the using blocks end, after
            // the body has been written.
            return Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var request = new StringBuilder();
                    var buffer = new byte[4096];
                    // Reads until the blank line that ends the headers, or until the peer closes
                    // (a read of 0). Any request body is left unread.
                    while (!request.ToString().Contains("\r\n\r\n"))
                    {
                        var n = stream.Read(buffer, 0, buffer.Length);
                        if (n <= 0)
                        {
                            break;
                        }

                        request.Append(Encoding.ASCII.GetString(buffer, 0, n));
                    }

                    // Content-Length tells the client where the body ends.
                    var head = Encoding.ASCII.GetBytes($"HTTP/1.0 {status}\r\nContent-Length: {body.Length}\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                    return request.ToString();
                }
            });
        }

        [Fact]
        public async Task StartDownload_FromALocalServer_WritesTheFileAndReportsCompletion()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                // Port 0 lets the system choose a free port, which is read back once the listener
                // has started.
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // 100000 bytes, so the final state's current and total sizes must both reach
                // 100000.
                var body = Enumerable.Range(0, 100000).Select(i => (byte)i).ToArray();
                // The listener is already started, so the download's connection is queued even if
                // the accept has not run yet.
                var server = ServeOnce(listener, "200 OK", body);
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var output = Path.Combine(devices.Folder, "latest.xml");
                var states = new List<ICnwhdlDownloadStateInfo>();
                var cnwhdl = new CnwhdlWrapper();
                var instance = cnwhdl.CreateInstance();
                try
                {
                    Assert.Equal(CnwhdlError.None, cnwhdl.SetCredential(instance, "user", "secret"));
                    // The handler receives one state per change. Only the last state is checked.
                    var result = cnwhdl.StartDownload(instance, "Setup", $"http://127.0.0.1:{port}/files/latest.xml", output, (s, e) => states.Add((ICnwhdlDownloadStateInfo)e.NewItems[0]));

                    // The server's result is awaited before the asserts, both for the request text
                    // and so that its exceptions surface.
                    var request = await server;

                    Assert.Equal(CnwhdlError.None, result);
                    Assert.Equal(body, File.ReadAllBytes(output));
                    Assert.StartsWith("GET /files/latest.xml HTTP/1.0", request);
                    // The credentials given to SetCredential must reach the server as Basic
                    // authorization.
                    Assert.Contains("Authorization: Basic dXNlcjpzZWNyZXQ=", request);
                    Assert.Equal(CnwhdlDownloadState.Completed, states.Last().DownloadState);
                    Assert.Equal(200u, states.Last().HttpStateCode);
                    Assert.Equal((ulong)body.Length, states.Last().CurrentSize);
                    Assert.Equal((ulong)body.Length, states.Last().TotalSize);
                }
                finally
                {
                    // Released in finally, so a failed assert leaves neither the instance nor the
                    // port open.
                    cnwhdl.DestroyInstance(instance);
                    listener.Stop();
                }
            }
        }

        [Fact]
        public async Task StartDownload_OfAMissingFile_GivesTheHttpStatus()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                // An empty body with a 404 status.
                var server = ServeOnce(listener, "404 Not Found", new byte[0]);
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                var output = Path.Combine(devices.Folder, "missing.zip");
                ICnwhdlDownloadStateInfo last = null;
                var cnwhdl = new CnwhdlWrapper();
                var instance = cnwhdl.CreateInstance();
                try
                {
                    var result = cnwhdl.StartDownload(instance, "Setup", $"http://127.0.0.1:{port}/missing.zip", output, (s, e) => last = (ICnwhdlDownloadStateInfo)e.NewItems[0]);
                    await server;

                    // A 404 gives HttpError and a last state of Failed with the status code, and
                    // leaves no output file.
                    Assert.Equal(CnwhdlError.HttpError, result);
                    Assert.Equal(CnwhdlDownloadState.Failed, last.DownloadState);
                    Assert.Equal(404u, last.HttpStateCode);
                    Assert.False(File.Exists(output));
                }
                finally
                {
                    cnwhdl.DestroyInstance(instance);
                    listener.Stop();
                }
            }
        }
    }
}
