using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;
using static Selnevel.Tests.FullTrust.FullTrustSession;

namespace Selnevel.Tests.FullTrust
{
    /// <summary>The full-trust process's libraries, each asked through the pipe as the store app asks them.</summary>
    public class FullTrustProcessTests : IDisposable
    {
        private const string Printer = "Office printer";
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        private string Devices(string extra = "") => $@"[printer]
name={Printer}
ip=127.0.0.2
port=USB001
deviceid=MFG:Selnevel;MDL:TS7430;
serial=AB123456
driver=Selnevel TS7430 series
driverversion=4
inf=C:\Drivers\ts7430.inf
spool={_dir}
ivec.GetStatus=<ivec:response>OK</ivec:response>
oid.1.3.6.1.4.1.1602.1.1.1.4.0=1.050
oid.1.3.6.1.2.1.43.5.1.1.17.1=AB123456
ink.BK=80
eisurl=http://127.0.0.1/eis
{extra}";

        private const string GetStatus = "<cmd><ivec:contents><ivec:operation>GetStatus</ivec:operation></ivec:contents></cmd>";

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void Main_WithRedirect_OpensTheLinkOfTheTappedNotification()
        {
            string link = Path.Combine(_dir, "link.sh"), opened = Path.Combine(_dir, "opened");
            File.WriteAllText(link, $"#!/bin/sh\necho opened > {opened}\n");
            Process.Start("chmod", $"+x {link}").WaitForExit();
            Windows.Storage.ApplicationData.Current.LocalSettings.Values["NotifURI"] = link;

            // The store app saved the link earlier; the process started with Redirect is another one.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Selnevel.IJ.SmartConnect.FullTrust.Library.exe");
            using (var redirect = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" Redirect") { UseShellExecute = false }))
            {
                Assert.True(redirect.WaitForExit(30000));
            }

            for (int i = 0; i < 100 && !File.Exists(opened); i++)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(50);
            Assert.Equal("opened", File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void Usb_CommandChannel_AnswersTheCommandWritten()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                var handle = (IntPtr)session.Call("USB", "Open", Input(("PrinterName", Printer)));

                Assert.Equal(true, session.Call("USB", "Write", Input(("handle", handle), ("request", GetStatus))));
                Assert.Equal("<ivec:response>OK</ivec:response>", Encoding.ASCII.GetString((byte[])session.Call("USB", "Read", handle)));
                Assert.Equal(true, session.Call("USB", "Close", handle));
            }
        }

        [Fact]
        public void Chmp_CommandChannel_AnswersTheCommandWritten()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                var handle = (IntPtr)session.Call("CHMP", "Open", Input(("PrinterName", ""), ("IPAddress", "127.0.0.2"), ("URL", "/selnevel/ij/command2/port1")));

                Assert.Equal(0, session.Call("CHMP", "Write", Input(("handle", handle), ("request", GetStatus))));
                Assert.Equal("<ivec:response>OK</ivec:response>", Encoding.ASCII.GetString((byte[])session.Call("CHMP", "Read", handle)));
                Assert.Equal(0, session.Call("CHMP", "Close", handle));
                // A channel to no printer fails its read: the request is answered.
                Assert.Empty((byte[])session.Call("CHMP", "GetDeviceID", Input(("PrinterName", ""), ("IPAddress", "127.0.0.9"), ("URL", "/selnevel/ij/command1/port1"))));
            }
        }

        [Fact]
        public void DeviceId_AddsTheDriverVersionToTheCachedDeviceId()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal("MFG:Selnevel;MDL:TS7430;DRVVER:4;", session.Call("DeviceID", "GetDeviceID", Input(("PrinterName", Printer))));
            }
        }

        [Theory]
        [InlineData("USB001", false)]
        [InlineData("USB001", true)]
        [InlineData("IP_127.0.0.2", false)]
        public void DeviceId_ReadsTheDeviceIdOverTheQueuesPort(string port, bool chmpUsb)
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal("MFG:Selnevel;MDL:TS7430;DRVVER:4;", session.Call("DeviceID", "RawGetDeviceID", Input(("PrinterName", Printer), ("PortName", port),
                    ("CHMPUSB", chmpUsb), ("IPAddress", "127.0.0.2"), ("URL", "/selnevel/ij/command1/port1"))));
            }
        }

        [Fact]
        public void Bidi_AnswersTheDeviceIdAndIvecSchemas()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal("MFG:Selnevel;MDL:TS7430;DRVVER:4;", session.Call("Bidi", "SendRecv",
                    Input(("PrinterName", Printer), ("Schema", @"\Printer.DeviceInfo:IEEE1284DeviceId"), ("Action", "Get"))));
                var ivec = (byte[])session.Call("Bidi", "SendRecv", Input(("PrinterName", Printer), ("Schema", @"\Printer.Selnevel.IJ.Info.SendRecvIvec:Value"),
                    ("Action", "Set"), ("Request", GetStatus), ("RequestSize", GetStatus.Length)));
                Assert.Equal("<ivec:response>OK</ivec:response>", Encoding.ASCII.GetString(ivec));
            }
        }

        [Fact]
        public void Scan_ScansEditsAndSavesAPage()
        {
            string page = Path.Combine(_dir, "page.png");
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal(0, ((Dictionary<string, object>)session.Call("SCAN", "Init",
                    Input(("UsbParentName", ""), ("UsbPrinterPortName", ""), ("IpAddress", "127.0.0.2"), ("NwPrinterName", ""))))["Error"]);
                var scanned = (Dictionary<string, object>)session.Call("SCAN", "Scan", Input(("InputFrom", 0), ("X", 0), ("Y", 0), ("Width", 40), ("Height", 30),
                    ("AdfMaxWidth", 0), ("Bps", 24), ("Resolution", 300), ("Rotate", 0), ("Rotate2", 0)));
                var edit = Input(("Page", 0), ("Resolution", 300), ("Bps", 24), ("Rotate", 90), ("DocType", 0), ("Descreen", 0), ("Ausm", 0),
                    ("Adjust", 0), ("Threshold", 0), ("Trim_x", 0), ("Trim_y", 0), ("Trim_width", 0), ("Trim_height", 0));
                var image = (Dictionary<string, object>)session.Call("SCAN", "Edit", edit);
                session.Call("SCAN", "Save", Input(("NoSavePages", ""), ("Path", page), ("Format", 1)));

                Assert.Equal(1, scanned["Count"]);
                Assert.Equal(false, image["NeedContinue"]);
                using (var rotated = new Bitmap(new MemoryStream((byte[])image["Image"])))
                {
                    Assert.Equal(new Size(30, 40), rotated.Size);
                }
                Assert.True(File.Exists(page));
            }
        }

        [Fact]
        public void Cnwidif_ReportsTheInterfacesAndTheCableLessPrintersInReach()
        {
            using (var session = new FullTrustSession("[nic]\nindex=3\nmac=00:11:22:33:44:55\nip=127.0.0.5\nwlan=1\nssid=Home\n"
                + "[ap]\nssid=Home\nrssi=-50\n[ap]\nssid=Selnevel_ij_TS7430\nrssi=-45\n[ap]\nssid=Selnevel_ij_TS7430\nrssi=-40\n"))
            {
                var nic = ((List<Dictionary<string, object>>)session.Call("Cnwidif", "GetIfInfo")).Single();
                var printers = (Dictionary<string, Dictionary<string, object>>)session.Call("Cnwidif", "SearchClsModePrinter");

                Assert.Equal(3u, nic["IfIndex"]);
                Assert.Equal("127.0.0.5", nic["Ipv4AddressList[0]_Ipv4AddressStr"]);
                Assert.Equal(1, session.Call("Cnwidif", "GetWiFiInfo"));
                // The printer seen twice: its later reading is kept.
                Assert.Equal(-40, printers["3"]["Selnevel_ij_TS7430"]);
                Assert.Single(printers["3"]);
            }
        }

        [Fact]
        public void Cnwidcs_ReadsThePrintersSnmpValues()
        {
            var ip = Input(("sendAddrSrt", "127.0.0.2"), ("hostAddrSrt", "127.0.0.1"), ("hostNicIndex", "1"), ("useSnmpV3", false));
            var ipV3 = Input(("sendAddrSrt", "127.0.0.2"), ("hostAddrSrt", "127.0.0.1"), ("hostNicIndex", "1"), ("useSnmpV3", true));
            // The alert table (GET-NEXT walk): a value on its root, two rows, then nothing after them.
            const string alerts = "oid.1.3.6.1.4.1.1602.1.5.5.3.1.1.4=int:0\noid.1.3.6.1.4.1.1602.1.5.5.3.1.1.4.1=int:hex:0000012C\n" +
                "oid.1.3.6.1.4.1.1602.1.5.5.3.1.1.4.2=int:hex:000007D0\n";
            using (var session = new FullTrustSession(Devices("oid.1.3.6.1.2.1.2.2.1.6.1=hex:001A2B3C4D5E\noid.1.3.6.1.4.1.1602.1.3.1.12.0=int:2\n" +
                "oid.1.3.6.1.4.1.1602.1.3.3.1.100.50.1.3.1=office-printer\n" + alerts)))
            {
                var serial = (Dictionary<string, string>)session.Call("Cnwidcs", "GetSerialNumAndFirmVersion", ip);
                var connectivity = (Dictionary<string, object>)session.Call("Cnwidcs", "GetPrinterConnectivityInfo", ip);
                var connectivityV3 = (Dictionary<string, object>)session.Call("Cnwidcs", "GetPrinterConnectivityInfo", ipV3);
                var llmnr = (Dictionary<string, object>)session.Call("Cnwidcs", "GetPrinterLlmnrInfo", ip);

                Assert.Equal("1.050", serial["1.3.6.1.4.1.1602.1.1.1.4.0"]);
                Assert.Equal("AB123456", serial["1.3.6.1.2.1.43.5.1.1.17.1"]);
                Assert.Equal("00:1A:2B:3C:4D:5E", session.Call("Cnwidcs", "GetMacAddress", ip));
                Assert.Equal((byte)2, connectivity["1.3.6.1.4.1.1602.1.3.1.12.0"]);
                Assert.Equal((byte)2, connectivityV3["1.3.6.1.4.1.1602.1.3.1.12.0"]);
                Assert.Equal("office-printer", llmnr["1.3.6.1.4.1.1602.1.3.3.1.100.50.1.3.1"]);
                Assert.Equal(new List<int> { 300, 2000 }, session.Call("Cnwidcs", "GetAlertInfo", ip));
            }
        }

        [Fact]
        public void Evroro_FindsThePrintersOnTheLan()
        {
            var target = new Dictionary<string, string> { ["ModelName"] = "TS7430", ["SerialNumber"] = "AB123456", ["SearchVersion"] = "IPv4" };
            using (var session = new FullTrustSession(Devices("model=TS7430\n") + "[printer]\nname=Other\nip=127.0.0.3\nserial=CD7890\nmodel=TS7430\n"))
            {
                var found = (List<Dictionary<string, object>>)session.Call("Evroro", "SearchPrinter");
                var printer = (Dictionary<string, object>)session.Call("Evroro", "GetTargetPrinterInfoWithSNMPSearch", target);

                Assert.Equal(new[] { "127.0.0.2", "127.0.0.3" }, found.Select(p => (string)p["IpAddressStr"]).OrderBy(a => a));
                Assert.Equal("127.0.0.2", printer["IpAddressStr"]);
            }
        }

        [Fact]
        public void CrgCollector_GivesTheSupplyStatus()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Contains("<ink color=\"BK\" level=\"80\"/>", (string)session.Call("CRGCollector", "GetCRGInfo", Printer));
            }
        }

        [Fact]
        public void EisRegistration_GivesTheServiceUrlForThePrinter()
        {
            var input = new Dictionary<string, string>
            {
                ["PrinterName"] = Printer, ["CPCRegisteredStatus"] = "0", ["LangId"] = "ja", ["ResidenceCode"] = "JP", ["AreaCode"] = "1",
                ["ServiceAgreement"] = "1", ["AnalysisAgreement"] = "2", ["AgreemantVersion"] = "7", ["ProxyUsername"] = "", ["ProxyPassword"] = "",
                ["BootMode"] = "0", ["DebugFilePath"] = "", ["IPAddress"] = "",
            };
            using (var session = new FullTrustSession(Devices()))
            {
                var (result, url) = ((int, string))session.Call("EISRegistration", "RunRegistration", input);

                Assert.Equal(0, result);
                Assert.Equal("http://127.0.0.1/eis?SN=AB123456&LNG=ja&RES=JP&AREA=1&SA=1&AA=2&VER=007", url);
            }
        }

        [Fact]
        public void Httpusb_OpensTheRemoteUi()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal(true, session.Call("httpusb", "ExecuteRemoteUI", Input(("PrinterName", Printer))));
            }
        }

        [Fact]
        public void AppAnalyze_DispatchesScreensOnceTheSurveyIsAgreedTo()
        {
            string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _dir);
            try
            {
                using (var session = new FullTrustSession())
                {
                    Assert.Equal(true, session.Call("AppAnalyze", "Init", Input(("UserId", "user1"))));
                    session.Call("AppAnalyze", "Screen", Input(("Screen", "Before")));
                    Assert.Equal(true, session.Call("AppAnalyze", "UsageSurveyOn"));
                    Assert.Equal(true, session.Call("AppAnalyze", "Screen", Input(("Screen", "Top"))));
                }
                string hits = File.ReadAllText(Path.Combine(_dir, @"Selnevel\SmartConnectG4", "hits.log"));
                Assert.Contains("uid=user1&en=screen_view&screen_name=Top", hits);
                Assert.DoesNotContain("Before", hits);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            }
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("0", false)]
        public void SessionInfo_TellsWhetherTheAccountIsAnAdministrator(string admin, bool expected)
        {
            using (var session = new FullTrustSession($"[session]\nadmin={admin}\n"))
            {
                Assert.Equal(expected, session.Call("SessionInfo", "IsAdminAccount"));
            }
        }

        [Fact]
        public void Shortcut_WritesAnInternetShortcut_AndNumbersOneWhoseNameIsTaken()
        {
            string desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", _dir);
            try
            {
                using (var session = new FullTrustSession())
                {
                    var input = Input(("name", "Printer/manual"), ("url", "http://127.0.0.1/manual"), ("isNumbering", true));
                    session.Call("Shortcut", "MakeShortcut", input);
                    session.Call("Shortcut", "MakeShortcut", input);
                    session.Call("Shortcut", "MakeShortcut", Input(("name", "Printer guide"), ("url", "http://127.0.0.1/guide"), ("isNumbering", false)));
                }
                Assert.Equal("[InternetShortcut]\nURL=http://127.0.0.1/manual\n", File.ReadAllText(Path.Combine(_dir, "Printer_manual 2.url")));
                Assert.True(File.Exists(Path.Combine(_dir, "Printer_manual.url")));
                Assert.True(File.Exists(Path.Combine(_dir, "Printer guide.url")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            }
        }

        [Fact]
        public void Registry_SetsGetsAndDeletesCurrentUserValues()
        {
            const string key = @"SOFTWARE\SELNEVEL\FullTrustTest";
            try
            {
                using (var session = new FullTrustSession())
                {
                    Assert.Equal(true, session.Call("Registry", "SetValue", Input(("Key", key), ("Name", "StartUp"), ("Value", "1"))));
                    Assert.Equal("1", Registry.CurrentUser.OpenSubKey(key).GetValue("StartUp"));
                    Assert.Equal("1", session.Call("Registry", "GetValue", Input(("Key", key), ("Name", "StartUp"))));
                    session.Call("Registry", "DeleteValue", Input(("Key", key), ("Name", "StartUp")));
                    Assert.Null(session.Call("Registry", "GetValue", Input(("Key", key), ("Name", "StartUp"))));
                }
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
            }
        }

        [Fact]
        public void ProcessLauncher_StartsTheProgram()
        {
            string file = Path.Combine(_dir, "started");
            using (var session = new FullTrustSession())
            {
                Assert.Equal(true, session.Call("ProcessLauncher", "Launch", Input(("ExePath", "/bin/sh"), ("ArgParam", $"-c 'echo started > {file}'"))));
            }
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            Thread.Sleep(50);
            Assert.Equal("started", File.ReadAllText(file).Trim());
        }

        [Fact]
        public void RuntimeInfo_DescribesTheMachine()
        {
            using (var session = new FullTrustSession())
            {
                var info = (Dictionary<string, object>)session.Call("RuntimeInfo", "GetRuntimeInfo");

                Assert.Equal(Environment.MachineName, info["MachineName"]);
                Assert.Equal(Environment.Is64BitOperatingSystem, info["Is64BitOperatingSystem"]);
            }
        }

        [Theory]
        [InlineData("http://127.0.0.1:3128", "http://127.0.0.1:3128/")]
        [InlineData(null, "")]
        public void Proxy_GivesTheSystemProxyForAUrl(string httpProxy, string expected)
        {
            string saved = Environment.GetEnvironmentVariable("http_proxy");
            Environment.SetEnvironmentVariable("http_proxy", httpProxy);
            try
            {
                using (var session = new FullTrustSession())
                {
                    Assert.Equal(expected, session.Call("proxy", "GetProxy", Input(("URL", "http://printer.example/"))));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", saved);
            }
        }

        [Fact]
        public void PrintQueue_MovesTheQueueToANewTcpPort()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal(true, session.Call("PrintQueue", "IsPrinterOnline", Input(("PrinterName", Printer))));
                Assert.Equal(@"C:\Drivers\ts7430.inf", session.Call("PrintQueue", "GetInfPath", Input(("PrinterName", Printer))));
                Assert.Equal(false, session.Call("PrintQueue", "IsPortNameTCP", Input(("PortName", "USB001"))));
                string port = (string)session.Call("PrintQueue", "CreateTcpIpPort", Input(("HostName", "127.0.0.9")));
                Assert.Equal(true, session.Call("PrintQueue", "ChangePort", Input(("PrinterName", Printer), ("PortName", port))));
                Assert.Equal(true, session.Call("PrintQueue", "IsPortNameTCP", Input(("PortName", port))));
                Assert.StartsWith("127.0.0.9", port);
            }
        }

        [Fact]
        public void PrintQueue_OfflinePrinter_IsNotOnline()
        {
            using (var session = new FullTrustSession(Devices("attributes=0x400")))
            {
                Assert.Equal(false, session.Call("PrintQueue", "IsPrinterOnline", Input(("PrinterName", Printer))));
            }
        }

        [Fact]
        public void Print_SendsTheFileAsOneRawJob()
        {
            string file = Path.Combine(_dir, "test.prn");
            File.WriteAllBytes(file, new byte[] { 0x1B, 0x40, 0x41, 0x0C });
            using (var session = new FullTrustSession(Devices()))
            {
                Assert.Equal(true, session.Call("PRINT", "PrintFile", Input(("PrinterName", Printer), ("FilePath", file))));
            }
            Assert.Equal(new byte[] { 0x1B, 0x40, 0x41, 0x0C }, File.ReadAllBytes(Directory.GetFiles(_dir, "job*.prn").Single()));
        }

        [Fact]
        public void Cnwidus_FindsTheUsbPrinterAndReadsItsSerialAndFirmware()
        {
            using (var session = new FullTrustSession(Devices()))
            {
                var printers = (List<Dictionary<string, object>>)session.Call("Cnwidus", "SearchPrinter");
                var values = (Dictionary<string, string>)session.Call("Cnwidus", "GetSerialNumAndFirmVersion", Input(("PortName", "USB001")));

                Assert.Equal("USB001", printers.Single()["PortName"]);
                Assert.Equal("1.050", values["1.3.6.1.4.1.1602.1.1.1.4.0"]);
                Assert.Equal("AB123456", values["1.3.6.1.2.1.43.5.1.1.17.1"]);
                Assert.Equal(2, values.Count);
            }
        }

        [Fact]
        public void UnknownLibrary_GetsNoReply_AndCloseConnectionEndsTheProcess()
        {
            using (var session = new FullTrustSession())
            {
                Assert.Null(session.Reply("NoSuchLibrary", "Method", null, TimeSpan.FromSeconds(1)));
                var closed = session.Close();

                Assert.Equal("Closed", closed["Response"]);
                Assert.Null(closed["Library"]);
            }
        }

        [Fact]
        public void RequestHoldingATypeNoRequestCarries_IsNotRun_AndEndsTheConnection()
        {
            using (var session = new FullTrustSession())
            {
                Assert.Null(session.Reply("RuntimeInfo", "GetRuntimeInfo", new Uri("http://127.0.0.1/"), TimeSpan.FromSeconds(2)));
                Assert.Throws<IOException>(() => session.Reply("RuntimeInfo", "GetRuntimeInfo", null, TimeSpan.FromSeconds(1)));
            }
        }
    }
}
