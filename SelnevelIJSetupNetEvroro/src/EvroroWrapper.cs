namespace Selnevel.IJ.Setup.Net.Evroro
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Runtime.InteropServices;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Setup.Core.IDllWrappers;
    using Selnevel.IJ.Setup.Core.Properties;
    using Selnevel.IJ.Setup.Net.Evroro.Properties;

    /// <summary>
    /// One printer found by the search.
    /// </summary>
    [Serializable]
    public class EvroroPrinterInfo : IEvroroPrinterInfo
    {
        /// <summary>
        /// Copies the native record, so the object does not depend on the DLL's buffer.
        /// </summary>
        internal EvroroPrinterInfo(NativeMethods.TagSearchPrinterInfo info)
        {
            this.NicIndex = info.NicIndex;
            this.IpAddressStr = info.IpAddressStr;
            this.MacAddressStr = info.MacAddressStr;
            this.SerialNumberStr = info.SerialNumberStr;
            this.ModelName = info.ModelName;
            this.DeviceType = info.DeviceType;
            this.CurrentConnectMode = info.CurrentConnectMode;
            this.DeviceId = info.DeviceId;
            this.BonjourName = info.BonjourName;
            this.IsUnicast = info.IsUnicast;
            this.IsSameSegment = info.IsSameSegment;
        }

        public int NicIndex { get; }
        public string IpAddressStr { get; }
        public string MacAddressStr { get; }
        public string SerialNumberStr { get; }
        public string ModelName { get; }
        public int DeviceType { get; }
        /// <summary>
        /// The only member that can change after construction.
        /// </summary>
        public int CurrentConnectMode { get; set; }
        public string DeviceId { get; }
        public string BonjourName { get; }
        public bool IsUnicast { get; }
        public bool IsSameSegment { get; }
    }

    /// <summary>
    /// Wraps evroro.dll, the printer search on the LAN. A search given an event handler reports
    /// each printer as it answers, as an Add to the collection of its address family.
    /// </summary>
    public class EvroroWrapper : DllWrapperBase, IEvroroWrapper
    {
        /// <summary>
        /// One collection and one lock per address family, so a V4 search and a V6 search never
        /// clear or lock each other. The getters hand out these same live collections, which the
        /// next search of that family clears.
        /// </summary>
        private readonly ObservableCollection<IEvroroPrinterInfo> searchedPrinterInfoV4 = new ObservableCollection<IEvroroPrinterInfo>();
        private readonly ObservableCollection<IEvroroPrinterInfo> searchedPrinterInfoV6 = new ObservableCollection<IEvroroPrinterInfo>();
        private readonly object syncObjectV4 = new object();
        private readonly object syncObjectV6 = new object();

        /// <summary>
        /// The device types the search reports, as the core's constants name them (the IJ type is 4, EP is 3).
        /// </summary>
        private readonly List<int> deviceTypes = CoreConstants.InfraDeviceType;

        public IntPtr CreateInstance()
        {
            return NativeMethods.CNWNSCH_CreateInstance();
        }

        public void DestroyInstance(ref IntPtr instance)
        {
            // A zero handle is ignored. The handle is zeroed after it is destroyed, so a second
            // call does nothing.
            if (instance == IntPtr.Zero)
            {
                return;
            }

            NativeMethods.CNWNSCH_DestroyInstance(instance);
            instance = IntPtr.Zero;
        }

        public EvroroError OptSetting(IntPtr instance, EvroroSettingFlag settingFlag, uint settingInfo)
        {
            return NativeMethods.CNWNSCH_OptSetting(instance, settingFlag, settingInfo);
        }

        public EvroroError SetCommunityNameByFile(IntPtr instance)
        {
            return NativeMethods.CNWNSCH_SetCommunityNameByFile(instance);
        }

        public ObservableCollection<IEvroroPrinterInfo> GetSearchedPrinterInfoV4()
        {
            return this.searchedPrinterInfoV4;
        }

        public ObservableCollection<IEvroroPrinterInfo> GetSearchedPrinterInfoV6()
        {
            return this.searchedPrinterInfoV6;
        }

        /// <summary>
        /// A null or empty address searches the whole LAN. Blocks until the search ends; the handler
        /// stays subscribed only for this search.
        /// </summary>
        public EvroroError SearchByIpV4(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
        {
            return this.Search(instance, ip ?? string.Empty, eh, out count, this.searchedPrinterInfoV4, this.syncObjectV4, NativeMethods.CNWNSCH_Search);
        }

        public EvroroError SearchByIpV6(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eh, out uint count)
        {
            return this.Search(instance, ip ?? string.Empty, eh, out count, this.searchedPrinterInfoV6, this.syncObjectV6, NativeMethods.CNWNSCH_SearchByIpv6);
        }

        public void CancelSearch(IntPtr instance)
        {
            NativeMethods.CNWNSCH_CancelSearch(instance);
        }

        /// <summary>
        /// Two calls: the first, with no buffer, answers EvroroErrorParam with the size needed.
        /// </summary>
        public EvroroError EnumSearchPrinterInfo(IntPtr instance, out List<IEvroroPrinterInfo> printerInfoList)
        {
            printerInfoList = new List<IEvroroPrinterInfo>();
            uint listSize = 0;
            var result = NativeMethods.CNWNSCH_EnumSearchInfo(instance, IntPtr.Zero, ref listSize);
            // Any result but EvroroErrorParam, success included, is returned as is with an empty
            // list; so is a zero size.
            if (result != EvroroError.EvroroErrorParam || listSize == 0)
            {
                return result;
            }

            // listSize is cast to int, so the size must stay below 2 GB.
            var buffer = Marshal.AllocHGlobal((int)listSize);
            try
            {
                result = NativeMethods.CNWNSCH_EnumSearchInfo(instance, buffer, ref listSize);
                if (result != EvroroError.EvroroErrorSuccess)
                {
                    return result;
                }

                var size = Marshal.SizeOf(typeof(NativeMethods.TagSearchPrinterInfo));
                // Reads whole records only: a listSize of 250 with a size of 100 reads two records
                // and ignores the last 50 bytes.
                for (long offset = 0; offset + size <= listSize; offset += size)
                {
                    var info = Marshal.PtrToStructure<NativeMethods.TagSearchPrinterInfo>(new IntPtr(buffer.ToInt64() + offset));
                    // Applies the same device-type filter as the search callback.
                    if (this.IsTargetType(info.DeviceType))
                    {
                        printerInfoList.Add(new EvroroPrinterInfo(info));
                    }
                }

                return EvroroError.EvroroErrorSuccess;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private EvroroError Search(
            IntPtr instance,
            string ip,
            NotifyCollectionChangedEventHandler eh,
            out uint count,
            ObservableCollection<IEvroroPrinterInfo> collection,
            object syncObject,
            Func<IntPtr, string, NativeMethods.SearchCallback, IntPtr, EvroroError> search)
        {
            count = 0;
            lock (syncObject)
            {
                // Cleared under the lock before eh is subscribed, so eh never sees this Reset, but
                // handlers added through the getters do.
                collection.Clear();
            }

            // Runs once for each printer that answers; other device types are dropped before
            // anything is added.
            NativeMethods.SearchCallback callback = (IntPtr arg, ref NativeMethods.TagSearchPrinterInfo printerInfo) =>
            {
                if (!this.IsTargetType(printerInfo.DeviceType))
                {
                    return;
                }

                var info = new EvroroPrinterInfo(printerInfo);
                // CollectionChanged is raised inside this lock, so handlers run on the callback's
                // thread while holding it.
                lock (syncObject)
                {
                    collection.Add(info);
                }
            };

            if (eh != null)
            {
                collection.CollectionChanged += eh;
            }

            try
            {
                // Only negative codes are errors.
                var result = search(instance, ip, callback, IntPtr.Zero);
                // Keeps the delegate from being collected while the blocking native search may
                // still call it.
                GC.KeepAlive(callback);
                // A positive code counts as success and is returned as EvroroErrorSuccess.
                if ((int)result < 0)
                {
                    return result;
                }

                // count is the number of target-type printers this search added.
                count = (uint)collection.Count;
                return EvroroError.EvroroErrorSuccess;
            }
            finally
            {
                // Unsubscribed even when the search throws, so eh never hears a later search.
                if (eh != null)
                {
                    collection.CollectionChanged -= eh;
                }
            }
        }

        private bool IsTargetType(int deviceType)
        {
            return this.deviceTypes.Contains(deviceType);
        }
    }
}
