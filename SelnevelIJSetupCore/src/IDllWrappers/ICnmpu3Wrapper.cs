using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wrapper for cnmpu3.dll.
    /// </summary>
    public interface ICnmpu3Wrapper
    {
        /// <summary>
        /// Open.
        /// </summary>
        /// <returns>handle of opening device.</returns>
        nint Pu3Open();

        /// <summary>
        /// Close.
        /// </summary>
        /// <param name="handle">handle to close device.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3Close(nint handle);

        /// <summary>
        /// Set port name.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="portName">port name of target device.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3SetPortName(nint handle, string portName);

        /// <summary>
        /// Enum device information.
        /// </summary>
        /// <param name="deviceInfoList">List of device information.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3EnumDeviceInfo(out List<ICnmpu3DeviceInfo> deviceInfoList);

        /// <summary>
        /// Set device information.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="modelName">target model name.</param>
        /// <param name="instanceID">target instance id.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3SetDeviceInfo(nint handle, string modelName, string instanceID);

        /// <summary>
        /// Set printer name.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="printerName">printer name (grouping name).</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3SetPrinterName(nint handle, string printerName);

        /// <summary>
        /// Set URL.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="url">url.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3SetUrl(nint handle, string url);

        /// <summary>
        /// Write.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="sendString">send string.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3Write(nint handle, string sendString);

        /// <summary>
        /// Read.
        /// </summary>
        /// <param name="handle">handle of target device.</param>
        /// <param name="recvString">receive string.</param>
        /// <param name="timeout">timeout(milli second).</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3Read(nint handle, out string recvString, int timeout);

        /// <summary>
        /// Get Device ID.
        /// </summary>
        /// <param name="handle">handle of open device.</param>
        /// <param name="deviceID">device ID.</param>
        /// <returns>error code.</returns>
        Cnmpu3Error Pu3GetDeviceID(nint handle, out string deviceID);
    }
}
