
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wrapper for cnmpu2.dll.
    /// </summary>
    public interface ICnmpu2Wrapper
    {
        /// <summary>
        /// Open.
        /// </summary>
        /// <returns>handle of opening device.</returns>
        nint Pu2Open();

        /// <summary>
        /// Close.
        /// </summary>
        /// <param name="handle">handle to close device.</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2Close(nint handle);

        /// <summary>
        /// Set IF(only for USB).
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="ifType">if type for USB.</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2SetIF(nint handle, Cnmpu2IfType ifType);

        /// <summary>
        /// Set IP.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="address">IPv4 address.</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2SetIP(nint handle, string address);

        /// <summary>
        /// Set URL.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="url">url.</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2SetUrl(nint handle, string url);

        /// <summary>
        /// Write.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="sendString">send string.</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2Write(nint handle, string sendString);

        /// <summary>
        /// Read.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="recvString">receive string.</param>
        /// <param name="timeout">timeout(milli second).</param>
        /// <returns>error code.</returns>
        Cnmpu2Error Pu2Read(nint handle, out string recvString, int timeout);
    }
}
