using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Device Search Wrapper.
    /// </summary>
    public interface IEvroroWrapper
    {
        /// <summary>
        /// Create EVRORO instance.
        /// </summary>
        /// <returns>Created EVRORO instance.</returns>
        nint CreateInstance();

        /// <summary>
        /// Destroy EVRORO instance.
        /// </summary>
        /// <param name="instance">EVRORO instance to destroy.</param>
        void DestroyInstance(ref nint instance);

        /// <summary>
        /// Change Setting of EVRORO instance.
        /// </summary>
        /// <param name="instance">EVRORO instance.</param>
        /// <param name="settingFlag">Setting flag.</param>
        /// <param name="settingInfo">Setting information.</param>
        /// <returns>Taken action successfully or not.</returns>
        EvroroError OptSetting(nint instance, EvroroSettingFlag settingFlag, uint settingInfo);

        /// <summary>
        /// Set Community name by file.
        /// EVRORO_OPT_FLAG message is sent just after calling this function
        /// </summary>
        /// <param name="instance">EVRORO instance to destroy.</param>
        /// <returns>Taken action successfully or not.</returns>
        EvroroError SetCommunityNameByFile(nint instance);

        /// <summary>
        /// Get printer info to device V4.
        /// </summary>
        /// <returns>List for device information.</returns>
        ObservableCollection<IEvroroPrinterInfo> GetSearchedPrinterInfoV4();

        /// <summary>
        /// Get printer info to device V6.
        /// </summary>
        /// <returns>List for device information.</returns>
        ObservableCollection<IEvroroPrinterInfo> GetSearchedPrinterInfoV6();

        /// <summary>
        /// Start search by IPv4 address.
        /// </summary>
        /// <param name="instance">EVRORO instance instance.</param>
        /// <param name="ip">Destination printer IP address.</param>
        /// <param name="eh">Function pointer to pass result.</param>
        /// <param name="count">Device found.</param>
        /// <returns>Taken action successfully or not.</returns>
        EvroroError SearchByIpV4(nint instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count);

        /// <summary>
        /// Start search by IPv6 address.
        /// </summary>
        /// <param name="instance">EVRORO instance.</param>
        /// <param name="ip">Destination printer IP address.</param>
        /// <param name="eh">Function pointer to pass result.</param>
        /// <param name="count">Device found.</param>
        /// <returns>Taken action successfully or not.</returns>
        EvroroError SearchByIpV6(nint instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count);

        /// <summary>
        /// Cancel search processing.
        /// </summary>
        /// <param name="instance">EVRORO instance instance.</param>
        void CancelSearch(nint instance);

        /// <summary>
        /// Enum printer information.
        /// </summary>
        /// <param name="instance">EVRORO instance instance.</param>
        /// <param name="printerInfoList">Printer information.</param>
        /// <returns>Taken action successfully or not.</returns>
        EvroroError EnumSearchPrinterInfo(nint instance, out List<IEvroroPrinterInfo> printerInfoList);
    }
}
