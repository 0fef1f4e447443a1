using System.Collections.Generic;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using CommonConstants = Selnevel.IJ.Setup.Core.Properties.CoreConstants;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// This class is process comm service.
    /// </summary>
    public class ProcessCommService : ServiceBase, IProcessCommService
    {
        private INamedPipeServerHandler serverHandler;

        /// <summary>
        /// Initializes a new instance of the ProcessCommService class.
        /// </summary>
        /// <param name="dllWrapperList">The dll wrapper list.</param>
        public ProcessCommService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // The handler is created here, but no pipe exists until CreateServer runs.
            this.serverHandler = LoggerFactory.CreateAutoLogger<NamedPipeServerHandler>(new NamedPipeServerHandler());
        }

        /// <summary>
        /// Creates the server.
        /// </summary>
        /// <returns>Server created or not.</returns>
        public bool CreateServer()
        {
            // Always uses the fixed CommonConstants.PipeServerName. A null handler gives false.
            return this.serverHandler?.CreateServer(CommonConstants.PipeServerName) == true;
        }

        /// <summary>
        /// Close and create server.
        /// </summary>
        /// <returns>Server created or not.</returns>
        public bool CloseAndCreateServer()
        {
            // The same pipe waits for the next request where it can, so a request that comes while the
            // connection ends is not turned away.
            if (this.serverHandler?.Reconnect() == true)
            {
                return true;
            }

            (this.serverHandler as System.IDisposable)?.Dispose();
            // A new handler replaces the disposed one, and the pipe is created again under the
            // same name.
            this.serverHandler = LoggerFactory.CreateAutoLogger<NamedPipeServerHandler>(new NamedPipeServerHandler());

            return this.CreateServer();
        }

        /// <summary>
        /// Connects the and send data.
        /// </summary>
        /// <param name="pipeName">Name of the pipe.</param>
        /// <param name="sendDataDictionary">The send data dictionary.</param>
        /// <returns>Whether the data was sent or not.</returns>
        public bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            // Client side: this connects to another process's pipe by name and does not use
            // serverHandler.
            return NamedPipeClientHandler.SendData(pipeName, sendDataDictionary);
        }

        /// <summary>
        /// Waits the connection in asynchronous.
        /// </summary>
        /// <param name="timeoutForConnection">The timeout for connection.</param>
        /// <returns>A class contains result of waiting connection.</returns>
        public Task<bool> WaitConnectionAsync(int timeoutForConnection)
        {
            // Task.Run moves the blocking wait off the calling thread. A null handler completes
            // the task with false.
            return Task.Run(() => this.serverHandler?.WaitForConnection(timeoutForConnection) == true);
        }

        /// <summary>
        /// Receives the data.
        /// </summary>
        /// <returns>Receive Dictionary,if failed - null</returns>
        public IReadOnlyDictionary<string,object> ReceiveData()
        {
            // The explicit cast throws InvalidCastException if ReadFromStream returns any type
            // other than Dictionary<string, object>. A null result passes through as null.
            return (Dictionary<string, object>)this.serverHandler?.ReadFromStream(CommonConstants.TimeoutForReadStream);
        }

        /// <summary>
        /// Sends the data.
        /// </summary>
        /// <param name="sendDataDictionary">The send dictionary.</param>
        /// <returns>IsSuccess.</returns>
        public bool SendData(IReadOnlyDictionary<string, object> sendDataDictionary)
        {
            return this.serverHandler?.SendDataToStream(sendDataDictionary) == true;
        }

        /// <summary>
        /// Determines whether the request to end communication
        /// </summary>
        /// <param name="request">the received data</param>
        /// <returns>True if the received data is the request to end communication</returns>
        public bool IsCommEndRequest(IReadOnlyDictionary<string, object> request)
        {
            return this.serverHandler?.IsCommEndRequest(request) == true;
        }

        /// <summary>
        /// Terminate communication service.
        /// </summary>
        public override void Terminate()
        {
            (this.serverHandler as System.IDisposable)?.Dispose();

            // The pipe handler is disposed before the base class terminates.
            base.Terminate();
        }
    }
}
