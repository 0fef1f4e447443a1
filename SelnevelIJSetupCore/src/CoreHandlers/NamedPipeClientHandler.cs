/*
 * Opens the client end of a named pipe on the local machine and sends it a dictionary of values,
 * optionally reading back one reply. Each static helper builds a fresh handler and creates the
 * client stream, which starts an asynchronous connect. It then waits for that connect with a fixed
 * timeout and writes the framed data through the base class. The handler is disposed when the
 * helper returns, which closes the pipe.
 */
using System.Collections.Generic;
using System.IO.Pipes;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers {
    public class NamedPipeClientHandler : NamedPipeHandlerBase, INamedPipeClientHandler {
        #region PUBLIC

        /// <summary>
        /// Create the client
        /// </summary>
        public bool CreateClient(string pipeName) {
            // A handler holds one stream, so a second call returns false instead of replacing it.
            if (Stream != null)
                return false;

            // "." names the local machine; the asynchronous option lets the connect run as a task
            // that WaitForConnection polls.
            Stream = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
            ConnectTask = (Stream as NamedPipeClientStream)?.ConnectAsync();
            return true;
        }

        public static bool SendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary) {
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler()) {
                return ConnectAndSendData(pipeName, sendDataDictionary, clientHandler);
            }
        }

        public static IReadOnlyDictionary<string, object> SendDataAndGetResponse(string pipeName, IReadOnlyDictionary<string, object> requestDictionary, int timeout) {
            using (INamedPipeClientHandler clientHandler = new NamedPipeClientHandler()) {
                if (!ConnectAndSendData(pipeName, requestDictionary, clientHandler))
                    return null;

                // Null comes back when connecting or sending fails, and also when the read fails
                // or the timeout runs out.
                return clientHandler.ReadFromStream(timeout);
            }
        }
        #endregion PUBLIC

        #region PRIVATE
        /// <summary>
        /// The steps must run in this order: CreateClient sets ConnectTask, WaitForConnection needs
        /// that task, and writing needs a connected stream.
        /// </summary>
        private static bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary, INamedPipeClientHandler clientHandler) {
            if (!clientHandler.CreateClient(pipeName)) {
                CrossModelHandler.TraceLog("Failed to CreateClient");
                return false;
            }

            if (!clientHandler.WaitForConnection(CoreConstants.TimeoutForPipeConnection)) {
                CrossModelHandler.TraceLog("Connection Timeout");
                return false;
            }

            return clientHandler.SendDataToStream(sendDataDictionary);
        }
        #endregion
    }
}
