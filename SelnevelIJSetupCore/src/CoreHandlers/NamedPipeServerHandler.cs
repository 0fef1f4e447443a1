using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers {
    public class NamedPipeServerHandler : NamedPipeHandlerBase, INamedPipeServerHandler {
        #region PUBLIC

        /// <summary>
        /// Create the server
        /// </summary>
        public bool CreateServer(string pipeName) {
            if (Stream != null)
                return false;
            try {
                // Every account may read and write, as the elevated helper may run under an administrator's
                // account that is not the user's; none may change the pipe's permissions.
                var identity = new SecurityIdentifier(
                    WellKnownSidType.WorldSid, null);
                var security = new PipeSecurity();
                security.AddAccessRule(
                    new PipeAccessRule(
                        identity, PipeAccessRights.ReadWrite | PipeAccessRights.Synchronize,
                        AccessControlType.Allow
                    )
                );

                Stream = new NamedPipeServerStream(
                    pipeName,
                    PipeDirection.InOut,
                    1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous,
                    CoreConstants.PipeMaxBufferSize,
                    CoreConstants.PipeMaxBufferSize,
                    Environment.OSVersion.Platform == PlatformID.Win32NT ? security : null // pipe ACLs exist on Windows only
                );

                ConnectTask = (Stream as NamedPipeServerStream)?.WaitForConnectionAsync();
            }
            catch (System.Exception e) {
                CrossModelHandler.TraceLog(e.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ends the present connection and waits for the next client on the same pipe, which stays open
        /// meanwhile (under Mono a pipe made anew turns away a client that came while the old one closed).
        /// </summary>
        public bool Reconnect() {
            if (!(Stream is NamedPipeServerStream server))
                return false;
            try {
                if (server.IsConnected)
                    server.Disconnect();
                ConnectTask = server.WaitForConnectionAsync();
            }
            catch (System.Exception e) {
                CrossModelHandler.TraceLog(e.Message);
                return false;
            }

            return true;
        }

        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request) {
            return request != null && request.ContainsKey(CoreConstants.ProcessCommEnd);
        }

        #endregion PUBLIC
    }
}
