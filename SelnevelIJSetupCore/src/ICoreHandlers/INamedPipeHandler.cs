using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers
{
    /// <summary>
    /// One end of a named pipe that carries dictionaries between the setup and its helper process.
    /// </summary>
    public interface INamedPipeHandler : IDisposable
    {
        /// <summary>
        /// Waits for the other end (ms; below 0 without end); false on timeout or failure.
        /// </summary>
        bool WaitForConnection(int timeoutForConnection);

        /// <summary>
        /// The next dictionary from the other end, or null on timeout (ms; 0 without end) or failure.
        /// </summary>
        Dictionary<string, object> ReadFromStream(int timeout);

        bool SendDataToStream(IReadOnlyDictionary<string, object> sendDataDictionary);
    }

    /// <summary>
    /// The server end.
    /// </summary>
    public interface INamedPipeServerHandler : INamedPipeHandler
    {
        bool CreateServer(string pipeName);

        /// <summary>
        /// Whether the request asks the server to end.
        /// </summary>
        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);

        /// <summary>
        /// Ends the present connection and waits for the next client on the same pipe.
        /// </summary>
        bool Reconnect();
    }

    /// <summary>
    /// The client end.
    /// </summary>
    public interface INamedPipeClientHandler : INamedPipeHandler
    {
        bool CreateClient(string pipeName);
    }
}
