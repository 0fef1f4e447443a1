using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects.IDLFileFullPathInfos;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The download screens of group C: their error popups, the cancel of a download that runs and the cancel
    /// screens.
    /// </summary>
    public class GroupCDownloadTests
    {
        /// <summary>The USB printer the screens are for, chosen among those found (the search screens' groups).</summary>
        private static RouteWalker CreateWalkerForUsbPrinter()
        {
            var walker = RouteWalker.StartWizard(GroupCDriverTests.UsbPrinter);
            var connection = walker.UseCase<USetupConnectionUseCase>();
            Assert.Equal(ViewProcessResult.Success, connection.SearchUsbPrinters());
            Assert.True(connection.SetTargetPrinterAsUsb());
            return walker;
        }

        /// <summary>
        /// A download that fails shows the screen's error popup; its Retry downloads again and goes on as the
        /// screen goes on after a download.
        /// </summary>
        [Theory]
        [InlineData("UsCommonProductsDLViewModel", true, "Popup:CommonDownloadError", "Next", "LaunchSetupHelperViewModel")]
        [InlineData("UsUniqueProductsDLViewModel", false, "Popup:UniqueDownloadError", "Next", "GetDeviceCapabilityViewModel")]
        [InlineData("PrinterInfoDLAfterConnectViewModel", false, "Popup:PrinterInfoDownloadErrorAfterConnect", "Next", "GetDeviceCapabilityViewModel")]
        [InlineData("UsPrinterInfoDLAfterCLSInductionViewModel", false, "Popup:PrinterInfoDownloadError", "Next", "CLSConnectionViewModel")]
        [InlineData("UsPrinterInfoDLAfterCLSInductionNoContinueViewModel", false, "Popup:PrinterInfoDownloadError", "Next", "SelectIFForUniqueProductsViewModel")]
        [InlineData("UsPrinterInfoDLViewModel", false, "Popup:PrinterInfoDownloadError", "Popup:USBConfirmConnectMethodPopup", null)]
        public void FailedDownload_ShowsItsErrorPopup_WhoseRetryGoesOn(string screen, bool isCommon, string errorPopup, string afterRetry, string next)
        {
            using (var server = new ContentServer())
            using (var walker = CreateWalkerForUsbPrinter())
            {
                Assert.Equal(errorPopup, walker.Show(screen));

                server.Put(isCommon ? GroupCStartTests.CommonCatalogue : GroupCDriverTests.ModelCatalogue("TS300"), "<Latest></Latest>");
                Assert.Equal(afterRetry, walker.Execute("RetryCommand"));
                Assert.Equal(next, next == null ? null : walker.NextName);
            }
        }

        [Fact]
        public void DownloadErrorPopup_InterruptSetup_ClosesTheWizard()
        {
            using (new ContentServer())
            using (var walker = RouteWalker.StartWizard())
            {
                Assert.Equal("Popup:CommonDownloadError", walker.Show("UsCommonProductsDLViewModel"));

                Assert.Equal("Close", walker.Execute("InterruptSetupCommand"));
            }
        }

        /// <summary>
        /// Cancel, clicked while the download runs, stops it; the screen goes on to its cancel screen, whose popup
        /// tells so and whose Retry goes back to the download.
        /// </summary>
        [Theory]
        [InlineData("UsCommonProductsDLViewModel", "UsCommonProductsDLCancelingViewModel", "Popup:CommonDownloadCancel")]
        [InlineData("UsUniqueProductsDLViewModel", "UsUniqueProductsDLCancelingViewModel", "Popup:UniqueDownloadCancel")]
        public void CancelDuringTheDownload_LeadsToTheCancelScreen_WhoseRetryDownloadsAgain(string screen, string cancelScreen, string cancelPopup)
        {
            using (var server = new EndlessServer())
            using (var walker = CreateWalkerForUsbPrinter())
            {
                walker.Start(screen);
                Assert.True(server.Answering.Wait(20000));

                Assert.Equal("Next", walker.Execute("CancelCommand"));
                Assert.Equal(cancelScreen, walker.NextName);
                Assert.Equal(cancelPopup, walker.Show(cancelScreen));
                Assert.Equal("Next", walker.Execute("RetryCommand"));
                Assert.Equal(screen, walker.NextName);
            }
        }

        /// <summary>
        /// The master setup branch of a business printer: its download (which moves on whatever it gives; here the
        /// common catalogue lists it: a program that notes its arguments), then its run in the integration folder,
        /// after which the wizard closes.
        /// </summary>
        [Fact]
        public void EPMasterSetupBranch_DownloadsThenRunsTheMasterSetup_AndCloses()
        {
            using (var server = new ContentServer())
            using (var walker = CreateWalkerForUsbPrinter())
            {
                // The common products come first.
                server.PutCatalogue(GroupCStartTests.CommonCatalogue, "Windows10", ("EPMS", new[] { ("win/ESetup.exe", "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.txt\"\n") }));
                walker.Walk("UsCommonProductsDLViewModel", "LaunchSetupHelperViewModel");

                walker.Walk("EPMasterSetupDownloadViewModel", "EPMasterSetupExecuteViewModel");

                // Unpacked without mode bits (Windows needs none), the program is made runnable here.
                var program = Path.Combine(StorageFactory.GetSharedInstance<IAppDLFilePathInfo>().ListAllAsReadOnly().Last(app => app.AppID == "EPMS").AppFileFullPath, "win", "ESetup.exe");
                Process.Start("chmod", $"+x \"{program}\"").WaitForExit();

                Assert.Equal("Close", walker.Show("EPMasterSetupExecuteViewModel"));
                Assert.StartsWith("/U ADMIN /INTEGRATIONFOLDERNAME:routetest-", File.ReadAllText(Path.Combine(Path.GetDirectoryName(program), "args.txt")));
                Assert.Null(walker.Factory.CreateRouteNavigator("EPMasterSetupExecuteViewModel"));
            }
        }

        /// <summary>
        /// A content server whose answers never end: each sends its start, then a byte now and then, until the
        /// client goes or the server is disposed; named as the content server for its life.
        /// </summary>
        private sealed class EndlessServer : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

            private readonly string previous = Environment.GetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable);

            private readonly CancellationTokenSource stop = new CancellationTokenSource();

            public EndlessServer()
            {
                this.listener.Start();
                Environment.SetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable, $"http://127.0.0.1:{((IPEndPoint)this.listener.LocalEndpoint).Port}");
                Task.Run(this.Serve);
            }

            /// <summary>Set once an answer has started.</summary>
            public ManualResetEventSlim Answering { get; } = new ManualResetEventSlim();

            public void Dispose()
            {
                this.stop.Cancel();
                this.listener.Stop();
                Environment.SetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable, this.previous);
            }

            private async Task Serve()
            {
                while (!this.stop.IsCancellationRequested)
                {
                    TcpClient client;
                    try
                    {
                        client = await this.listener.AcceptTcpClientAsync();
                    }
                    catch (Exception)
                    {
                        return;
                    }

                    _ = Task.Run(() =>
                    {
                        using (client)
                        {
                            try
                            {
                                var stream = client.GetStream();
                                var head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 1000000\r\n\r\n");
                                stream.Write(head, 0, head.Length);
                                this.Answering.Set();
                                while (!this.stop.Token.WaitHandle.WaitOne(20))
                                {
                                    stream.WriteByte((byte)'<');
                                }
                            }
                            catch (IOException)
                            {
                            }
                        }
                    });
                }
            }
        }
    }
}
