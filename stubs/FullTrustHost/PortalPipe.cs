// Example of the store app's side (the app itself is not in the tree): the server end of the pipe the
// full-trust process connects to. Each message is an Int32 length and a BinaryFormatter dictionary.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Threading.Tasks;

namespace FullTrustHost
{
    public sealed class PortalPipe : IDisposable
    {
        [DllImport("userenv.dll", CharSet = CharSet.Unicode)]
        private static extern int DeriveAppContainerSidFromAppContainerName(string appContainerName, out IntPtr sid);

        [DllImport("advapi32.dll")]
        private static extern IntPtr FreeSid(IntPtr sid);

        private readonly NamedPipeServerStream _pipe;
        private readonly BlockingCollection<Dictionary<string, object>> _replies = new BlockingCollection<Dictionary<string, object>>();

        /// <summary>Creates the pipe in the app's container, where the full-trust process looks for it.</summary>
        public PortalPipe()
        {
            _pipe = new NamedPipeServerStream(PipeName(), PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
        }

        /// <summary>Sessions\{session}\AppContainerNamedObjects\{package SID}\selnevel-portal-pipe</summary>
        public static string PipeName()
        {
            DeriveAppContainerSidFromAppContainerName(Windows.ApplicationModel.Package.Current.Id.Name, out IntPtr sid);
            string packageSid = new SecurityIdentifier(sid).Value;
            FreeSid(sid);
            return $@"Sessions\{Process.GetCurrentProcess().SessionId}\AppContainerNamedObjects\{packageSid}\selnevel-portal-pipe";
        }

        /// <summary>Waits for the full-trust process and starts reading its replies.</summary>
        public void WaitForConnection(TimeSpan timeout)
        {
            if (!_pipe.WaitForConnectionAsync().Wait(timeout))
            {
                throw new TimeoutException("The full-trust process did not connect.");
            }
            Task.Run(() =>
            {
                var reader = new BinaryReader(_pipe);
                try
                {
                    while (true)
                    {
                        int size = reader.ReadInt32();
                        _replies.Add((Dictionary<string, object>)new BinaryFormatter().Deserialize(new MemoryStream(reader.ReadBytes(size))));
                    }
                }
                catch (Exception)
                {
                    _replies.CompleteAdding();
                }
            });
        }

        /// <summary>Sends a request and gives back its reply, or null when none comes within the timeout.</summary>
        public Dictionary<string, object> Call(string library, string method, object input, TimeSpan timeout)
        {
            string guid = Guid.NewGuid().ToString();
            Send(new Dictionary<string, object> { ["Library"] = library, ["Method"] = method, ["Input"] = input, ["GUID"] = guid });
            return _replies.TryTake(out Dictionary<string, object> reply, timeout) ? reply : null;
        }

        /// <summary>Asks the full-trust process to close the connection and gives back its reply.</summary>
        public Dictionary<string, object> Close(TimeSpan timeout)
        {
            Send(new Dictionary<string, object> { ["Session"] = "CloseConnection" });
            return _replies.TryTake(out Dictionary<string, object> reply, timeout) ? reply : null;
        }

        private void Send(Dictionary<string, object> message)
        {
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, message);
            var writer = new BinaryWriter(_pipe);
            writer.Write((int)stream.Length);
            writer.Write(stream.ToArray());
            writer.Flush();
        }

        public void Dispose() => _pipe.Dispose();
    }
}
