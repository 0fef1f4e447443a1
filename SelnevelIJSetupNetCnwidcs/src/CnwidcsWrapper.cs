namespace Selnevel.IJ.Setup.Net.Cnwidcs
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.IDllWrappers;

    /// <summary>
    /// Wraps the native library; every method picks the 64-bit entry point when the process is
    /// 64-bit and the 32-bit one otherwise, so both native builds must export the same set of
    /// functions.
    /// </summary>
    public class CnwidcsWrapper : DllWrapperBase, ICnwidcsWrapper
    {
        /// <summary>
        /// パケットを生成する
        /// </summary>
        /// <param name="snmpVersion">( int ) [in] 生成したいパケットのバージョン</param>
        /// <returns>( IntPtr ) 生成された通信パケット</returns>
        public IntPtr CreatePacket(int snmpVersion)
        {
            // The returned packet is native memory; the caller owns it and must release it with
            // DestroyPacket.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsCreatePacket64(snmpVersion) : Properties.NativeMethods.CnwidcsCreatePacket(snmpVersion);
        }

        /// <summary>
        /// 通信パケットにＯＩＤを追加する
        /// </summary>
        /// <param name="packetInstance">[in] 通信パケットのハンドル</param>
        /// <param name="oidStrings">[in] 追加するOID文字列のリスト</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE AddOid(IntPtr packetInstance, List<string> oidStrings)
        {
            // A null or empty list fails before any native call, so the packet is left untouched.
            if (oidStrings == null || oidStrings.Count <= 0)
            {
                return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_PARAM;
            }

            foreach (var oidStr in oidStrings)
            {
                // Starting at zero lets the finally block free the handle even when allocation
                // throws, since freeing a zero handle does nothing.
                IntPtr handle = IntPtr.Zero;

                // This code is kept only if the native call is never reached; an exception
                // propagates out of the try anyway.
                var code = CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_OTHER;
                try
                {
                    // Each identifier gets its own zero-filled unmanaged block, which is freed
                    // again before the next identifier is marshalled.
                    handle = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnwidcsStructure.TagSnmpOidValue)));

                    var structure = new CnwidcsStructure.TagSnmpOidValue();

                    structure.OidStr = oidStr;
                    // A request entry carries no value, so the syntax is the null type and the
                    // octets are empty, with zero length and a zero pointer.
                    structure.Syntax = (int)SNMP_SYNTAX_TYPES.SNMP_SYNTAX_NULL;
                    structure.Value = new CnwidcsStructure.TagSnmpOctets();

                    // fDeleteOld is false because the block is freshly zeroed and holds no earlier
                    // string to release.
                    Marshal.StructureToPtr(structure, handle, false);

                    code = Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsAddOid64(packetInstance, handle) : Properties.NativeMethods.CnwidcsAddOid(packetInstance, handle);
                }
                finally
                {
                    // FreeHGlobal releases only the block itself; the string that StructureToPtr
                    // marshalled for OidStr is not destroyed here.
                    Marshal.FreeHGlobal(handle);
                }

                // The loop stops at the first failure, so earlier identifiers stay in the packet
                // and later ones are never added.
                if (code != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    return code;
                }
            }

            return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// 通信する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        /// <param name="sendPacketInstance">( IntPtr ) [in] 送信する内容が入った通信パケットのハンドル</param>
        /// <param name="recvPacketInstance">( IntPtr ) [in] 受信した内容を出力するための通信パケットのハンドル</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE Comm(IntPtr commInstance, IntPtr sendPacketInstance, IntPtr recvPacketInstance)
        {
            // The send and receive packets are separate handles; the reply is written into the
            // receive packet and is read back through GetOid and the other getters.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsComm64(commInstance, sendPacketInstance, recvPacketInstance) : Properties.NativeMethods.CnwidcsComm(commInstance, sendPacketInstance, recvPacketInstance);
        }

        /// <summary>
        /// 通信インスタンスを生成する
        /// </summary>
        /// <param name="printerIP">[in] Printer IP</param>
        /// <param name="hostIP">[in] HOST IP</param>
        /// <param name="hostNixIndex">[in] HOST NIC Index</param>
        /// <returns>( IntPtr ) 生成された通信インスタンス</returns>
        public IntPtr CreateCommInstance(string printerIP, string hostIP, uint hostNixIndex)
        {
            var ipInfo = new CnwidcsStructure.TagIpAddressInfo();

            // Because hostNixIndex is a uint, the comparison with zero always holds, so all three
            // fields are always copied, nulls included.
            if (printerIP != null || hostIP != null || hostNixIndex >= 0)
            {
                ipInfo.SendAddrSrt = printerIP;
                ipInfo.HostAddrSrt = hostIP;
                ipInfo.HostNicIndex = hostNixIndex;
            }

            // The structure is passed by ref, and its strings are marshalled as ANSI pointers for
            // the duration of the call.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsCreateCommInstance64(ref ipInfo) : Properties.NativeMethods.CnwidcsCreateCommInstance(ref ipInfo);
        }

        /// <summary>
        /// 通信インスタンスを破棄する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        public void DestroyCommInstance(IntPtr commInstance)
        {
            // Release each instance once only; after this call the handle must not be used again.
            if (Environment.Is64BitProcess)
            {
                Properties.NativeMethods.CnwidcsDestroyCommInstance64(commInstance);
            }
            else
            {
                Properties.NativeMethods.CnwidcsDestroyCommInstance(commInstance);
            }
        }

        /// <summary>
        /// 通信パケットを破棄する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        public void DestroyPacket(IntPtr packetInstance)
        {
            if (Environment.Is64BitProcess)
            {
                Properties.NativeMethods.CnwidcsDestroyPacket64(packetInstance);
            }
            else
            {
                Properties.NativeMethods.CnwidcsDestroyPacket(packetInstance);
            }
        }

        /// <summary>
        /// サーチを行う
        /// </summary>
        /// <param name="commInstance">[in] 通信インスタンスのハンドル</param>
        public CNWIDCS_ERROR_CODE DiscoveryV3(IntPtr commInstance)
        {
            // The result is a code only; any discovered data is read back through the native
            // library's other calls.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsDiscoveryV364(commInstance) : Properties.NativeMethods.CnwidcsDiscoveryV3(commInstance);
        }

        /// <summary>
        /// 受信する通信パケットをTRAPパケットにするかの設定を行う
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="enable">( bool ) [in] Trueで受信パケットをTrapパケットにするかを有効にする。</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE EnableReportableFlag(IntPtr packetInstance, bool enable)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsEnableReportableFlag64(packetInstance, enable) : Properties.NativeMethods.CnwidcsEnableReportableFlag(packetInstance, enable);
        }

        /// <summary>
        /// パケッから SNMP の GetNextRequest, GetResponse, SetRequest, Trap-PDU のいずれかの PDU タイプを取り出す。
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="outCommand">( IntPtr ) [out] pdu_typeを格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetCommand(IntPtr packetInstance, out IntPtr outCommand)
        {
            // The out value is an IntPtr, so on a 64-bit process it is pointer-sized; callers read
            // only the part that the native result occupies.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetCommand64(packetInstance, out outCommand) : Properties.NativeMethods.CnwidcsGetCommand(packetInstance, out outCommand);
        }

        /// <summary>
        /// パケッから SNMP Response のエラーインデックスを取り出す
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="outErrorStatus">( IntPtr ) [out] エラーインデックスを格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetErrorIndex(IntPtr packetInstance, out IntPtr outErrorStatus)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetErrorIndex64(packetInstance, out outErrorStatus) : Properties.NativeMethods.CnwidcsGetErrorIndex(packetInstance, out outErrorStatus);
        }
        /// <summary>
        /// パケッから SNMP Response のエラーステータスを取り出す
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="outErrorStatus">( IntPtr ) [out] エラーステータスを格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetErrorStatus(IntPtr packetInstance, out IntPtr outErrorStatus)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetErrorStatus64(packetInstance, out outErrorStatus) : Properties.NativeMethods.CnwidcsGetErrorStatus(packetInstance, out outErrorStatus);
        }

        /// <summary>
        /// パケッから SNMPv3 のメッセージIdを取り出す GetMsgId
        /// </summary>
        /// <param name="packetInstance">[in] 通信パケットのハンドル</param>
        /// <param name="outMsgId">[out] メッセージIdを格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetMsgId(IntPtr packetInstance, out IntPtr outMsgId)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetMsgId64(packetInstance, out outMsgId) : Properties.NativeMethods.CnwidcsGetMsgId(packetInstance, out outMsgId);
        }

        /// <summary>
        /// パケッから OID を取り出す
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="index">( uint ) [in] 要素数</param>
        /// <param name="cnwidcsSnmpOidValue">( out ICnwidcsSnmpOidValue ) [out] 取り出された OID</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetOid(IntPtr packetInstance, uint index, out ICnwidcsSnmpOidValue cnwidcsSnmpOidValue)
        {
            // Null on failure, so callers must check the returned code before using the out value.
            cnwidcsSnmpOidValue = null;

            CNWIDCS_ERROR_CODE code;
            IntPtr outOidValue;
            if (Environment.Is64BitProcess)
            {
                code = Properties.NativeMethods.CnwidcsGetOid64(packetInstance, index, out outOidValue);
            }
            else
            {
                code = Properties.NativeMethods.CnwidcsGetOid(packetInstance, index, out outOidValue);
            }

            if (code != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
            {
                return code;
            }

            // The managed copy keeps Value.Ptr as a raw pointer into native memory; it is valid
            // only while the packet that owns it is alive.
            var tagSnmpOidValue = Marshal.PtrToStructure<CnwidcsStructure.TagSnmpOidValue>(outOidValue);
            cnwidcsSnmpOidValue = new CnwidcsSnmpOidValue(tagSnmpOidValue);

            return CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS;
        }

        /// <summary>
        /// パケッの要素（OID ）数を取り出す GetOidCount
        /// </summary>
        /// <param name="packetInstance">[in] 通信パケットのハンドル</param>        
        public int GetOidCount(IntPtr packetInstance)
        {
            // The count gives the valid range for the index passed to GetOid.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetOidCount64(packetInstance) : Properties.NativeMethods.CnwidcsGetOidCount(packetInstance);
        }

        /// <summary>
        /// パケッから SNMP Response の Request Id を取り出す
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="outRequestId">( IntPtr ) [out] GetRequestId を格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE GetRequestId(IntPtr packetInstance, out IntPtr outRequestId)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsGetRequestId64(packetInstance, out outRequestId) : Properties.NativeMethods.CnwidcsGetRequestId(packetInstance, out outRequestId);
        }

        /// <summary>
        /// SNMP_INTEGER 型を SNMP_OCTETS 型に変換する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="intValue">( int ) [in] int値</param>
        /// <param name="outOctets">( IntPtr ) [out] 変換されたSNMP_OCTETS型の変数を格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE IntToOctets(IntPtr packetInstance, int intValue, out IntPtr outOctets)
        {
            // The outOctets pointer is produced by the native library against this packet, so its
            // lifetime is bound to that packet.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsIntToOctets64(packetInstance, intValue, out outOctets) : Properties.NativeMethods.CnwidcsIntToOctets(packetInstance, intValue, out outOctets);
        }

        /// <summary>
        /// SNMP_OCTETS 型を SNMP_INTEGER 型に変換する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="cnwidcsOctets">( ICnwidcs_SnmpOctets ) [in] 変換対象のSNMP_OCTETS型の変数</param>
        /// <param name="oInt">( int ) [out] 変換されたSNMP_INTEGER型の変数</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE OctetsToInt(IntPtr packetInstance, ICnwidcsSnmpOctets cnwidcsOctets, out int oInt)
        {
            IntPtr handle = IntPtr.Zero;
            try
            {
                // The temporary block holds only the length and the pointer; the bytes it points
                // to belong to the caller and are not copied or freed here.
                handle = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnwidcsStructure.TagSnmpOctets)));

                // native側で必要なサイズを計算比較して弾くlen以外は正しくなくても落ちないし利用されされもしないっぽい
                var structure = new CnwidcsStructure.TagSnmpOctets(cnwidcsOctets);
                Marshal.StructureToPtr(structure, handle, false);

                // The return inside the try still runs the finally block, so the block is freed
                // after the native call finishes.
                return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsOctetsToInt64(packetInstance, handle, out oInt) : Properties.NativeMethods.CnwidcsOctetsToInt(packetInstance, handle, out oInt);
            }
            finally
            {
                Marshal.FreeHGlobal(handle);
            }
        }

        /// <summary>
        /// SNMP_OCTETS 型を unsigned int 型に変換する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="cnwidcsOctets">( ICnwidcs_SnmpOctets ) [in] 変換対象のSNMP_OCTETS型の変数</param>
        /// <param name="oUint">( uint ) [out] 変換されたunsigned int型の変数</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE OctetsToUnsignedInt(IntPtr packetInstance, ICnwidcsSnmpOctets cnwidcsOctets, out uint oUint)
        {
            IntPtr handle = IntPtr.Zero;

            try
            {
                // Same pattern as OctetsToInt: only the descriptor is copied, and the caller's
                // buffer has to outlive the call.
                handle = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnwidcsStructure.TagSnmpOctets)));

                // native側で必要なサイズを計算比較して弾くlen以外は正しくなくても落ちないし利用されされもしないっぽい
                var structure = new CnwidcsStructure.TagSnmpOctets(cnwidcsOctets);
                Marshal.StructureToPtr(structure, handle, false);

                return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsOctetsToUnsignedInt64(packetInstance, handle, out oUint) : Properties.NativeMethods.CnwidcsOctetsToUnsignedInt(packetInstance, handle, out oUint);
            }
            finally
            {
                Marshal.FreeHGlobal(handle);
            }
        }

        /// <summary>
        /// SNMP Request を送るときのパケットのコマンドを設定する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="command">( byte ) [in] pdu_type</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetCommand(IntPtr packetInstance, byte command)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetCommand64(packetInstance, command) : Properties.NativeMethods.CnwidcsSetCommand(packetInstance, command);
        }

        /// <summary>
        /// 通信のタイムアウト時間を設定する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        /// <param name="sockTimeout">( uint ) [in] タイムアウト時間（単位はms・ミリ秒） 【注意】 BSLibで規定している最低値100ms以下を指定した場合は、BSLibは内部値を100msにする</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetCommTimeOut(IntPtr commInstance, uint sockTimeout)
        {
            // Values below 100 ms are raised to 100 ms by the library, so, for example, 50 gives
            // an effective timeout of 100.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetCommTimeOut64(commInstance, sockTimeout) : Properties.NativeMethods.CnwidcsSetCommTimeOut(commInstance, sockTimeout);
        }

        /// <summary>
        /// SNMPv1/v2 使用時のコミュニティ名を設定する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="communityName">( string ) [in] コミュニティの文字列</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetCommunityName(IntPtr packetInstance, string communityName)
        {
            // Applies only to v1 and v2 packets; v3 security is set on the comm instance through
            // SetUsm.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetCommunityName64(packetInstance, communityName) : Properties.NativeMethods.CnwidcsSetCommunityName(packetInstance, communityName);
        }

        /// <summary>
        /// 通信パケットにコンテキスト名を設定する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="contextName">( string ) [in] コンテキスト名の文字列</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetContextName(IntPtr packetInstance, string contextName)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetContextName64(packetInstance, contextName) : Properties.NativeMethods.CnwidcsSetContextName(packetInstance, contextName);
        }

        /// <summary>
        /// 通信パケットの「msgID」を設定する
        /// </summary>
        /// <param name="packetInstance">[in] 通信パケットのハンドル</param>
        /// <param name="msgId">[in] msgID</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetMsgId(IntPtr packetInstance, int msgId)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetMsgId64(packetInstance, msgId) : Properties.NativeMethods.CnwidcsSetMsgId(packetInstance, msgId);
        }

        /// <summary>
        /// IPマルチキャストパケットのTTL値を設定する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        /// <param name="ttl">( uint ) [in] マルチキャスト通信のTTL値。誤ったTTL値(0-255)を入力した場合は、規定の値1に戻る</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetMulticastTtl(IntPtr commInstance, uint ttl)
        {
            // Per the parameter note, an out-of-range value falls back to a TTL of 1.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetMulticastTtl64(commInstance, ttl) : Properties.NativeMethods.CnwidcsSetMulticastTtl(commInstance, ttl);
        }

        /// <summary>
        /// 通信パケットの「RequestID」を設定する
        /// </summary>
        /// <param name="packetInstance">[in] 通信パケットのハンドル</param>
        /// <param name="requestId">[in] RequestID</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetRequestId(IntPtr packetInstance, int requestId)
        {
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetRequestId64(packetInstance, requestId) : Properties.NativeMethods.CnwidcsSetRequestId(packetInstance, requestId);
        }

        /// <summary>
        /// SNMPv3 通信に必要なセキュリティ情報（user、password、authentication algorithm など）を設定する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        /// <param name="userName">( string ) [in] ユーザ名の文字列</param>
        /// <param name="authAlg">( int ) [in] 認証アルゴリズム</param>
        /// <param name="cnwidcsAuthPass">( ICnwidcsSnmpOctets ) [in] 認証パスワードを指すSNMP_OCTETS 構造体へのポインタ</param>
        /// <param name="privAlg">( int ) [in] 暗号化アルゴリズム</param>
        /// <param name="cnwidcsPrivPass">( ICnwidcsSnmpOctets ) [in] 暗号化パスワードを指すSNMP_OCTETS 構造体へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetUsm(IntPtr commInstance, string userName, int authAlg, ICnwidcsSnmpOctets cnwidcsAuthPass, int privAlg, ICnwidcsSnmpOctets cnwidcsPrivPass)
        {
            // Zero handles are passed to the native call for any password that is null, and
            // freeing zero is harmless in the finally block.
            IntPtr authPassHandle = IntPtr.Zero;
            IntPtr privPassHandle = IntPtr.Zero;

            try
            {
                if (cnwidcsAuthPass != null)
                {
                    var authPassStructure = new CnwidcsStructure.TagSnmpOctets(cnwidcsAuthPass);
                    authPassHandle = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnwidcsStructure.TagSnmpOctets)));
                    Marshal.StructureToPtr(authPassStructure, authPassHandle, false);
                }

                if (cnwidcsPrivPass != null)
                {
                    var privPassStructure = new CnwidcsStructure.TagSnmpOctets(cnwidcsPrivPass);
                    privPassHandle = GeneralPurposeOperator.AllocHGlobalWithInitialize(Marshal.SizeOf(typeof(CnwidcsStructure.TagSnmpOctets)));
                    Marshal.StructureToPtr(privPassStructure, privPassHandle, false);
                }

                // The native side receives pointers to the length/pointer descriptors, while the
                // password bytes stay in the caller's buffers.
                return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsSetUsm64(commInstance, userName, authAlg, authPassHandle, privAlg, privPassHandle) : Properties.NativeMethods.CnwidcsSetUsm(commInstance, userName, authAlg, authPassHandle, privAlg, privPassHandle);
            }
            finally
            {
                Marshal.FreeHGlobal(authPassHandle);
                Marshal.FreeHGlobal(privPassHandle);
            }
        }

        /// <summary>
        /// 初期インストール時 SNMPv3 通信に必要なセキュリティ情報（user、password、authentication algorithm など）を設定する
        /// </summary>
        /// <param name="commInstance">( IntPtr ) [in] 通信インスタンスのハンドル</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE SetUsmWithInitSetupAndSHA2(IntPtr commInstance)
        {
            // Fixed user "initsetup" with algorithm ids 3 and 2 and no passwords, so both password
            // pointers sent to the library are zero.
            return SetUsm(commInstance, "initsetup", 3, null, 2, null);
        }

        /// <summary>
        /// unsigned int 型を SNMP_OCTETS 型に変換する
        /// </summary>
        /// <param name="packetInstance">( IntPtr ) [in] 通信パケットのハンドル</param>
        /// <param name="uintValue">( uint ) [in] uint値</param>
        /// <param name="outOctets">( IntPtr ) [out] 変換されたSNMP_OCTETS型の変数を格納するメモリ領域へのポインタ</param>
        /// <returns>( CNWIDCS_ERROR_CODE ) リターンコード　CNWIDCS_ERROR_CODE 参照</returns>
        public CNWIDCS_ERROR_CODE UnsignedIntToOctets(IntPtr packetInstance, uint uintValue, out IntPtr outOctets)
        {
            // Returns a pointer owned by the native side and tied to the packet, like IntToOctets.
            return Environment.Is64BitProcess ? Properties.NativeMethods.CnwidcsUnsignedIntToOctets64(packetInstance, uintValue, out outOctets) : Properties.NativeMethods.CnwidcsUnsignedIntToOctets(packetInstance, uintValue, out outOctets);
        }
    }
}
