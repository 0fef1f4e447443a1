/*
 * Wraps the Windows print spooler API (winspool.drv) so a printer can be found by name, inspected,
 * and switched to a newly created Standard TCP/IP port. Each public method opens its own printer
 * or monitor handle with OpenPrinter and closes it in a finally block, so no handle is kept
 * between calls. Variable-size spooler data is read in two calls: one with an empty buffer to
 * learn the size, then one into unmanaged memory that is copied into a managed struct with
 * Marshal.PtrToStructure. CreateTcpIpPort calls AssignPortName to pick a port name no existing
 * port uses before it sends AddPort, and ChangePort then points a print queue at that name. Errors
 * are not thrown to callers: exceptions go to FullTrustTrace and the method returns an empty
 * string, zero or false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Common
{
    /// <summary>
    /// Static helpers with no instance state, so methods can be called in any order and each stands
    /// alone; the only link between them is that a name returned by CreateTcpIpPort can be passed
    /// to ChangePort or IsPortNameTCP.
    /// </summary>
    public class WinSpool
    {

        private const string PValueName = "CnmLM_DeviceIDCache";
        #region Struct
        /// <summary>
        /// Managed copy of the native level-2 driver record; only cVersion is read, by
        /// GetDriverVersion, but the string fields must stay in native order because the layout is
        /// sequential.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct DRIVER_INFO_2
        {
            public readonly UInt32 cVersion;
            [MarshalAs(UnmanagedType.LPTStr)] public string pName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pEnvironment;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDriverPath;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDataFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pConfigFile;
        }

        /// <summary>
        /// Managed copy of the native level-8 driver record, read by GetInfPath for pszInfPath;
        /// field order and sizes must match the native struct exactly, or pszInfPath is read from
        /// the wrong offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DRIVER_INFO_8
        {
            public UInt32 cVersion;
            [MarshalAs(UnmanagedType.LPTStr)] public string pName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pEnvironment;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDriverPath;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDataFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pConfigFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pHelpFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDependentFiles;
            [MarshalAs(UnmanagedType.LPTStr)] public string pMonitorName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDefaultDataType;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszzPreviousNames;
            /// <summary>
            /// These private FILETIME and UInt64 fields are never read, but they take up their
            /// native size so that the string pointers after them line up.
            /// </summary>
            private System.Runtime.InteropServices.ComTypes.FILETIME ftDriverDate;
            private UInt64 dwlDriverVersion;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszMfgName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszOEMUrl;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszHardwareID;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszProvider;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszPrintProcessor;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszVendorSetup;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszzColorProfiles;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszInfPath;
            private UInt32 dwPrinterDriverAttributes;
            [MarshalAs(UnmanagedType.LPTStr)] public string pszzCoreDriverDependencies;
            private System.Runtime.InteropServices.ComTypes.FILETIME ftMinInboxDriverVerDate;
            private UInt64 dwlMinInboxDriverVerVersion;
        }

        /// <summary>
        /// Level-2 printer record, read by IsPrinterOnline and read then written back whole by
        /// ChangePort, so every field must round-trip without change in size or order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PRINTER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string pServerName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrinterName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pShareName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDriverName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pComment;
            [MarshalAs(UnmanagedType.LPTStr)] public string pLocation;
            /// <summary>
            /// Kept as raw pointers rather than marshaled structs, so ChangePort hands SetPrinter
            /// the same device-mode and security-descriptor addresses it read.
            /// </summary>
            public IntPtr pDevMode;
            [MarshalAs(UnmanagedType.LPTStr)] public string pSepFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrintProcessor;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDatatype;
            [MarshalAs(UnmanagedType.LPTStr)] public string pParameters;
            public IntPtr pSecurityDescriptor;
            public UInt32 Attributes;
            public UInt32 Priority;
            public UInt32 DefaultPriority;
            public UInt32 StartTime;
            public UInt32 UntilTime;
            public UInt32 Status;
            public UInt32 cJobs;
            public UInt32 AveragePPM;
        }

        /// <summary>
        /// Level-2 port record; Marshal.SizeOf of this struct is used as the step between array
        /// entries when walking EnumPorts output, so its size must equal the native element size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PORT_INFO_2
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string pPortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pMonitorName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDescription;
            /// <summary>
            /// The flags enum is int-sized, so it takes the same four bytes as the native DWORD.
            /// </summary>
            public PortType fPortType;
            internal UInt32 Reserved;
        }

        /// <summary>
        /// Input block for the TCP/IP monitor's AddPort call; the ByValTStr fields are inline
        /// fixed-size character arrays, so a longer string is cut down to fit, with its null
        /// terminator inside SizeConst.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PORT_DATA_2
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string sztPortName;
            public uint dwVersion;
            public uint dwProtocol;
            public uint cbSize;
            public uint dwReserved;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string sztHostAddress;           // PnP機能付きのポートを追加した場合ここにIPアドレスを入れる必要がある
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string sztSNMPCommunity;
            public uint dwDoubleSpool;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 33)]
            public string sztQueue;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 514)]
            public byte[] Reserved;
            public uint dwPortNumber;
            public uint dwSNMPEnabled;
            public uint dwSNMPDevIndex;
            public uint dwPortMonitorMibIndex;
        }

        /// <summary>
        /// Has no StructLayout attribute, but C# structs default to sequential layout; it is copied
        /// to unmanaged memory with StructureToPtr and passed as OpenPrinter's pDefault.
        /// </summary>
        public struct PRINTER_DEFAULTS
        {
            public string pDatatype;                    // ANSI文字列へのポインタ
            public IntPtr pDevMode;                     // 属性の取得のためNullを指定する(DEVMODE構造体へのポインタ)
            public uint DesiredAccess;                  // Printer Handleに対するアクセスマスク
        }

        #endregion

        #region Enum
        // ポートタイプ(PortTypeクラス)
        [Flags]
        private enum PortType
        {
            /// <summary>
            /// Bit flags that describe a port's capabilities; values can be combined, for example
            /// Write | Read is 0x3.
            /// </summary>
            Write = 0x1,
            Read = 0x2,
            Redirected = 0x4,
            NetAttached = 0x8,
        }
        #endregion

        #region プリンタAPIの定義
        /// <summary>
        /// P/Invoke declarations; SetLastError = true keeps the Win32 error code so
        /// Marshal.GetLastWin32Error can read it right after the call, which the EnumPorts sizing
        /// checks depend on.
        /// </summary>
        internal static class NativeMethods
        {
            private const string _dllPath = "winspool.drv";     // 各種プリンタAPIが定義されているDLL名

            /// <summary>
            /// プリンタ 印刷情報を取得
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern uint GetPrinterData(
                IntPtr hPrinter,
                string pValueName,
                out uint pType,
                byte[] pData,
                uint nSize,
                out uint pcbNeeded);

            /// <summary>
            /// プリンタ 印刷情報を取得
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern uint GetPrinterDataEx(
                IntPtr hPrinter,
                string pKeyValue,
                string pValueName,
                out uint pType,
                byte[] pData,
                uint nSize,
                out uint pcbNeeded);

            /// <summary>
            /// プリンタを開く
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern int OpenPrinter(
                string pPrinterName,
                out IntPtr phPrinter,
                IntPtr pDefault);

            /// <summary>
            /// プリンタを閉じる
            /// </summary>
            [DllImport(_dllPath, SetLastError = true)]
            public static extern int ClosePrinter(
                IntPtr hPrinter);

            /// <summary>
            /// プリンタ ドライバの情報を取得
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool GetPrinterDriver(
                IntPtr hPrinter,
                string pEnvironment,
                Int32 level,
                IntPtr pDriverInfo,
                int bufferSize,
                ref int bytes);

            /// <summary>
            /// プリンティングの情報を取得
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool GetPrinter(
                IntPtr hPrinter,
                Int32 level,
                IntPtr pPrinter,
                int bufferSize,
                ref int pcbNeeded);

            /// <summary>
            /// ポートの列挙
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool EnumPorts(
                string pName,
                uint level,
                IntPtr lpbPorts,
                uint cbBuf,
                ref uint pcbNeeded,
                ref uint pcReturned);

            /// <summary>
            /// プリンタ情報を変更
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool SetPrinter(IntPtr hPrinter, uint level, IntPtr pPrinter, uint command);

            /// <summary>
            /// ポートモニタへデータを送信
            /// </summary>
            [DllImport(_dllPath, CharSet = CharSet.Unicode, SetLastError = true)]
            public static extern bool XcvData(IntPtr hXcv, string pszDataName, IntPtr pInputData, uint cbInputData,
                                                IntPtr pOutputData, uint cbOutputData, out uint pcbOutputNeeded, out uint pdwStatus);

        }
        #endregion

        /// <summary>
        /// プリンタドライバのファイルパスを取得
        /// </summary>
        public static string GetInfPath(string printerName)
        {
            // Reads the driver's INF path with the two-call pattern and returns an empty string if
            // the size query reports zero or anything throws.
            var pcbNeeded = 0;
            var pAddr = IntPtr.Zero;
            DRIVER_INFO_8 driverInfo;
            var infPath = String.Empty;
            var hPrinter = IntPtr.Zero;
            try
            {
                NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);

                // With a zero pointer and size 0 this call only fills pcbNeeded; a null
                // environment asks for the caller's current environment.
                NativeMethods.GetPrinterDriver(hPrinter, null, 8, IntPtr.Zero, 0, ref pcbNeeded);
                if (pcbNeeded > 0)
                {
                    pAddr = Marshal.AllocCoTaskMem(pcbNeeded);
                    var pcchReturned = 0;
                    NativeMethods.GetPrinterDriver(hPrinter, null, 8, pAddr, pcbNeeded, ref pcchReturned);
                    // PtrToStructure copies the string fields into managed strings, so infPath
                    // stays valid after pAddr is freed just below.
                    driverInfo = (DRIVER_INFO_8)Marshal.PtrToStructure(pAddr, typeof(DRIVER_INFO_8));
                    infPath = driverInfo.pszInfPath;
                    Marshal.FreeCoTaskMem(pAddr);


                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                // Runs on success and after an exception, so the printer handle is released on
                // every path where OpenPrinter set it.
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }

            return infPath;
        }

        /// <summary>
        /// ポート名がTCPIPかどうかを判定する
        /// </summary>
        public static bool IsPortNameTCP(string portName)
        {
            // Returns true only if an enumerated port has exactly this name and its monitor is
            // TCPMON.DLL, compared without regard to case; every other outcome, including an
            // exception, yields false.
            var pAddr = IntPtr.Zero;
            var tmpPAddr = IntPtr.Zero;
            PORT_INFO_2[] portInfo;

            UInt32 cbNeeded = 0;
            UInt32 cbItems = 0;

            try
            {
                var isTcpIp = false;
                // A null server name enumerates local ports; this sizing call passes no buffer, so
                // it only reports the byte count in cbNeeded.
                NativeMethods.EnumPorts(null, 2, IntPtr.Zero, 0, ref cbNeeded, ref cbItems);

                // The real enumeration runs only when the sizing call left Win32 error 122 and a
                // nonzero size; otherwise isTcpIp stays false.
                if ((Marshal.GetLastWin32Error() == 122) && (cbNeeded != 0))
                {
                    pAddr = Marshal.AllocHGlobal((int)cbNeeded);
                    NativeMethods.EnumPorts(null, 2, pAddr, cbNeeded, ref cbNeeded, ref cbItems);

                    // tmpPAddr walks the buffer entry by entry, while pAddr keeps the start so the
                    // finally block can free it.
                    tmpPAddr = pAddr;
                    portInfo = new PORT_INFO_2[cbItems];

                    for (Int32 i = 0; i < cbItems; i++)
                    {
                        portInfo[i] = (PORT_INFO_2)Marshal.PtrToStructure(tmpPAddr, typeof(PORT_INFO_2));
                        // string.Equals is ordinal and case-sensitive, so "ip_1" does not match
                        // "IP_1"; a name match with some other monitor does not stop the loop.
                        if (portInfo[i].pPortName != null && portName.Equals(portInfo[i].pPortName))
                        {
                            if (portInfo[i].pMonitorName.Equals("TCPMON.DLL", StringComparison.OrdinalIgnoreCase))
                            {
                                isTcpIp = true;
                                break;
                            }
                        }
                        // Steps by the marshaled struct size: on 64-bit that is 3 pointers (24
                        // bytes) plus two 4-byte fields, 32 bytes, so entry 2 starts at pAddr +
                        // 64; on 32-bit it is 20 bytes.
                        tmpPAddr = new IntPtr(tmpPAddr.ToInt64() + Marshal.SizeOf(typeof(PORT_INFO_2)));
                    }
                }
                FullTrustTrace.TraceInfo(String.Format("portName: {0}　return: {1}", portName, isTcpIp));
                return isTcpIp;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                // Frees the enumeration buffer on every path, including the early return inside
                // try.
                if (pAddr != IntPtr.Zero) Marshal.FreeHGlobal(pAddr);
            }
            // Only reached after an exception has been traced.
            return false;
        }

        /// <summary>
        /// レジストリ項目を取得
        /// </summary>
        public static bool GetPrinterData(string printerName,
                                            string valueName,
                                            out uint pType,
                                            byte[] pData,
                                            uint nSize,
                                            out uint pcbNeeded)
        {
            // Opens the printer by name and reads one printer-data value into pData; true means
            // the calls finished without throwing, and the native status code is not returned to
            // the caller.
            var hPrinter = IntPtr.Zero;

            try
            {
                NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);
                NativeMethods.GetPrinterData(hPrinter, valueName, out pType, pData, nSize, out pcbNeeded);

                return true;
            }
            catch (Exception ex)
            {
                // Out parameters must be assigned on every path, so the exception path sets them
                // to zero.
                pType = 0;
                pcbNeeded = 0;
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }

            return false;
        }

        /// <summary>
        /// レジストリ項目を取得
        /// </summary>
        public static bool GetPrinterDataEx(string printerName,
                                            string keyName,
                                            string valueName,
                                            out uint pType,
                                            byte[] pData,
                                            uint nSize,
                                            out uint pcbNeeded)
        {
            // Same flow as GetPrinterData but reads the value under a named key; true again means
            // only that no exception was thrown.
            var hPrinter = IntPtr.Zero;

            try
            {
                NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);
                NativeMethods.GetPrinterDataEx(hPrinter, keyName, valueName, out pType, pData, nSize, out pcbNeeded);
                return true;
            }
            catch (Exception ex)
            {
                pType = 0;
                pcbNeeded = 0;
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }

            return false;
        }

        /// <summary>
        /// プリンタドライバのドライババージョンを取得
        /// </summary>
        public static uint GetDriverVersion(string printerName)
        {
            // Reads the level-2 driver record to get cVersion; returns 0 when the size query
            // reports nothing or an exception occurs.
            int pcbNeeded = 0;
            IntPtr pAddr = IntPtr.Zero;
            DRIVER_INFO_2 driverInfo;
            uint driverVersion = 0;
            IntPtr hPrinter = IntPtr.Zero;

            try
            {
                NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);

                // The level-2 sizing call: no buffer, size 0, and only pcbNeeded is filled.
                NativeMethods.GetPrinterDriver(hPrinter, null, 2, IntPtr.Zero, 0, ref pcbNeeded);
                if (pcbNeeded > 0)
                {
                    pAddr = Marshal.AllocCoTaskMem(pcbNeeded);
                    int pcchReturned = 0;
                    NativeMethods.GetPrinterDriver(hPrinter, null, 2, pAddr, pcbNeeded, ref pcchReturned);

                    driverInfo = (DRIVER_INFO_2)Marshal.PtrToStructure(pAddr, typeof(DRIVER_INFO_2));
                    // cVersion is copied out before the buffer is freed on the next line.
                    driverVersion = driverInfo.cVersion;
                    Marshal.FreeCoTaskMem(pAddr);
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }

            return driverVersion;
        }

        /// <summary>
        /// プリンタドライバのオンラインチェック
        /// </summary>
        public static bool IsPrinterOnline(string printerName)
        {
            // Reads level-2 printer info and reports online only when the two status bits checked
            // below are both clear; on an exception it returns false.
            bool isOnline = false;

            Int32 pcbNeeded = 0;
            IntPtr pAddr = IntPtr.Zero;
            PRINTER_INFO_2 printInfo;
            IntPtr hPrinter = IntPtr.Zero;

            try
            {
                NativeMethods.OpenPrinter(printerName, out hPrinter, IntPtr.Zero);

                // The sizing call for the printer record; when pcbNeeded stays 0, isOnline remains
                // false and the printer is reported offline.
                NativeMethods.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, ref pcbNeeded);

                if (pcbNeeded > 0)
                {
                    pAddr = Marshal.AllocHGlobal(pcbNeeded);
                    int pcchReturned = 0;
                    NativeMethods.GetPrinter(hPrinter, 2, pAddr, pcbNeeded, ref pcchReturned);

                    printInfo = (PRINTER_INFO_2)Marshal.PtrToStructure(pAddr, typeof(PRINTER_INFO_2));
                    // Masks single bits: for Attributes 0x0644 the result is 0x400 and the printer
                    // counts as offline, and for 0x0244 the result is 0.
                    UInt32 attributes1 = printInfo.Attributes & 0x400;
                    UInt32 attributes2 = printInfo.Status & 0x80;

                    // For unsigned values, <= 0 is the same as == 0; for example Attributes 0x0244
                    // and Status 0x80 give 0 and 0x80, so isOnline is false.
                    isOnline = (attributes1 <= 0) && (attributes2 == 0);

                    Marshal.FreeHGlobal(pAddr);
                }

                FullTrustTrace.TraceInfo($"{printerName} is {(isOnline ? "Online" : "Offline")}");
                return isOnline;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }

            // Only reached after an exception, which also reports the printer as offline.
            return false;
        }

        /// <summary>
        /// ポートを追加
        /// </summary>
        /// <param name="hostName">IPアドレスまたは機種名</param>
        public static string CreateTcpIpPort(string hostName)
        {
            // Builds a PORT_DATA_2 for a raw port on 9100 with SNMP, opens the Standard TCP/IP
            // Port monitor through an XcvMonitor handle and sends AddPort; returns the new port
            // name on success and an empty string otherwise.
            string portName = String.Empty;
            bool isSuccessed = false;
            IntPtr hPrinter = IntPtr.Zero;
            // Together with the next line this forms ",XcvMonitor Standard TCP/IP Port"; the empty
            // server name before the comma targets the local spooler's monitor.
            string xcvPort = ",XcvMonitor ";
            xcvPort += "Standard TCP/IP Port";
            UInt32 cbToOutput = 0;
            UInt32 dwStatus = 0;

            try
            {
                string assignPortName = AssignPortName(hostName);

                PORT_DATA_2 tcpPortData = default(PORT_DATA_2);
                tcpPortData.sztPortName = assignPortName;
                tcpPortData.dwVersion = 2;
                // cbSize must be the marshaled size, so it is set from Marshal.SizeOf after the
                // struct's layout is fixed.
                tcpPortData.cbSize = (uint)Marshal.SizeOf(tcpPortData);
                // Goes into a 128-character inline field, so a host name or address longer than
                // 127 characters is cut short.
                tcpPortData.sztHostAddress = hostName;
                tcpPortData.dwProtocol = 1; // 1:raw 2:LPR
                tcpPortData.dwPortNumber = 9100;
                tcpPortData.dwSNMPEnabled = 1;
                tcpPortData.sztSNMPCommunity = "public";
                tcpPortData.dwSNMPDevIndex = 1;
                tcpPortData.dwPortMonitorMibIndex = 0;


                // ポートデータ構造体用領域作成
                IntPtr portdataPtr = Marshal.AllocHGlobal(Marshal.SizeOf(tcpPortData));

                // ポートデータ構造体から構造体領域へのポインタ
                Marshal.StructureToPtr(tcpPortData, portdataPtr, false);

                PRINTER_DEFAULTS defaults;
                defaults.pDatatype = null;                  //ANSI文字列へのポインタ   
                defaults.pDevMode = IntPtr.Zero;            // 属性の取得のためNullを指定する(Device mode構造体へのポインタ)
                defaults.DesiredAccess = 1;                 // Printer Handleへのアクセスマスク
                IntPtr pDefault = Marshal.AllocHGlobal(Marshal.SizeOf(defaults));
                Marshal.StructureToPtr(defaults, pDefault, false);

                // The handle opened here is used only for XcvData and is closed in the finally
                // block.
                NativeMethods.OpenPrinter(xcvPort, out hPrinter, pDefault);
                // Sends the marshaled port block as input with no output buffer, so cbToOutput and
                // dwStatus receive only what the monitor reports.
                isSuccessed = NativeMethods.XcvData(hPrinter, "AddPort", portdataPtr, (uint)Marshal.SizeOf(tcpPortData),
                                                        IntPtr.Zero, 0, out cbToOutput, out dwStatus);

                // The returned name depends only on XcvData's bool result.
                if (isSuccessed)
                {
                    portName = assignPortName;
                }

                Marshal.FreeHGlobal(portdataPtr);
                Marshal.FreeHGlobal(pDefault);
                return portName;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);

                return portName;
            }
            finally
            {
                // Closes the monitor handle on success and after an exception.
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }
        }

        /// <summary>
        /// プリンタポートを変更
        /// </summary>
        /// <param name="queueName">プリンタ名</param>
        public static bool ChangePort(string queueName, string portName)
        {
            // Opens the queue with the access mask below, reads its level-2 record, replaces only
            // pPortName and writes it back with SetPrinter; returns false if the size query gives
            // 0 or anything throws.
            bool isAdded = false;
            Int32 pcbNeeded = 0;
            IntPtr pAddr = IntPtr.Zero;
            PRINTER_INFO_2 printInfo;
            IntPtr hPrinter = IntPtr.Zero;

            try
            {
                PRINTER_DEFAULTS defaults;
                defaults.pDatatype = null;                  //ANSI文字列へのポインタ   
                defaults.pDevMode = IntPtr.Zero;            // 属性の取得のためNullを指定する(Device mode構造体へのポインタ)
                defaults.DesiredAccess = 0x000F0000 |       // STANDARD_RIGHTS_REQUIRED
                                        0x0000000C;         // PRINTER_ACCESS_ADMINISTER(0x00000004) | PRINTER_ACCESS_USE(0x00000008)
                // DesiredAccess: Printer Handleへのアクセスマスク
                IntPtr pDefault = Marshal.AllocHGlobal(Marshal.SizeOf(defaults));
                Marshal.StructureToPtr(defaults, pDefault, false);

                NativeMethods.OpenPrinter(queueName, out hPrinter, pDefault);

                // The sizing call for the queue's level-2 record; when it reports 0, no change is
                // made and false is returned.
                NativeMethods.GetPrinter(hPrinter, 2, IntPtr.Zero, 0, ref pcbNeeded);
                if (pcbNeeded > 0)
                {
                    pAddr = Marshal.AllocHGlobal(pcbNeeded);
                    int pcchReturned = 0;
                    NativeMethods.GetPrinter(hPrinter, 2, pAddr, pcbNeeded, ref pcchReturned);

                    printInfo = (PRINTER_INFO_2)Marshal.PtrToStructure(pAddr, typeof(PRINTER_INFO_2));
                    // Only the port name changes; the rest of the record goes back as it was read,
                    // so other settings are kept.
                    printInfo.pPortName = portName;

                    // 構造体にしたデータを再びメモリに格納する
                    Marshal.StructureToPtr(printInfo, pAddr, false);

                    // Command 0 applies the level-2 record as given; the string fields now point
                    // to fresh native copies made by StructureToPtr, so pAddr must stay allocated
                    // until this call returns.
                    isAdded = NativeMethods.SetPrinter(hPrinter, 2, pAddr, 0);

                    Marshal.FreeHGlobal(pDefault);
                    Marshal.FreeHGlobal(pAddr);

                }
                return isAdded;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
                return isAdded;
            }
            finally
            {
                if (hPrinter != IntPtr.Zero) NativeMethods.ClosePrinter(hPrinter);
            }
        }

        /// <summary>
        /// 使用されていないポート名を取得
        /// </summary>
        /// <returns>既存のポートと重複しないポート名</returns>
        private static string AssignPortName(string hostName)
        {
            // Returns hostName if no existing port uses it, or else hostName followed by "_" and
            // the lowest counter not taken.
            var pAddr = IntPtr.Zero;
            var tmpPAddr = IntPtr.Zero;
            PORT_INFO_2[] portInfo;

            UInt32 cbNeeded = 0;
            UInt32 cbItems = 0;
            string portName = hostName;
            int cnt = 0;
            List<string> portList = new List<string>();

            try
            {
                NativeMethods.EnumPorts(null, 2, IntPtr.Zero, 0, ref cbNeeded, ref cbItems);

                if ((Marshal.GetLastWin32Error() == 122) && (cbNeeded != 0))
                {
                    pAddr = Marshal.AllocHGlobal((int)cbNeeded);
                    NativeMethods.EnumPorts(null, 2, pAddr, cbNeeded, ref cbNeeded, ref cbItems);

                    tmpPAddr = pAddr;
                    portInfo = new PORT_INFO_2[cbItems];

                    for (Int32 i = 0; i < cbItems; i++)
                    {
                        portInfo[i] = (PORT_INFO_2)Marshal.PtrToStructure(tmpPAddr, typeof(PORT_INFO_2));
                        // Entries with a null name are skipped, so they never block a candidate.
                        if (portInfo[i].pPortName != null)
                        {
                            portList.Add(portInfo[i].pPortName);
                        }
                        tmpPAddr = new IntPtr(tmpPAddr.ToInt64() + Marshal.SizeOf(typeof(PORT_INFO_2)));
                    }

                    // For existing ports "h", "h_1" and "h_2", the loop tests "h", then "h_1",
                    // then "h_2", and stops at "h_3".
                    while (true)
                    {
                        if (!portList.Contains(portName)) break;
                        cnt++;
                        portName = hostName + "_" + cnt.ToString();
                    }
                }
                // If enumeration was skipped because the error was not 122 or the size was zero,
                // hostName comes back unchanged, without any check against existing ports.
                return portName;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.StackTrace);
                FullTrustTrace.TraceError(ex.Message);
            }
            finally
            {
                if (pAddr != IntPtr.Zero) Marshal.FreeHGlobal(pAddr);
            }
            // After an exception, returns whatever candidate had been reached, which is hostName
            // when the failure came before the search loop.
            return portName;
        }
    }
}
