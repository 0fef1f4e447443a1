using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    /// <summary>
    /// SNMP queries to printers on USB ports through the CNWIDUS library, as Cnwidcs makes them over
    /// the network.
    /// </summary>
    public class Cnwidus : ILibraryContext
    {
        /// <summary>
        /// One element of the list CNWIDUS_Search returns: a printer on a USB port.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct TagUsbSearchInfo
        {
            /// <summary>
            /// Both fields marshal as ANSI char pointers. PtrToStructure copies the text into
            /// managed strings, so the fields hold no pointer into the native list.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string _portName;

            [MarshalAs(UnmanagedType.LPStr)]
            public string _deviceId;
        }

        /// <summary>
        /// These three strings are queried in this order and are also the keys of the returned
        /// dictionary. Changing one changes the key callers look up.
        /// </summary>
        private string _canPdInfoProductVersion = "1.3.6.1.4.1.1602.1.1.1.4.0";	//!< ファーム番号を取得するときのOID
        private string _canServInfoModelNumber = "1.3.6.1.4.1.1602.1.2.1.4.0";	//!< シリアル番号を取得するときのOID
        private string _prtGeneralSerialNumber = "1.3.6.1.2.1.43.5.1.1.17.1";	//!< シリアル番号を取得するときのOIDの予備

        /// <summary>
        /// An unknown method name returns null.
        /// </summary>
        public object CallMethod(string methodName, object param = null)
        {
            object result = null;
            switch (methodName)
            {
                case "SearchPrinter":
                    result = SearchPrinter();
                    break;
                case "GetSerialNumAndFirmVersion":
                    result = GetSerialNumAndFirmVersion(param);
                    break;
            }
            return result;
        }

        /// <summary>
        /// The printers on USB ports: "PortName" and "DeviceId" of each.
        /// </summary>
        private object SearchPrinter()
        {
            var printers = new List<Dictionary<string, object>>();
            // The count and pointer describe one contiguous array of count structs. A count of
            // zero or less leaves the list empty.
            int count = NativeMethods.CNWIDUS_Search(out IntPtr list);
            for (int i = 0; i < count; i++)
            {
                // Element i starts at list + i * SizeOf. In a 64-bit process two pointers make
                // SizeOf 16, so element 2 is at offset 32.
                var info = Marshal.PtrToStructure<TagUsbSearchInfo>(list + i * Marshal.SizeOf(typeof(TagUsbSearchInfo)));
                printers.Add(new Dictionary<string, object> { ["PortName"] = info._portName, ["DeviceId"] = info._deviceId });
            }
            FullTrustTrace.TraceInfo($"Search: {count}");
            return printers;
        }

        /// <summary>
        /// Firmware version and serial number of the printer on "PortName", keyed by OID like
        /// Cnwidcs.GetSerialNumAndFirmVersion.
        /// </summary>
        private object GetSerialNumAndFirmVersion(object param)
        {
            FullTrustTrace.TraceInfo("Start");
            var result = new Dictionary<string, string>();
            IntPtr usbInstance = IntPtr.Zero;
            try
            {
                // A param that is not a dictionary or has no "PortName" throws here. The catch
                // below then returns the empty result.
                string portName = (param as Dictionary<string, object>)["PortName"] as string;
                int count = NativeMethods.CNWIDUS_Search(out IntPtr list);
                // The search stops at the first matching port, so a duplicated port name only
                // reaches its first entry.
                for (int i = 0; i < count && usbInstance == IntPtr.Zero; i++)
                {
                    IntPtr searchInfo = list + i * Marshal.SizeOf(typeof(TagUsbSearchInfo));
                    if (Marshal.PtrToStructure<TagUsbSearchInfo>(searchInfo)._portName == portName)
                    {
                        // This passes the address of the element inside the native list, not the
                        // managed copy.
                        usbInstance = NativeMethods.CNWIDUS_CreateUsbInstance(searchInfo);
                    }
                }
                if (usbInstance == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError($"No printer on {portName}");
                    return result;
                }
                // The timeout is set before any query, so it bounds every GET below.
                NativeMethods.CNWIDUS_SetUsbTimeout(usbInstance, 2000);

                // The fallback serial OID is queried even when the first serial OID answered. A
                // timeout ends the remaining queries but keeps the values already read.
                foreach (var oidStr in new[] { _canPdInfoProductVersion, _canServInfoModelNumber, _prtGeneralSerialNumber })
                {
                    var ret = SnmpGetResponse(usbInstance, oidStr, out string value);
                    if (ret == CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_RECV_TIMEOUT)
                    {
                        break;
                    }
                    // Any other error, or an answer with no usable value, only skips that one OID.
                    if (ret == CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS && value != null)
                    {
                        result[oidStr] = value;
                    }
                }
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
            }
            finally
            {
                // Once created, the instance is destroyed on every path, including after an
                // exception.
                if (usbInstance != IntPtr.Zero) NativeMethods.CNWIDUS_DestroyUsbInstance(usbInstance);
                FullTrustTrace.TraceInfo("End");
            }
            return result;
        }

        /// <summary>
        /// One SNMPv1 GET of oid; value is the answer as text (null for no such object or
        /// instance).
        /// </summary>
        private CNWIDUS_ERROR_CODE SnmpGetResponse(IntPtr usbInstance, string oid, out string value)
        {
            value = null;
            // Both packets are created for each call and destroyed in the finally block, whatever
            // the outcome.
            IntPtr sendPacketInstance = NativeMethods.CNWIDUS_CreatePacket(1);
            IntPtr recvPacketInstance = NativeMethods.CNWIDUS_CreatePacket(1);
            try
            {
                CNWIDUS_ERROR_CODE retCode = NativeMethods.CNWIDUS_SetCommand(sendPacketInstance, (byte)CNWIDUS_SNMP_COMMAND.CNWIDUS_SNMP_COMMAND_GET_REQUEST);
                if (retCode == CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS)
                {
                    // A GET carries the OID with a NULL syntax, because only the name is sent.
                    retCode = NativeMethods.CNWIDUS_AddOid(sendPacketInstance, new TagSnmpOidValue { _oidStr = oid, _syntax = (int)CNWIDUS_SNMP_SYNTAX.CNWIDUS_SNMP_SYNTAX_NULL });
                }
                if (retCode == CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS)
                {
                    retCode = NativeMethods.CNWIDUS_Comm(usbInstance, sendPacketInstance, recvPacketInstance);
                }
                // A successful exchange with no OID in the reply is reported as OTHER. This keeps
                // callers from taking a null value for success.
                if (retCode != CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS || NativeMethods.CNWIDUS_GetOidCount(recvPacketInstance) == 0)
                {
                    FullTrustTrace.TraceError($"{oid}: {retCode}");
                    return retCode == CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS ? CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_OTHER : retCode;
                }
                retCode = NativeMethods.CNWIDUS_GetOid(recvPacketInstance, 0, out IntPtr outOid);
                if (retCode != CNWIDUS_ERROR_CODE.CNWIDUS_ERROR_CODE_SUCCESS)
                {
                    return retCode;
                }
                var curOid = Marshal.PtrToStructure<TagSnmpOidValue>(outOid);
                // Only OCTETS and INT produce a value. Any other syntax returns the success code
                // with value null, which the caller skips.
                switch ((CNWIDUS_SNMP_SYNTAX)curOid._syntax)
                {
                    case CNWIDUS_SNMP_SYNTAX.CNWIDUS_SNMP_SYNTAX_OCTETS:
                        // The read is bounded by the length, so the bytes need no terminator. They
                        // are decoded as ANSI.
                        value = Marshal.PtrToStringAnsi(curOid._value._ptr, (int)curOid._value._len);
                        break;
                    case CNWIDUS_SNMP_SYNTAX.CNWIDUS_SNMP_SYNTAX_INT:
                        NativeMethods.CNWIDUS_OctetsToInt(recvPacketInstance, curOid._value, out IntPtr outInt);
                        // In a 64-bit process ToInt32 throws when the value is outside the Int32
                        // range. The caller's catch then ends all remaining queries.
                        value = outInt.ToInt32().ToString();
                        break;
                }
                return retCode;
            }
            finally
            {
                NativeMethods.CNWIDUS_DestroyPacket(sendPacketInstance);
                NativeMethods.CNWIDUS_DestroyPacket(recvPacketInstance);
            }
        }
    }
}
