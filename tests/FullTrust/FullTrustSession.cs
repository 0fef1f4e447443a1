using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using FullTrustHost;

namespace Selnevel.Tests.FullTrust
{
    /// <summary>
    /// The full-trust process's own Main, run in this process, connected to the example host's pipe
    /// (the store app's side); the devices it sees are those of the given description file text.
    /// </summary>
    internal sealed class FullTrustSession : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly PortalPipe _pipe = new PortalPipe();
        private readonly Task _main;

        public FullTrustSession(string devices = "")
        {
            // The stand-ins keep their state beside the description file.
            File.WriteAllText(Path.Combine(_folder, "devices.txt"), devices);
            Environment.SetEnvironmentVariable("SELNEVEL_DEVICES", Path.Combine(_folder, "devices.txt"));
            _main = Task.Run(() => Assembly.Load("Selnevel.IJ.SmartConnect.FullTrust.Library").EntryPoint.Invoke(null, new object[] { new string[0] }));
            _pipe.WaitForConnection(Timeout);
        }

        /// <summary>The reply's Response; fails when no reply comes.</summary>
        public object Call(string library, string method, object input = null) =>
            (Reply(library, method, input, Timeout) ?? throw new TimeoutException($"No reply to {library}.{method}"))["Response"];

        public Dictionary<string, object> Reply(string library, string method, object input, TimeSpan timeout) => _pipe.Call(library, method, input, timeout);

        /// <summary>Closes the connection and waits for Main to return.</summary>
        public Dictionary<string, object> Close()
        {
            var reply = _pipe.Close(Timeout);
            if (!_main.Wait(Timeout))
            {
                throw new TimeoutException("Main did not return");
            }
            return reply;
        }

        public void Dispose()
        {
            if (!_main.IsCompleted)
            {
                Close();
            }
            _pipe.Dispose();
            Directory.Delete(_folder, true);
        }

        public static Dictionary<string, object> Input(params (string Key, object Value)[] items)
        {
            var input = new Dictionary<string, object>();
            foreach (var (key, value) in items)
            {
                input[key] = value;
            }
            return input;
        }
    }
}
