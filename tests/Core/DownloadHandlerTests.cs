using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwhdl;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>Downloads as the online and SmartGS services make them, from a server on 127.0.0.1.</summary>
    public class DownloadHandlerTests
    {
        /// <summary>
        /// (byte)i wraps, so the bytes run 0 to 255 over and over; 70000 bytes makes the body
        /// longer than 64 KiB.
        /// </summary>
        private static readonly byte[] Body = Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray();

        /// <summary>Answers one request on a port of the system's choosing.</summary>
        private static (Task Served, string Url) Serve(string status, byte[] body)
        {
            // Port 0 lets the system pick a free port, read back from LocalEndpoint once the
            // listener has started.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var served = Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    // Reads the request header lines up to the blank line (or the end of the
                    // stream) before answering.
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }

                    // HTTP/1.0 with a Content-Length, and the connection is closed after the body,
                    // which ends the response.
                    var head = Encoding.ASCII.GetBytes($"HTTP/1.0 {status}\r\nContent-Length: {body.Length}\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }

                // Only one request is answered; a second one to the same URL finds no listener.
                listener.Stop();
            });
            return (served, $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/files/latest.xml");
        }

        private static DownloadHandler CreateHandler() =>
            new DownloadHandler(LoggerFactory.CreateAutoLogger<ICnwhdlWrapper>(new CnwhdlWrapper()), null);

        [Fact]
        public async Task ExecuteDownload_SavesTheFileAndReportsItsSizes()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var (served, url) = Serve("200 OK", Body);
                var path = Path.Combine(devices.Folder, "latest.xml");
                var handler = CreateHandler();
                ulong downloaded = 0;
                ulong? total = null;
                handler.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(handler.NewlyDownloadedSize))
                    {
                        // Each change reports only the newly received part, so the parts are
                        // summed; 70000 in all is expected.
                        downloaded += handler.NewlyDownloadedSize;
                    }
                    else if (e.PropertyName == nameof(handler.DlTotalFileSize))
                    {
                        total = handler.DlTotalFileSize;
                    }
                };

                var result = handler.ExecuteDownload(url, path, null);
                // Awaiting the server makes its exceptions fail the test and ensures it has
                // finished before the checks.
                await served;

                Assert.Equal(DownloadResult.Success, result);
                Assert.Equal(Body, File.ReadAllBytes(path));
                Assert.Equal(((ulong)Body.Length, (ulong?)Body.Length, 200u), (downloaded, total, handler.HttpStateCode));
            }
        }

        [Theory]
        [InlineData("404 Not Found", DownloadResult.OtherError, 404u)]
        [InlineData("407 Proxy Authentication Required", DownloadResult.ProxyError, 407u)]
        public async Task ExecuteDownload_OfAnHttpError_GivesTheResultAndStatus(string status, DownloadResult expected, uint httpStateCode)
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var (served, url) = Serve(status, Encoding.ASCII.GetBytes("error"));
                var handler = CreateHandler();

                var result = handler.ExecuteDownload(url, Path.Combine(devices.Folder, "latest.xml"), null);
                await served;

                Assert.Equal((expected, httpStateCode), (result, handler.HttpStateCode));
            }
        }

        [Fact]
        public void ExecuteDownload_IntoAMissingFolder_Fails()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                // The folder "none" is never created, so the file cannot be saved there.
                Assert.Equal(DownloadResult.OtherError, CreateHandler().ExecuteDownload("http://127.0.0.1/latest.xml", Path.Combine(devices.Folder, "none", "latest.xml"), null));
            }
        }
    }
}
