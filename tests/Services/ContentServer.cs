using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;

namespace Selnevel.Tests.Services
{
    /// <summary>
    /// A local HTTP server on a port of the system's choosing, answering the files put in it by path (404
    /// otherwise), named as the content server (SELNEVEL_CONTENT_SERVER) for its life.
    /// </summary>
    internal sealed class ContentServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string previous = Environment.GetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable);

        public ContentServer()
        {
            this.listener.Start();
            this.Url = $"http://127.0.0.1:{((IPEndPoint)this.listener.LocalEndpoint).Port}";
            Environment.SetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable, this.Url);
            Task.Run(this.Serve);
        }

        public string Url { get; }

        public ConcurrentDictionary<string, byte[]> Files { get; } = new ConcurrentDictionary<string, byte[]>();

        /// <summary>The paths asked for, each with its query, in order.</summary>
        public ConcurrentQueue<string> Requests { get; } = new ConcurrentQueue<string>();

        public void Put(string path, string text) => this.Files[path] = Encoding.UTF8.GetBytes(text);

        /// <summary>
        /// A catalogue at the path listing the applications in English for the system (e.g. Windows10), each with its
        /// application XML (for every model, the same system) and its module: a zip archive of one folder, named after
        /// the application, holding the files given (name, text).
        /// </summary>
        public void PutCatalogue(string path, string system, params (string AppID, (string Name, string Text)[] Files)[] apps)
        {
            var entries = new StringBuilder();
            foreach (var app in apps)
            {
                var appPath = "/app/" + app.AppID;
                entries.Append($"<AppInfo><AppID>{app.AppID}</AppID><AppCoverLang><AppInfoByLang><LangID>EN</LangID><AppUrl>{this.Url}{appPath}/app.xml</AppUrl>" +
                    $"<AppCoverOS><SupportedOSInfo>{system}</SupportedOSInfo></AppCoverOS></AppInfoByLang></AppCoverLang></AppInfo>");
                this.Put(appPath + "/app.xml", "<Application><RecordInfo><RecordVer>1.2.0</RecordVer><TargetInfo><TargetModel>all</TargetModel></TargetInfo>" +
                    $"<CoverOSInfo>{system}</CoverOSInfo><DownloadInfo><ID>full</ID><URL>{this.Url}{appPath}/module.zip</URL></DownloadInfo></RecordInfo></Application>");
                this.Files[appPath + "/module.zip"] = Zip(app.AppID, app.Files);
            }

            this.Put(path, $"<Latest>{entries}</Latest>");
        }

        /// <summary>A zip archive of one folder holding the given files (name, text).</summary>
        public static byte[] Zip(string folder, params (string Name, string Text)[] files)
        {
            using (var memory = new MemoryStream())
            {
                using (var zip = new ZipArchive(memory, ZipArchiveMode.Create))
                {
                    foreach (var file in files)
                    {
                        using (var writer = new StreamWriter(zip.CreateEntry(folder + "/" + file.Name).Open()))
                        {
                            writer.Write(file.Text);
                        }
                    }
                }

                return memory.ToArray();
            }
        }

        public void Dispose()
        {
            this.listener.Stop();
            Environment.SetEnvironmentVariable(MSetupDLSrcDstMakeHandler.ContentServerVariable, this.previous);
        }

        private async Task Serve()
        {
            while (true)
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
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        var path = reader.ReadLine()?.Split(' ')[1] ?? string.Empty;
                        this.Requests.Enqueue(path);
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }

                        var found = this.Files.TryGetValue(path.Split('?')[0], out var body);
                        body = found ? body : new byte[0];
                        var head = Encoding.ASCII.GetBytes($"HTTP/1.0 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Length: {body.Length}\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                });
            }
        }
    }
}
