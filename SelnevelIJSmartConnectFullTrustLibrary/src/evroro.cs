/*
 * Discovers printers on the network through a native search library called by P/Invoke, with two
 * operations that CallMethod selects by name. Each operation creates one native search handle in
 * _instance, runs the IPv4 and/or IPv6 search on thread-pool tasks, waits for them and then
 * destroys the handle. SearchPrinter passes no callback and afterwards copies the native result
 * buffer out through the two-step EnumSearchPrinterInfo. GetTargetPrinterInfoWithSNMPSearch passes
 * a native callback instead: it appends each admitted printer to an observable collection, and the
 * collection's change handler compares that printer with a requested model name and serial number
 * and cancels the search on a match. Both operations use the same instance fields, so two
 * overlapping calls on one object would overwrite each other's _instance and search targets.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Collections.Generic;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using Selnevel.IJ.SmartConnect.FullTrust.Common;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// Besides the native handle, instances hold the per-search result collections and target
    /// fields. Native callbacks on worker threads read and write these while the calling thread
    /// waits in Task.WaitAll.
    /// </summary>
    [Serializable]
    public class Evroro : ILibraryContext
    {
        /// <summary>
        /// Mirrors the int codes returned by the native functions. Zero means success and every
        /// listed failure is negative, which is why SearchIPv4 and SearchIPv6 test (int)result &lt;
        /// 0. EnumSearchPrinterInfo treats CNWNSCH_ERROR_CODE_PARAM from its size query as the
        /// expected answer, not as a failure.
        /// </summary>
        public enum CNWNSCH_ERROR_CODE : int
        {
            // No error
            CNWNSCH_ERROR_CODE_SUCCESS = 0,
            // Bad param
            CNWNSCH_ERROR_CODE_PARAM = -1,
            // Bad memory
            CNWNSCH_ERROR_CODE_MEMORY = -2,
            // Other error
            CNWNSCH_ERROR_CODE_OTHER = -3,
            // Bad socket
            CNWNSCH_ERROR_CODE_SOCKET = -4,
            // Bad packet
            CNWNSCH_ERROR_CODE_PACKET = -5,
            // Receive time out
            CNWNSCH_ERROR_CODE_RECV_TIMEOUT = -6,
            // NIC illegal
            CNWNSCH_ERROR_CODE_NIC = -7,
            // Failed to read community file
            CNWNSCH_ERROR_CODE_COMMUNITYNAME_INIFILE = -101,
            // Failed to write community file
            CNWNSCH_ERROR_CODE_COMMUNITYNAME_FILE = -102
        }

        /// <summary>
        /// Chooses which device types IsAddPrinterList lets into the callback collections. Both
        /// operations set IJOnly before searching, and the filter only applies when a callback is
        /// passed.
        /// </summary>
        public enum PrinterSearchType
        {
            /// <summary>
            /// Admits entries whose _deviceType is 4, as tested by IsIJPrinter.
            /// </summary>
            IJOnly,
            /// <summary>
            /// Admits entries whose _deviceType is 3, as tested by IsEPPrinter.
            /// </summary>
            EPOnly,
            /// <summary>
            /// Admits entries with _deviceType 3 or 4.
            /// </summary>
            IJEP,
        }

        /// <summary>
        /// Picked by SetSearchTypeWithParams from the "SearchVersion" string, which must match a
        /// member name exactly and case-sensitively. The switch in
        /// GetTargetPrinterInfoWithSNMPSearch then decides which native searches run.
        /// </summary>
        public enum SearchVersionType
        {
            IPv4,
            IPv6,
            IPv4_IPv6,
        }

        /// <summary>
        /// Identifiers passed with a uint value to CNWNSCH_OptSetting. The numeric values are sent
        /// to the native side as they are, so they must not be renumbered.
        /// </summary>
        public enum CNWNSCH_SETTING_FLAGS
        {
            CNWNSCH_SETTING_FLAG_GET_PRINTER_INFO_TIMEOUT_MILLIS = 1,
            CNWNSCH_SETTING_FLAG_IS_INCLUDE_NOT_GET_UNICAST = 3,
            CNWNSCH_SETTING_FLAG_DISCOVER_PRINTER_TIMEOUT_MILLIS = 4,
            CNWNSCH_SETTING_FLAG_COMM_TIMEOUT_RETRY_COUNT = 5,
            CNWNSCH_SETTING_FLAG_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 6,
            CNWNSCH_SETTING_FLAG_DISCOVER_PACKET_COUNT = 7,
            CNWNSCH_SETTING_FLAG_DISCOVER_PACKET_WAIT_MILLIS = 8,
        }

        /// <summary>
        /// Must match the native record byte for byte, because EnumSearchPrinterInfo steps through
        /// the native buffer by Marshal.SizeOf of this type. With Pack = 4 and Ansi inline strings
        /// taking one byte per character, the fields add up to 1680 bytes: _deviceType starts at
        /// offset 384, already 4-aligned, and each bool is a 4-byte BOOL. Reordering fields or
        /// changing a SizeConst shifts every field after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        [Serializable]
        public struct TagSearchPrinterInfo
        {
            public int _nicIndex;
            /// <summary>
            /// ByValTStr embeds a fixed array of SizeConst bytes in the struct, and one of those
            /// bytes is reserved for the terminator. On read the string stops at the first null, so
            /// this field yields at most 45 characters.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 46)]
            public string _ipAddressStr; // IpV6 used as a maximum length
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 13)]
            public string _macAddressStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 65)]
            public string _serialNumberStr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string _modelName;
            public int _deviceType;
            public int _currentConnectMode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1024)]
            public string _deviceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string _bonjourName;
            /// <summary>
            /// A bool field with no MarshalAs is read as a 4-byte Win32 BOOL, so any nonzero native
            /// value becomes true.
            /// </summary>
            public bool _isUnicast;
            public bool _isSameSegment;
        }

        /// <summary>
        /// Managed copy of one native record that is independent of the native memory. The
        /// constructor copies every field, so it stays valid after the callback returns or the
        /// enumeration buffer is freed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class EvroroPrinterInfo
        {
            /// <summary>
            /// Copies each field of the marshaled struct one-to-one and traces each value. This
            /// runs once per printer, both in the native callbacks and in the EnumSearchPrinterInfo
            /// loop.
            /// </summary>
            public EvroroPrinterInfo(TagSearchPrinterInfo tagSearchPrinterInfo)
            {
                FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
                NicIndex = tagSearchPrinterInfo._nicIndex;
                IpAddressStr = tagSearchPrinterInfo._ipAddressStr;
                MacAddressStr = tagSearchPrinterInfo._macAddressStr;
                SerialNumberStr = tagSearchPrinterInfo._serialNumberStr;
                ModelName = tagSearchPrinterInfo._modelName;
                DeviceType = tagSearchPrinterInfo._deviceType;
                CurrentConnectMode = tagSearchPrinterInfo._currentConnectMode;
                DeviceId = tagSearchPrinterInfo._deviceId;
                BonjourName = tagSearchPrinterInfo._bonjourName;
                IsUnicast = tagSearchPrinterInfo._isUnicast;
                IsSameSegment = tagSearchPrinterInfo._isSameSegment;
                FullTrustTrace.TraceInfo(string.Format("NicIndex : {0}", NicIndex), MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("IpAddressStr : " + IpAddressStr, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("MacAddressStr : " + MacAddressStr, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("SerialNumberStr : " + SerialNumberStr, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("ModelName : " + ModelName, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo(string.Format("DeviceType : {0}", DeviceType), MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo(string.Format("CurrentConnectMode : {0}", CurrentConnectMode), MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("DeviceId : " + DeviceId, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("BonjourName : " + BonjourName, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo(string.Format("IsUnicast : {0}", IsUnicast), MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo(string.Format("IsSameSegment : {0}", IsSameSegment), MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            }
            public int NicIndex { get; set; }
            public string IpAddressStr { get; set; } // IpV6 used as a maximum length
            public string MacAddressStr { get; set; }
            public string SerialNumberStr { get; set; }

            public string ModelName { get; set; }
            public int DeviceType { get; set; }
            public int CurrentConnectMode { get; set; }
            public string DeviceId { get; set; }
            public string BonjourName { get; set; }
            public bool IsUnicast { get; set; }
            public bool IsSameSegment { get; set; }
        }

        /// <summary>
        /// The native search calls this once per printer it reports. arg is the IntPtr given to the
        /// search call, which is always IntPtr.Zero here. printerInfo is marshaled as a reference
        /// to the native record, so handlers copy it rather than keep it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void SearchCallback(IntPtr arg, ref TagSearchPrinterInfo printerInfo);

        /// <summary>
        /// P/Invoke declarations for the native search library. Every function takes the handle
        /// from CNWNSCH_CreateInstance as its first argument.
        /// </summary>
        internal static class NativeMethods
        {
            /// <summary>
            /// A relative path, so whether the library loads depends on how the process resolves it
            /// at run time. When loading fails, the first call, in Initialize, throws.
            /// </summary>
            private const string EVRORODLL = @"..\nativelib\x64\evroro.dll";
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern IntPtr CNWNSCH_CreateInstance();
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern IntPtr CNWNSCH_DestroyInstance(IntPtr instance);
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_OptSetting(IntPtr instance, CNWNSCH_SETTING_FLAGS settingFlag, uint settingInfo);
            /// <summary>
            /// With BestFitMapping off and ThrowOnUnmappableChar on, a character that has no
            /// equivalent in the ANSI code page throws instead of being replaced by a look-alike.
            /// </summary>
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_SetCommunityName(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string communityName);
            /// <summary>
            /// Blocks until the search ends or is cancelled, which is why the callers run it on
            /// Task.Run and then wait. A null callback marshals as a null function pointer.
            /// </summary>
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_Search(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv4Address, [MarshalAs(UnmanagedType.FunctionPtr)] SearchCallback callback, IntPtr arg);
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_SearchByIpv6(IntPtr instance, [MarshalAs(UnmanagedType.LPStr)] string ipv6Address, [MarshalAs(UnmanagedType.FunctionPtr)] SearchCallback callback, IntPtr arg);
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern void CNWNSCH_CancelSearch(IntPtr instance);
            /// <summary>
            /// Called twice by EnumSearchPrinterInfo. The first call passes a null buffer so that
            /// ioSize reports the bytes needed, and the second fills a buffer of that size.
            /// </summary>
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_EnumSearchInfo(IntPtr instance, IntPtr searchPrinterInfoList, ref uint ioSize);
            [DllImport(EVRORODLL, CallingConvention = CallingConvention.StdCall)]
            internal static extern CNWNSCH_ERROR_CODE CNWNSCH_SetCommunityNameByFile(IntPtr instance);
        }

        /// <summary>
        /// Only the discover-printer timeout default, 10000 ms, is sent to the native side in this
        /// class, through CNWNSCH_OptSetting before a targeted search.
        /// </summary>
        private const int CNWNSCH_DEFAULT_GET_PRINTER_INFO_TIMEOUT_MILLIS = 2000;
        private const int CNWNSCH_DEFAULT_TTL = 1;
        private const int CNWNSCH_DEFAULT_IS_INCLUDE_NOT_GET_UNICAST = 0;
        private const int CNWNSCH_DEFAULT_DISCOVER_PRINTER_TIMEOUT_MILLIS = 10000;
        private const int CNWNSCH_DEFAULT_COMM_TIMEOUT_RETRY_COUNT = 2;
        private const int CNWNSCH_DEFAULT_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 0;
        private const int CNWNSCH_DEFAULT_DISCOVER_PACKET_COUNT = 2;
        private const int CNWNSCH_DEFAULT_DISCOVER_PACKET_WAIT_MILLIS = 0;

        private const int CNWNSCH_MIN_GET_PRINTER_INFO_TIMEOUT_MILLIS = 0;
        private const int CNWNSCH_MIN_TTL = 1;
        private const int CNWNSCH_MIN_DISCOVER_PRINTER_TIMEOUT_MILLIS = 0;
        private const int CNWNSCH_MIN_COMM_TIMEOUT_RETRY_COUNT = 0;
        private const int CNWNSCH_MIN_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 0;
        private const int CNWNSCH_MIN_DISCOVER_PACKET_COUNT = 0;
        private const int CNWNSCH_MIN_DISCOVER_PACKET_WAIT_MILLIS = 0;

        /// <summary>
        /// 2147483 is int.MaxValue (2147483647) divided by 1000 and truncated.
        /// </summary>
        private const int CNWNSCH_MAX_GET_PRINTER_INFO_TIMEOUT_MILLIS = 2147483;
        private const int CNWNSCH_MAX_TTL = 127;
        private const int CNWNSCH_MAX_DISCOVER_PRINTER_TIMEOUT_MILLIS = 2147483647;
        private const int CNWNSCH_MAX_COMM_TIMEOUT_RETRY_COUNT = 2147483647;
        private const int CNWNSCH_MAX_COMM_TIMEOUT_RETRY_WAIT_MILLIS = 2147483647;
        private const int CNWNSCH_MAX_DISCOVER_PACKET_COUNT = 2147483647;
        private const int CNWNSCH_MAX_DISCOVER_PACKET_WAIT_MILLIS = 2147483647;

        /// <summary>
        /// Native search handle, created by Initialize at the start of each operation and reset to
        /// IntPtr.Zero by DestroyInstance. Both search tasks of one operation share it, and
        /// CancelSearch stops searches through it.
        /// </summary>
        private IntPtr _instance = IntPtr.Zero;
        /// <summary>
        /// Filled only by the native callbacks SearchNotificationV4 and SearchNotificationV6. Their
        /// CollectionChanged events drive CheckTargetPrinter. The collections are readonly and are
        /// not cleared between searches.
        /// </summary>
        private readonly ObservableCollection<EvroroPrinterInfo> _searchedPrinterInfoV4 = new ObservableCollection<EvroroPrinterInfo>();
        private readonly ObservableCollection<EvroroPrinterInfo> _searchedPrinterInfoV6 = new ObservableCollection<EvroroPrinterInfo>();
        /// <summary>
        /// One lock per address family, so IPv4 and IPv6 callbacks can run at the same time while
        /// adds to each collection stay serialized.
        /// </summary>
        private readonly object _syncObjectV4 = new object();
        private readonly object _syncObjectV6 = new object();
        /// <summary>
        /// Held while GetTargetPrinterInfoWithSNMPSearch starts its search tasks, and by
        /// CancelSearch. A cancel raised by an early match therefore waits until every task for the
        /// chosen version has been started.
        /// </summary>
        private readonly object _lockCancelSearch = new object();

        private const string CNMNSCH_DEFAULT_SNMP_COMMUNITY_NAME = ("selnevel_admin");

        /// <summary>
        /// Read by IsAddPrinterList on the native callback threads, so it has to be set before a
        /// search starts.
        /// </summary>
        private PrinterSearchType _printerSearchType = PrinterSearchType.IJOnly;
        /// <summary>
        /// Result of a targeted search. It is reset to an empty dictionary at the start of each
        /// call and replaced by CheckTargetPrinter when a match is found.
        /// </summary>
        private Dictionary<string, object> DetectedTargetPrinter { get; set; }
        /// <summary>
        /// Set from the caller's "ModelName" and "SerialNumber" entries.
        /// IsTargetPrinterWithSpecifiedModelNameAndSerial compares each reported printer against
        /// them.
        /// </summary>
        private string SearchTargetPrinterModelName { get; set; }
        private string SearchTargetPrinterSerialNumber { get; set; }
        /// <summary>
        /// Keeps its previous value between calls, and starts at IPv4, the enum's default.
        /// SetSearchTypeWithParams overwrites it only for a recognised string.
        /// </summary>
        private SearchVersionType SearchVersion { get; set; }

        /// <summary>
        /// Dispatches by exact method name. An unknown name returns null, and SearchPrinter ignores
        /// param.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object ret = null;
            switch (methodName)
            {
                case "SearchPrinter":
                    ret = SearchPrinter();
                    break;
                case "GetTargetPrinterInfoWithSNMPSearch":
                    ret = GetTargetPrinterInfoWithSNMPSearch(param);
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns a list of dictionaries, one per printer, built by SetPrinterInfoToDictionary. It
        /// returns an empty list when the handle cannot be created, a search or the enumeration
        /// fails, or nothing was found. Results come from EnumSearchPrinterInfo, not from
        /// callbacks, so the device-type filter in IsAddPrinterList does not apply to them.
        /// </summary>
        private object SearchPrinter()
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            List<Dictionary<string, object>> searchedPrinterInfoList = new List<Dictionary<string, object>>();

            if (!Initialize())
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return searchedPrinterInfoList;
            }

            // Only affects IsAddPrinterList, which no search in this method invokes because both
            // searches get a null handler.
            _printerSearchType = PrinterSearchType.IJOnly;

            uint count = 0;
            var retCNWNSCH_ERROR_CODE = CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_OTHER;
            // An empty address string is passed as-is to both searches. With a null handler no
            // callback is registered, so the printers found stay inside the native instance until
            // they are enumerated.
            var task = Task.Run(() =>
            {
                retCNWNSCH_ERROR_CODE = SearchIPv4(_instance, "", null, out count);
            });
            var task6 = Task.Run(() =>
            {
                retCNWNSCH_ERROR_CODE = SearchIPv6(_instance, "", null, out count);
            });
            // Blocks until both native searches return. An exception thrown inside either task
            // comes out of WaitAll as an AggregateException.
            Task.WaitAll(new[] { task, task6 });

            if (retCNWNSCH_ERROR_CODE != CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS)
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return searchedPrinterInfoList;
            }

            List<EvroroPrinterInfo> searchPrinterInfoList;
            // Reads the accumulated results out of the same native handle, so this must happen
            // before DestroyInstance.
            retCNWNSCH_ERROR_CODE = EnumSearchPrinterInfo(_instance, out searchPrinterInfoList);

            if (retCNWNSCH_ERROR_CODE != CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS)
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return searchedPrinterInfoList;
            }

            if (searchPrinterInfoList == null)
            {
                DestroyInstance(ref _instance);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return searchedPrinterInfoList;
            }

            // The dictionaries keep the enumeration order. For example, three 1680-byte records
            // enumerated from the buffer give a list of three dictionaries.
            foreach (var oneSearchPrinterInfo in searchPrinterInfoList)
            {
                searchedPrinterInfoList.Add(SetPrinterInfoToDictionary(oneSearchPrinterInfo));
            }

            // Releases the handle on the success path. Every failure branch above does the same
            // before returning.
            DestroyInstance(ref _instance);

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return searchedPrinterInfoList;
        }

        /// <summary>
        /// Searches for one printer given by model name and serial number in param, a
        /// Dictionary&lt;string, string&gt;. It returns that printer's field dictionary, or an
        /// empty dictionary if the parameters are missing, setup fails or no match arrives before
        /// the searches end. For example, with {"ModelName":"M1","SerialNumber":"S1"} and no
        /// "SearchVersion" key, it runs both IPv4 and IPv6 searches and stops them when a callback
        /// reports M1/S1.
        /// </summary>
        private Dictionary<string, object> GetTargetPrinterInfoWithSNMPSearch(object param)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);

            // A fresh empty dictionary each call, so a result from an earlier call is never
            // returned.
            DetectedTargetPrinter = new Dictionary<string, object>();

            if (!SetModelNameAndSerialNumberWithParams(param))
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return DetectedTargetPrinter;
            }

            // A false result means the key is absent or param is not usable. A present but
            // unrecognised value returns true and leaves SearchVersion unchanged.
            if (!SetSearchTypeWithParams(param))
            {
                SearchVersion = SearchVersionType.IPv4_IPv6;
            }

            if (!Initialize())
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return DetectedTargetPrinter;
            }

            // Must be set before the tasks start, because the native callbacks read it through
            // IsAddPrinterList to decide what enters the observed collections.
            _printerSearchType = PrinterSearchType.IJOnly;

            uint count = 0;
            var retCNWNSCH_ERROR_CODE = CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_OTHER;

            // Sets the native discover timeout to the 10000 ms default on this handle before any
            // search uses it.
            retCNWNSCH_ERROR_CODE = NativeMethods.CNWNSCH_OptSetting(_instance, CNWNSCH_SETTING_FLAGS.CNWNSCH_SETTING_FLAG_DISCOVER_PRINTER_TIMEOUT_MILLIS, CNWNSCH_DEFAULT_DISCOVER_PRINTER_TIMEOUT_MILLIS);
            if (retCNWNSCH_ERROR_CODE != CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS)
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return DetectedTargetPrinter;
            }

            Task task = null, task6 = null;
            // Each case starts only the searches for the chosen version. The default case runs
            // none, and DetectedTargetPrinter then stays empty.
            switch(SearchVersion)
            {
                case SearchVersionType.IPv4:
                    // The lock only covers starting the tasks; the wait happens outside it.
                    // CancelSearch, called from a callback, would otherwise block for the whole
                    // search. The callbacks take _syncObjectV4 or _syncObjectV6 before this lock,
                    // and this thread never takes those, so the two cannot deadlock.
                    lock (_lockCancelSearch)
                    {
                        task = Task.Run(() =>
                        {
                            retCNWNSCH_ERROR_CODE = SearchIPv4(_instance, "", CheckTargetPrinter, out count);
                        });
                    }
                    Task.WaitAll(new[] { task });
                    break;

                case SearchVersionType.IPv6:
                    lock (_lockCancelSearch)
                    {
                        task6 = Task.Run(() =>
                        {
                            retCNWNSCH_ERROR_CODE = SearchIPv6(_instance, "", CheckTargetPrinter, out count);
                        });
                    }
                    Task.WaitAll(new[] { task6 });
                    break;

                case SearchVersionType.IPv4_IPv6:
                    lock (_lockCancelSearch)
                    {
                        task = Task.Run(() =>
                        {
                            retCNWNSCH_ERROR_CODE = SearchIPv4(_instance, "", CheckTargetPrinter, out count);
                        });
                        task6 = Task.Run(() =>
                        {
                            retCNWNSCH_ERROR_CODE = SearchIPv6(_instance, "", CheckTargetPrinter, out count);
                        });
                    }
                    // Returns once both searches end, whether they time out or are cancelled after
                    // a match.
                    Task.WaitAll(new[] { task, task6 });
                    break;

                default:
                    break;
            }

            // Releases the handle whether or not a match was found. DetectedTargetPrinter has
            // already been filled by the callback at this point.
            DestroyInstance(ref _instance);

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return DetectedTargetPrinter;
        }

        /// <summary>
        /// Requires param to be a non-empty Dictionary&lt;string, string&gt; containing both
        /// "ModelName" and "SerialNumber", and returns false otherwise. Empty or null values pass
        /// this check but never match later, because IsTargetPrinterWithSpecifiedModelNameAndSerial
        /// rejects them.
        /// </summary>
        private bool SetModelNameAndSerialNumberWithParams(object param)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            var inputParam = param as Dictionary<string, string>;
            if (inputParam == null)
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            if (inputParam.Count == 0)
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            var modelName = "";
            if (!inputParam.TryGetValue("ModelName", out modelName))
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }
            // Stored before the serial number is checked. If "SerialNumber" is missing, the model
            // name still changes even though the method returns false.
            SearchTargetPrinterModelName = modelName;

            var serialNumber = "";
            if (!inputParam.TryGetValue("SerialNumber", out serialNumber))
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }
            SearchTargetPrinterSerialNumber = serialNumber;

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Returns false only when param is not a non-empty dictionary or has no "SearchVersion"
        /// key. The caller then falls back to IPv4_IPv6.
        /// </summary>
        private bool SetSearchTypeWithParams(object param)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            var inputParam = param as Dictionary<string, string>;
            if (inputParam == null)
            {
                FullTrustTrace.TraceInfo("inputParam is null", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            if (inputParam.Count == 0)
            {
                FullTrustTrace.TraceInfo("inputParam.Count is 0", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            var searchVersionType = "";
            if (!inputParam.TryGetValue("SearchVersion", out searchVersionType))
            {
                FullTrustTrace.TraceInfo("Could not get value with SearchVersion", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            // The three checks use exact ordinal matches, so "ipv4" or " IPv4" matches none of
            // them. In that case the method still returns true with SearchVersion unchanged.
            if (searchVersionType.Equals("IPv4"))
            {
                SearchVersion = SearchVersionType.IPv4;
                FullTrustTrace.TraceInfo("SearchVersion: IPv4", MethodBase.GetCurrentMethod().Name);
            }

            if (searchVersionType.Equals("IPv6"))
            {
                SearchVersion = SearchVersionType.IPv6;
                FullTrustTrace.TraceInfo("SearchVersion: IPv6", MethodBase.GetCurrentMethod().Name);
            }

            if (searchVersionType.Equals("IPv4_IPv6"))
            {
                SearchVersion = SearchVersionType.IPv4_IPv6;
                FullTrustTrace.TraceInfo("SearchVersion: IPv4_IPv6", MethodBase.GetCurrentMethod().Name);
            }

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// CollectionChanged handler run synchronously from SearchNotificationV4 or V6 on the
        /// native callback thread, while that family's sync lock is held. On a match it stores the
        /// printer's dictionary and cancels the search. If the printer is matched on both families,
        /// the later callback's dictionary replaces the earlier one.
        /// </summary>
        private void CheckTargetPrinter(object sender, NotifyCollectionChangedEventArgs e)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            var searchedPrinterInfoList = sender as ObservableCollection<EvroroPrinterInfo>;
            // The entry that raised the event is the last element, because Add appends and the
            // surrounding lock lets only one add happen at a time.
            var detectedPrinterInfo = searchedPrinterInfoList[searchedPrinterInfoList.Count - 1];

            FullTrustTrace.TraceInfo(string.Format("detectedPrinterInfo: {0}", detectedPrinterInfo), MethodBase.GetCurrentMethod().Name);

            if (IsTargetPrinterWithSpecifiedModelNameAndSerial(detectedPrinterInfo))
            {
                DetectedTargetPrinter = SetPrinterInfoToDictionary(detectedPrinterInfo);
                // Goes through _lockCancelSearch, so it waits if the starting thread is still
                // launching tasks.
                CancelSearch(_instance);
            }

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Keys are the property names of EvroroPrinterInfo. The int and bool values are boxed, so
        /// callers must cast them back to int or bool, not string.
        /// </summary>
        private Dictionary<string, object> SetPrinterInfoToDictionary(EvroroPrinterInfo evroroPrinterInfo)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            var dic = new Dictionary<string, object> ();
            dic.Add("NicIndex", evroroPrinterInfo.NicIndex);
            dic.Add("IpAddressStr", evroroPrinterInfo.IpAddressStr);
            dic.Add("MacAddressStr", evroroPrinterInfo.MacAddressStr);
            dic.Add("SerialNumberStr", evroroPrinterInfo.SerialNumberStr);
            dic.Add("ModelName", evroroPrinterInfo.ModelName);
            dic.Add("DeviceType", evroroPrinterInfo.DeviceType);
            dic.Add("CurrentConnectMode", evroroPrinterInfo.CurrentConnectMode);
            dic.Add("DeviceId", evroroPrinterInfo.DeviceId);
            dic.Add("BonjourName", evroroPrinterInfo.BonjourName);
            dic.Add("IsUnicast", evroroPrinterInfo.IsUnicast);
            dic.Add("IsSameSegment", evroroPrinterInfo.IsSameSegment);
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return dic;
        }

        /// <summary>
        /// Matches only when both targets are non-empty and equal the reported model name and
        /// serial number.
        /// </summary>
        private bool IsTargetPrinterWithSpecifiedModelNameAndSerial(EvroroPrinterInfo evroroPrinterInfo)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);

            if (string.IsNullOrEmpty(SearchTargetPrinterModelName))
            {
                FullTrustTrace.TraceInfo("SearchTargetPrinterModelName is null", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            if (string.IsNullOrEmpty(SearchTargetPrinterSerialNumber))
            {
                FullTrustTrace.TraceInfo("SearchTargetPrinterSerialNumber is null", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            // string.Equals here is ordinal and case-sensitive, so any difference in case or
            // trailing spaces between the caller's value and the native string means no match.
            if (!string.Equals(evroroPrinterInfo.ModelName, SearchTargetPrinterModelName))
            {
                FullTrustTrace.TraceInfo("ModelName is not equal", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            if (!string.Equals(evroroPrinterInfo.SerialNumberStr, SearchTargetPrinterSerialNumber))
            {
                FullTrustTrace.TraceInfo("SerialNumber is not equal", MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }

            FullTrustTrace.TraceInfo("Detected specified target printer", MethodBase.GetCurrentMethod().Name);
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return true;
        }

        /// <summary>
        /// Creates the native handle and stores it in _instance. It returns false when the native
        /// call returns IntPtr.Zero or throws, which includes failing to load the library or find
        /// the entry point.
        /// </summary>
        private bool Initialize()
        {
            try
            {
                FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);

                _instance = NativeMethods.CNWNSCH_CreateInstance();

                if (_instance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("instance could not be Initialize", MethodBase.GetCurrentMethod().Name);
                    return false;
                }

                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into false, so callers only see an empty
                // result.
                FullTrustTrace.TraceError(ex.StackTrace, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceError(ex.Message, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Releases the native handle and sets the referenced variable to IntPtr.Zero, so a
        /// repeated call returns early. The guard reads the field, but every caller in this class
        /// passes ref _instance, so the guard and the released handle are the same value.
        /// </summary>
        private void DestroyInstance(ref IntPtr instance)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            try
            {
                if(_instance == IntPtr.Zero)
                {
                    return;
                }

                NativeMethods.CNWNSCH_DestroyInstance(instance);

                // Clearing the handle prevents a later DestroyInstance or search from using a
                // released handle.
                instance = IntPtr.Zero;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceError(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
        }


        /// <summary>
        /// Runs one blocking native IPv4 search. With a handler, it subscribes the handler to
        /// _searchedPrinterInfoV4 and passes SearchNotificationV4 as the native callback. Without
        /// one, it passes a null callback. Any negative native code is returned unchanged, and
        /// every non-negative code is reported as SUCCESS.
        /// </summary>
        private CNWNSCH_ERROR_CODE SearchIPv4(IntPtr instance, string ipv4Address, NotifyCollectionChangedEventHandler eventHandler, out uint count)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            SearchCallback search = null;

            count = 0;
            if (eventHandler != null)
            {
                // The handler is attached on each call and never detached, so later additions to
                // this collection keep raising it.
                _searchedPrinterInfoV4.CollectionChanged += eventHandler;
                search = SearchNotificationV4;
            }

            var result = CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_OTHER;
            result = NativeMethods.CNWNSCH_Search(instance, ipv4Address, search, IntPtr.Zero);
            // Native codes are treated as success exactly when they are non-negative, matching the
            // sign convention of CNWNSCH_ERROR_CODE.
            if ((int)result < 0)
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return result;
            }
            // The count is the collection size, which only grows in callback mode. In
            // SearchPrinter's no-callback mode it stays 0.
            count = (uint)_searchedPrinterInfoV4.Count;

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Same flow as SearchIPv4, but it uses the IPv6 native entry point, _searchedPrinterInfoV6
        /// and SearchNotificationV6.
        /// </summary>
        private CNWNSCH_ERROR_CODE SearchIPv6(IntPtr instance, string ip, NotifyCollectionChangedEventHandler eventHandler, out uint count)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            SearchCallback search = null;

            count = 0;
            if (eventHandler != null)
            {
                _searchedPrinterInfoV6.CollectionChanged += eventHandler;
                search = SearchNotificationV6;
            }

            var result = CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_OTHER;
            result = NativeMethods.CNWNSCH_SearchByIpv6(instance, ip, search, IntPtr.Zero);
            if ((int)result < 0)
            {
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                return result;
            }
            count = (uint)_searchedPrinterInfoV6.Count;

            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// Asks the native handle to stop its searches, under the same lock that is held while the
        /// search tasks start. It is called from CheckTargetPrinter on a native callback thread.
        /// </summary>
        private void CancelSearch(IntPtr instance)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            lock (_lockCancelSearch)
            {
                NativeMethods.CNWNSCH_CancelSearch(instance);
            }
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Uses the native two-call pattern. The first call gets the byte size, then a buffer of
        /// that size is allocated, filled and split into records of
        /// Marshal.SizeOf(TagSearchPrinterInfo) bytes, each copied into an EvroroPrinterInfo.
        /// printerInfoList is always assigned, even on failure, and the unmanaged buffer is freed
        /// in every case.
        /// </summary>
        private CNWNSCH_ERROR_CODE EnumSearchPrinterInfo(IntPtr instance, out List<EvroroPrinterInfo> printerInfoList)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);

            IntPtr searchedPrinterInfoPtr = IntPtr.Zero;
            try
            {
                printerInfoList = new List<EvroroPrinterInfo>();

                UInt32 listSize = 0;
                // With a null buffer the native function is expected to return
                // CNWNSCH_ERROR_CODE_PARAM and write the required size into listSize.
                CNWNSCH_ERROR_CODE retCNWNSCH_ERROR_CODE = NativeMethods.CNWNSCH_EnumSearchInfo(instance, IntPtr.Zero, ref listSize);
                // Any other code is passed back as-is. For example, SUCCESS with a size of 0
                // returns SUCCESS and an empty list, which SearchPrinter turns into an empty
                // result.
                if (retCNWNSCH_ERROR_CODE != CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_PARAM || listSize == 0)
                {
                    FullTrustTrace.TraceInfo(string.Format("CNWNSCH_EnumSearchInfo return error: {0}", retCNWNSCH_ERROR_CODE), MethodBase.GetCurrentMethod().Name);
                    FullTrustTrace.TraceInfo(string.Format("CNWNSCH_EnumSearchInfo return size: {0}", listSize), MethodBase.GetCurrentMethod().Name);
                    FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                    return retCNWNSCH_ERROR_CODE;
                }

                // The (int) cast assumes the reported size fits in an int.
                searchedPrinterInfoPtr = Marshal.AllocHGlobal((int)listSize);

                retCNWNSCH_ERROR_CODE = NativeMethods.CNWNSCH_EnumSearchInfo(instance, searchedPrinterInfoPtr, ref listSize);
                if (retCNWNSCH_ERROR_CODE != CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS)
                {
                    FullTrustTrace.TraceInfo(string.Format("CNWNSCH_EnumSearchInfo return: {0}", retCNWNSCH_ERROR_CODE), MethodBase.GetCurrentMethod().Name);
                    FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                    return retCNWNSCH_ERROR_CODE;
                }

                Type type = typeof(TagSearchPrinterInfo);
                // Integer division drops any trailing partial record. For example, a listSize of
                // 3360 with the 1680-byte layout gives 2 records.
                uint count = (uint)(listSize  / Marshal.SizeOf(type));
                TagSearchPrinterInfo[] searchPrinterInfoArray = new TagSearchPrinterInfo[count];

                // The pointer is advanced as a 64-bit integer, so the arithmetic does not overflow
                // on a 64-bit process.
                Int64 iterator = searchedPrinterInfoPtr.ToInt64();
                Int32 sizeOfType = Marshal.SizeOf(type);
                for (Int32 cnt = 0; cnt < count; cnt++)
                {
                    searchPrinterInfoArray[cnt] = (TagSearchPrinterInfo)Marshal.PtrToStructure(new IntPtr(iterator), type);
                    iterator += sizeOfType;
                    // The copy is made while the buffer is still allocated. Marshal.PtrToStructure
                    // has already turned the inline strings into managed strings.
                    printerInfoList.Add(new EvroroPrinterInfo(searchPrinterInfoArray[cnt]));
                }

                return CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_SUCCESS;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace, MethodBase.GetCurrentMethod().Name);
                FullTrustTrace.TraceError(ex.Message, MethodBase.GetCurrentMethod().Name);
                // A thrown exception replaces any partly filled list with an empty one and returns
                // OTHER.
                printerInfoList = new List<EvroroPrinterInfo>();
                return CNWNSCH_ERROR_CODE.CNWNSCH_ERROR_CODE_OTHER;
            }
            finally
            {
                // Runs on every path, including the early return before allocation. FreeHGlobal
                // does nothing when given IntPtr.Zero.
                Marshal.FreeHGlobal(searchedPrinterInfoPtr);
                FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Native callback for IPv4 results. The lock serializes adds, and Add raises
        /// CollectionChanged synchronously, so CheckTargetPrinter runs inside this lock on the
        /// native thread.
        /// </summary>
        private void SearchNotificationV4(IntPtr arg, ref TagSearchPrinterInfo printerInfo)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            lock (_syncObjectV4)
            {
                if (IsAddPrinterList(printerInfo))
                {
                    // The printer is copied into a managed object before it enters the collection,
                    // so nothing refers to the native record after the callback returns.
                    _searchedPrinterInfoV4.Add(new EvroroPrinterInfo(printerInfo));
                }
            }
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// IPv6 counterpart of SearchNotificationV4. It has its own lock, so it can run at the same
        /// time as the IPv4 callback.
        /// </summary>
        private void SearchNotificationV6(IntPtr arg, ref TagSearchPrinterInfo printerInfo)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            lock (_syncObjectV6)
            {
                if (IsAddPrinterList(printerInfo))
                {
                    _searchedPrinterInfoV6.Add(new EvroroPrinterInfo(printerInfo));
                }
            }
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
        }

        /// <summary>
        /// Decides from _printerSearchType and the record's _deviceType whether a reported printer
        /// enters the observed collection. For example, with IJOnly, a record with _deviceType 3 is
        /// rejected and one with 4 is admitted.
        /// </summary>
        private bool IsAddPrinterList(TagSearchPrinterInfo printerInfo)
        {
            FullTrustTrace.TraceInfo("Start", MethodBase.GetCurrentMethod().Name);
            switch (_printerSearchType)
            {
                case PrinterSearchType.IJOnly:
                    if (IsIJPrinter(printerInfo))
                    {
                        FullTrustTrace.TraceInfo("Detected printer type is IJ", MethodBase.GetCurrentMethod().Name);
                        FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                        return true;
                    }
                    break;

                case PrinterSearchType.EPOnly:
                    if (IsEPPrinter(printerInfo))
                    {
                        FullTrustTrace.TraceInfo("Detected printer type is EP", MethodBase.GetCurrentMethod().Name);
                        FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                        return true;
                    }
                    break;

                case PrinterSearchType.IJEP:
                    if(IsIJPrinter(printerInfo) || IsEPPrinter(printerInfo))
                    {
                        FullTrustTrace.TraceInfo("Detected printer type is IJ or EP", MethodBase.GetCurrentMethod().Name);
                        FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                        return true;
                    }
                    break;

                // Reached only by a value outside the three declared members, and such a value
                // admits every printer.
                default:
                    FullTrustTrace.TraceInfo("Detected printer type is not IJ or EP", MethodBase.GetCurrentMethod().Name);
                    FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
                    return true;
            }
            FullTrustTrace.TraceInfo("End", MethodBase.GetCurrentMethod().Name);
            return false;
        }

        //The IJ Printer type flag is "4".
        private bool IsIJPrinter(TagSearchPrinterInfo printerInfo)
        {
            return (printerInfo._deviceType == 4);
        }

        //The EP Printer type flag is "3".
        private bool IsEPPrinter(TagSearchPrinterInfo printerInfo)
        {
            return (printerInfo._deviceType == 3);
        }
    }
}
