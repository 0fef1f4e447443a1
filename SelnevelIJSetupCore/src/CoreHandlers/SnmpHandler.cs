/*
 * Queries a printer over SNMP for its initial-setup state value. The public method first runs an
 * SNMPv1 get, using a community name read from a file named by an INI setting or else a default,
 * to read two support-info octet strings and decide whether the SNMPv3 user is set with SHA2 or
 * SHA1 authentication. It then builds an SNMPv3 get request for one OID, sets the USM user
 * accordingly, runs discovery and the exchange, and converts the returned octets to an integer.
 * Each exchange creates its own send packet, receive packet and comm instance through the wrapper
 * and passes all three to the destroy calls in a finally block, so no native handle is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.CoreHandlers
{
    /// <summary>
    /// Holds the printer and host endpoints fixed at construction, so every query from one instance
    /// targets the same printer through the same host interface.
    /// </summary>
    internal class SnmpHandler : ISnmpHandler
    {
        #region fields
        /// <summary>
        /// Packet and communication wrapper used for every packet, OID, USM and transfer call here.
        /// </summary>
        private readonly ICnwidcsWrapper cnwidcsWrapper;
        /// <summary>
        /// Used only to read the INI setting that points to the community-name file.
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;
        private readonly string printerIP;
        private readonly string hostIP;
        /// <summary>
        /// Network interface index on the host, passed with the two addresses each time a comm
        /// instance is created.
        /// </summary>
        private readonly uint hostNicIndex;
        #endregion

        #region Constructors
        /// <summary>
        /// Stores its arguments without checking them; null addresses are caught later when the
        /// public method runs.
        /// </summary>
        internal SnmpHandler(ICnwidcsWrapper cnwidcsWrapper, ICnwwapiWrapper cnwwapiWrapper, string printerIP, string hostIP, uint hostNicIndex)
        {
            this.cnwidcsWrapper = cnwidcsWrapper;
            this.cnwwapiWrapper = cnwwapiWrapper;
            this.printerIP = printerIP;
            this.hostIP = hostIP;
            this.hostNicIndex = hostNicIndex;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the integer held in the initial-setup-state OID, or null when an address is
        /// missing, when any packet, USM, discovery or transfer step fails, when the printer
        /// answers that the OID is absent, or when the value cannot be converted to an int. Each of
        /// these is traced before returning except the conversion failure.
        /// </summary>
        public int? GetInitSetupStateOidInfoBySNMPV3()
        {
            if (this.printerIP == null || this.hostIP == null || this.hostNicIndex < 0)
            {
                return null;
            }

            // Runs before any SNMPv3 handle is created; it opens and closes its own SNMPv1 session
            // and falls back to SHA1 on any error, so its failures never end this method by
            // themselves.
            CNWIDCS_AUTH_ALG supportAuthBySNMPv1 = GetSNMPV3SupportAuthBySNMPv1();

            // Handles start as IntPtr.Zero so the finally block can pass all three to the destroy
            // calls even when an early return leaves some of them uncreated.
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;

            try
            {
                sendPacketInstance = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV3);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetOid:sendPacketInstance could not be initialize", "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // The send packet needs the get-request command and the OID before the exchange;
                // the receive packet is a separate packet created later and filled in by Comm.
                CNWIDCS_ERROR_CODE dRet = this.cnwidcsWrapper.SetCommand(sendPacketInstance, CoreConstants.Pdu_GetRequest);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetOid:SetCommand is Failed", "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // InitialSetupState
                List<string> listOid = new List<string>()
                {
                    CoreConstants.OID_canNetAdptInitialSetupState
                };

                dRet = this.cnwidcsWrapper.AddOid(sendPacketInstance, listOid);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetOid:AddOid is Failed", "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                recvPacketInstance = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV3);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetOid:recvPacketInstance could not be initialize", "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                commInstance = this.cnwidcsWrapper.CreateCommInstance(printerIP, hostIP, hostNicIndex);
                // The USM user "initsetup" is set with the authentication the printer supports
                // (SHA2, else SHA1) before DiscoveryV3 runs on the comm instance.
                dRet = supportAuthBySNMPv1 == CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA2
                    ? this.cnwidcsWrapper.SetUsmWithInitSetupAndSHA2(commInstance)
                    : this.cnwidcsWrapper.SetUsm(commInstance, "initsetup", (int)CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1, null, 2, null);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("SetUsm:" + dRet.ToString(), "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // #57396, adding retry process.
                for (int i = 0; i < 2; i++)
                {
                    // Discovery is attempted at most twice; dRet keeps the last result, so only a
                    // failure on both tries reaches the check below.
                    dRet = this.cnwidcsWrapper.DiscoveryV3(commInstance);
                    if (dRet == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("DiscoveryV3:" + dRet.ToString(), "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // #41663 #53566 - Adding retry code for data recovery
                for (int i = 0; i < 2; i++)
                {
                    // Same two-attempt pattern as discovery: the transfer fills
                    // recvPacketInstance, and a success on either try lets the method continue.
                    dRet = this.cnwidcsWrapper.Comm(commInstance, sendPacketInstance, recvPacketInstance);
                    if (dRet == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetOid:Comm:" + dRet.ToString(), "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // An empty response counts as failure even though Comm reported success.
                int oidCount = this.cnwidcsWrapper.GetOidCount(recvPacketInstance);
                if (oidCount == 0)
                {
                    CrossModelHandler.TraceLog("GetOid:GetOidCount:" + dRet.ToString(), "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                ICnwidcsSnmpOidValue snmpOidValue;
                // Only index 0 is read because the request carried a single OID.
                dRet = this.cnwidcsWrapper.GetOid(recvPacketInstance, 0, out snmpOidValue);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetOid:GetOid:" + dRet.ToString(), "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }

                // A response whose syntax marks the OID as a missing object or instance yields
                // null rather than a value; any other syntax is handed to OctetsToInt.
                if (snmpOidValue?.Syntax != CoreConstants.SnmpNoSuchInstance && snmpOidValue?.Syntax != CoreConstants.SnmpNoSuchObject)
                {
                    int initSetupStateData;
                    // The conversion reports failure through its return code, and that case
                    // returns null without a trace entry.
                    if (this.cnwidcsWrapper.OctetsToInt(IntPtr.Zero, snmpOidValue?.Value, out initSetupStateData) !=
                        CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        return null;
                    }

                    return initSetupStateData;
                }
                else
                {
                    CrossModelHandler.TraceLog("OID_canNetAdptInitialSetupState is null, so before 25 fall printer", "GetInitSetupStateOidInfoBySNMPV3");
                    return null;
                }
            }
            finally
            {
                // Cleanup runs on every exit path, including the early returns inside try.
                this.cnwidcsWrapper.DestroyPacket(sendPacketInstance);
                this.cnwidcsWrapper.DestroyPacket(recvPacketInstance);
                this.cnwidcsWrapper.DestroyCommInstance(commInstance);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Picks the SHA variant for the SNMPv3 init-setup user by reading two OIDs over SNMPv1.
        /// SHA2 is returned only when the exchange succeeds, every returned value is well formed,
        /// and both flag bits are set; any failure, missing value or unset bit yields SHA1.
        /// </summary>
        private CNWIDCS_AUTH_ALG GetSNMPV3SupportAuthBySNMPv1()
        {
            IntPtr sendPacketInstance = IntPtr.Zero;
            IntPtr recvPacketInstance = IntPtr.Zero;
            IntPtr commInstance = IntPtr.Zero;

            try
            {
                sendPacketInstance = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);
                if (sendPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:sendPacketInstance could not be initialize", "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // The file-based community name is used when it can be read and passes validation;
                // otherwise the default name is used.
                string communityName;
                if (!GetCommunityNameByFile(out communityName))
                {
                    communityName = CoreConstants.DefaultCommunityName;
                }

                CNWIDCS_ERROR_CODE dRet = this.cnwidcsWrapper.SetCommunityName(sendPacketInstance, communityName);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:SetCommnutityName is Failed", "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                dRet = this.cnwidcsWrapper.SetCommand(sendPacketInstance, CoreConstants.Pdu_GetRequest);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:SetCommand is Failed", "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // Both OIDs go in one request, so one response carries both values, which are
                // matched below by OID string rather than by position.
                List<string> listOid = new List<string>()
                {
                    CoreConstants.OID_canDot11SupportInfoValidOctet,
                    CoreConstants.OID_canDot11SupportInfoData,
                };

                dRet = this.cnwidcsWrapper.AddOid(sendPacketInstance, listOid);
                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:AddOid is Failed", "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                recvPacketInstance = this.cnwidcsWrapper.CreatePacket(CoreConstants.SnmpVersionV1);
                if (recvPacketInstance == IntPtr.Zero)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:recvPacketInstance could not be initialize", "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                commInstance = this.cnwidcsWrapper.CreateCommInstance(printerIP, hostIP, hostNicIndex);

                // #57396, adding retry process.
                for (int i = 0; i < 2; i++)
                {
                    // At most two attempts; only the last result is checked.
                    dRet = this.cnwidcsWrapper.Comm(commInstance, sendPacketInstance, recvPacketInstance);
                    if (dRet == CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        break;
                    }
                }

                if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:Comm:" + dRet.ToString(), "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                int retCount = this.cnwidcsWrapper.GetOidCount(recvPacketInstance);
                if (retCount == 0)
                {
                    CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:GetOidCount:" + dRet.ToString(), "GetSNMPV3SupportAuthBySNMPv1");
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                }

                // Each flag stays false unless its OID appears in the response with its bit set,
                // so a response missing either OID leads to SHA1.
                bool canDot11SupportInfoValidOctet = false;
                bool canDot11SupportInfoData = false;

                for (int i = 0; i < retCount; i++)
                {
                    ICnwidcsSnmpOidValue snmpOidValue;
                    dRet = this.cnwidcsWrapper.GetOid(recvPacketInstance, (uint)i, out snmpOidValue);
                    if (dRet != CNWIDCS_ERROR_CODE.CNWIDCS_ERROR_CODE_SUCCESS)
                    {
                        CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:GetOid:" + dRet.ToString(), "GetSNMPV3SupportAuthBySNMPv1");
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    // A value without an OID string, syntax or data pointer aborts the whole check
                    // with SHA1 instead of skipping that entry.
                    if (string.IsNullOrEmpty(snmpOidValue?.OidStr) ||
                        snmpOidValue?.Syntax == null ||
                        snmpOidValue?.Value?.Ptr == null)
                    {
                        CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1:GetOid: snmpOidValue is invalid", "GetSNMPV3SupportAuthBySNMPv1");
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    // A syntax of 5 on any returned OID ends the check with SHA1 before either
                    // flag is read from it.
                    if (snmpOidValue.Syntax == 5)
                    {
                        CrossModelHandler.TraceLog("GetSupportAuthBySNMPv1;DOT11SUPPORTINFOVALIDOCTET is null, so before 22 fall printer", "GetSNMPV3SupportAuthBySNMPv1");
                        return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
                    }

                    if (snmpOidValue.OidStr == CoreConstants.OID_canDot11SupportInfoValidOctet)
                    {
                        // Reads one byte at a fixed offset into the octet string and tests it
                        // against a mask; Convert.ToBoolean turns any nonzero result into true.
                        // With illustrative values, a byte of 0x05 masked with 0x04 gives 4, so
                        // true, while masking with 0x02 gives 0, so false.
                        canDot11SupportInfoValidOctet =
                            Convert.ToBoolean(System.Runtime.InteropServices.Marshal.ReadByte(snmpOidValue.Value.Ptr + CoreConstants.OID_Octet3) &
                                              CoreConstants.OID_InitsetupAuthSupport);
                    }

                    if (snmpOidValue.OidStr == CoreConstants.OID_canDot11SupportInfoData)
                    {
                        // Same bit test on the data OID, at a different byte offset and with the
                        // SHA2 flag mask.
                        canDot11SupportInfoData =
                            Convert.ToBoolean(System.Runtime.InteropServices.Marshal.ReadByte(snmpOidValue.Value.Ptr + CoreConstants.OID_Octet25) &
                                              CoreConstants.OID_InitsetupAuthSupportFlags_SHA2);
                    }
                }

                if (canDot11SupportInfoValidOctet && canDot11SupportInfoData)
                {
                    return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA2;
                }
            }
            finally
            {
                this.cnwidcsWrapper.DestroyPacket(sendPacketInstance);
                this.cnwidcsWrapper.DestroyPacket(recvPacketInstance);
                this.cnwidcsWrapper.DestroyCommInstance(commInstance);
            }

            // Reached when the two flags were not both set, after the finally block has run the
            // destroy calls.
            return CNWIDCS_AUTH_ALG.CNWIDCS_AUTH_ALG_SHA1;
        }

        /// <summary>
        /// Returns true with communityName set only when the indicator file exists, names a path,
        /// and that file's full contents pass IsValidCommunityName. On false, communityName may
        /// still hold rejected text, so callers must go by the return value.
        /// </summary>
        private bool GetCommunityNameByFile(out string communityName)
        {
            communityName = null;
            string filePath = CoreConstants.CommunityNameStoreLocationIndicateFilePath;
            // A missing indicator file is the ordinary no-custom-name case and is not traced.
            if (!File.Exists(filePath))
            {
                return false;
            }

            try
            {
                string valuePath;
                // Looks up the path= entry in the cnwidcn section of the indicator file.
                if (!this.cnwwapiWrapper.CnwwapiGetStringFromINI(filePath, "cnwidcn", "path=", out valuePath))
                {
                    return false;
                }

                // The %PROGRAM_DATA% token is replaced with the machine-wide application data
                // folder, so %PROGRAM_DATA%\a\b.txt becomes that folder followed by \a\b.txt. A
                // null path or a missing file makes the FileStream constructor throw, which the
                // catch below turns into false.
                using (FileStream fs = new FileStream(valuePath?.Replace("%PROGRAM_DATA%", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData)), FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        // The whole file is taken as the name, so a trailing newline stays in it
                        // and fails validation.
                        communityName = sr?.ReadToEnd();
                        if (!IsValidCommunityName(communityName))
                        {
                            return false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the lookup or file read is traced with its message and
                // treated as no usable name.
                CrossModelHandler.TraceLog("GetCommunityNameByFile:" + ex.Message, "GetCommunityNameByFile");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Accepts only 1 to 32 ASCII letters or digits.
        /// </summary>
        private static bool IsValidCommunityName(string communityName)
        {
            if (string.IsNullOrEmpty(communityName))
            {
                return false;
            }

            // \z anchors at the very end of the string, unlike $, which would also allow a final
            // newline; so "abc" followed by a newline is rejected.
            if (!Regex.IsMatch(communityName, @"^[a-zA-Z0-9]+\z"))
            {
                return false;
            }

            // Length is checked after the pattern: 32 characters pass, 33 are rejected.
            if (communityName.Length > 32)
            {
                return false;
            }

            return true;
        }
        #endregion

    }
}
