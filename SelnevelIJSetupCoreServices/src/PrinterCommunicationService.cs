/*
 * Answers setup-flow questions about one target printer: initial setup state, device error
 * notification, PDR, auto ROM update setting, subscription state and capability. Each public
 * method picks a list of Ivec tags, builds retry and timeout settings, and passes both to one of
 * four handler reads (print service status, device service status, configuration, capability) or
 * one configuration write. It then turns the returned strings into bool or bool? answers.
 * TargetPrinter must be set before any call, because every request builds a new handler from its
 * type. The three wrapper fields are resolved once in the constructor and shared by all handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// プリンターとの通信Serviceクラス
    /// </summary>
    public class PrinterCommunicationService : ServiceBase, IPrinterCommunicationService
    {
        #region Field
        /// <summary>
        /// The PU3 wrapper serves USB printers and the PU2 wrapper serves infra printers; the
        /// cnclxml wrapper is given to every handler, as GetIvecHandler shows.
        /// </summary>
        private readonly ICnmpu2Wrapper cnmpu2wapper;
        private readonly ICnmpu3Wrapper cnmpu3wapper;
        private readonly ICnclxmlWrapper cnclxmlWapper;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dllWrapperList">DLLラッパーリスト</param>
        public PrinterCommunicationService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The first list element that implements the interface is used, so later duplicates
            // are ignored; when no element matches, FirstOrDefault and the as cast pass null to
            // CreateAutoLogger.
            cnmpu2wapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            cnmpu3wapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            cnclxmlWapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }
        #endregion

        #region Property
        /// <summary>
        /// 通信対象のプリンター
        /// </summary>
        public IPrinter TargetPrinter { get; set; }
        #endregion

        #region Method
        /// <summary>
        /// IvecにてエラーNotify確認 to Setup.Service.Common
        /// </summary>
        /// <param name="isSkipNotifyError">イニシャルセットアップチェック有無</param>
        /// <param name="previousSupportCode">直前に使用したサポートコード</param>
        /// <param name="tagResultPairs">サポートコード取得有無</param>
        /// <returns></returns>
        public bool IsNotifyDeviceError(bool isSkipNotifyError, string previousSupportCode, out Dictionary<string, string> tagResultPairs)
        {
            // The dictionary is created before the try so the finally block can fill it on every
            // return path, including the early returns inside the loop.
            tagResultPairs = new Dictionary<string, string>();
            string currentSupportCode = null;
            string pdr = null;
            // Becomes true once any status read succeeds and stays true. The finally block uses it
            // to decide whether to publish the last support code and PDR that were read.
            bool result = false;

            try
            {
                var targetTagList = new List<string>()
                {
                    CoreConstants.IvecTagInitialSetupMode,
                    CoreConstants.IvecTagCurrentSupportCode_Print,
                    CoreConstants.IvecTagPDR
                };

                var ivecSettingInfo = GetIvecSettingInfo();

                // Each pass reads all three tags again. The count == 2 break below stops the loop
                // after the third attempt, so at most three reads happen even if
                // IvecNotifyErrorTryCount is larger. For example, with a try count of 5 the reads
                // happen at counts 0, 1 and 2, with two sleeps between them.
                for (int count = 0; count < CoreConstants.IvecNotifyErrorTryCount; count++)
                {
                    if (GetPrintServiceStatus(targetTagList, out var readDataListWithIvecTag, ivecSettingInfo))
                    {
                        result = true;
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInitialSetupMode, out var initialSetupMode);
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagCurrentSupportCode_Print, out var currentSupportCodeList);
                        readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagPDR, out var pdrList);

                        // Only the first value of each tag list is kept. These locals outlive the
                        // iteration, so after a later failed read the finally block still reports
                        // the values from the most recent successful read.
                        currentSupportCode = currentSupportCodeList.FirstOrDefault();
                        pdr = pdrList.FirstOrDefault();

                        // sequence termination
                        if (IsCompleteInitSetup(initialSetupMode.FirstOrDefault(), currentSupportCode, isSkipNotifyError))
                        {
                            // A finished or skipped initial setup ends the sequence with false,
                            // meaning no error to notify. result is already true, so the finally
                            // block still records the support code and PDR.
                            return false;
                        }

                        // no raise device error stop
                        if (previousSupportCode != currentSupportCode)
                        {
                            // A support code that differs from the one seen before, including null
                            // versus a value, counts as a new device error. An equal code means it
                            // was already handled, so polling goes on until the attempts run out.
                            return true;
                        }
                    }

                    if (count == 2)
                    {
                        break;
                    }

                    Thread.Sleep(CoreConstants.IvecRetryWaitTime);
                }

                // Here true means at least one read succeeded but the support code never changed;
                // false means every read failed.
                return result;
            }
            finally
            {
                if (result)
                {
                    // set result
                    tagResultPairs.Add(CoreConstants.IvecTagCurrentSupportCode_Print, currentSupportCode);
                    // Both keys go into a freshly created dictionary, so Add cannot hit a
                    // duplicate key.
                    tagResultPairs.Add(CoreConstants.IvecTagPDR, pdr);
                }
            }
        }

        /// <summary>
        /// SmartGSDISデバイス状態取得 to Setup.Service.Common
        /// </summary>
        /// <param name="readDataListWithIvecTag">Ivec取得値</param>
        /// <returns></returns>
        public virtual bool GetDeviceServiceBeforeSmartGS(out Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            // ConnectionInfo取得
            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagPrinterSetup,
                CoreConstants.IvecTagMainStatus
            };

            // Uses the SmartGS timeouts, try counts and wait time instead of the regular settings.
            var ivecSettingInfo = GetIvecSettingInfoSGS();

            // SmartGSService.IsSmartGSReceiveProcessSuccess is handed to the handler as its
            // filter. readDataListWithIvecTag is passed back to the caller whatever the outcome;
            // only the bool return tells success.
            if (!GetDeviceServiceStatus(targetTagList, out readDataListWithIvecTag, ivecSettingInfo, SmartGSService.IsSmartGSReceiveProcessSuccess))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// PDR(Print Document Router）を取得する
        /// </summary>
        /// <returns>PDR</returns>
        public virtual string GetPDR()
        {
            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagPDR,
            };

            // Uses the same regular settings as IsNotifyDeviceError, but makes one read with no
            // retry loop here.
            var ivecSettingInfo = GetIvecSettingInfo();
            string pdr = null;
            if (GetPrintServiceStatus(targetTagList, out var result, ivecSettingInfo))
            {
                result.TryGetValue(CoreConstants.IvecTagPDR, out var pdrList);
                pdr = pdrList.FirstOrDefault();
            }

            // null when the read fails or the PDR list is empty.
            return pdr;
        }

        /// <summary>
        /// プリンターにAUTO Printer ROM Updateの設定が必要かどうかを取得する
        /// </summary>
        /// <returns>true=need/false=not need(ON/OFF)/null=error</returns>
        public bool? IsNeedSettingAutoRomUpdate()
        {
            // Maps the configured value: NotSet gives true (setting needed), ON or OFF give false.
            // Any other value, a missing tag or a failed read gives null. A present tag with an
            // empty list is stored as null and matches none of the constants, so it also ends as
            // null.
            if (this.GetDeviceServiceAutoRomUpdate(out var readDataListWithIvecTag))
            {
                // result "auto_printer_rom_update"
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out string autoRomUpdateResult))
                {
                    if (autoRomUpdateResult == CoreConstants.IvecTagParam_AutoRomUpdate_NotSet)
                    {
                        return true;
                    }
                    else if (autoRomUpdateResult == CoreConstants.IvecTagParam_AutoRomUpdate_ON)
                    {
                        return false;
                    }
                    else if (autoRomUpdateResult == CoreConstants.IvecTagParam_AutoRomUpdate_OFF)
                    {
                        return false;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// プリンターにAuto-update設定をする
        /// </summary>
        /// <param name="isEnable">Enable/Disable</param>
        /// <returns>success/false</returns>
        public bool SetConfigurationAutoRomUpdate(bool isEnable)
        {
            var ivecSettingInfo = GetIvecSettingInfo();

            // The value is written under IvecTagParamAutoPrinterRomUpdate, a different constant
            // from the IvecTagAutoPrinterRomUpdate tag that GetDeviceServiceAutoRomUpdate reads.
            var param = isEnable ? CoreConstants.IvecTagParam_AutoRomUpdate_ON : CoreConstants.IvecTagParam_AutoRomUpdate_OFF;

            if (this.SetDeviceConfiguration(CoreConstants.IvecTagParamAutoPrinterRomUpdate, param, ivecSettingInfo))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// デバイス能力を取得する
        /// </summary>
        /// <param name="tagResultPairs">デバイス能力タグリストと結果のペア</param>
        /// <returns>デバイス能力を取得 成功：true, 失敗: false</returns>
        public bool GetDeviceServiceCapability(out Dictionary<string, bool> tagResultPairs)
        {
            // Unlike the other queries, capability results come back as a tag-to-bool dictionary.
            // The tag set covers the printer setup, auto ROM update and subscription features that
            // the other methods query.
            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagPrinterSetup,
                CoreConstants.IvecTagAutoPrinterRomUpdate,
                CoreConstants.IvecTagSubscriptionState
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            if (!this.GetDeviceCapability(targetTagList, out tagResultPairs, ivecSettingInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// サブスクリプション状態取得
        /// </summary>
        /// <returns>true=need/false=not need(Active)/null=error</returns>
        public bool? IsNeedSubScriptionActivate()
        {
            // Inactive gives true (activation needed) and Active gives false. Any other value, a
            // missing tag or a failed read gives null. The ?. and == true pattern makes a null
            // dictionary count as no match rather than an exception.
            if (this.GetDeviceServiceSubScriptionState(out var readDataListWithIvecTag))
            {
                var subScriptionStateTag = string.Empty;

                // result "subscription_state_result"
                if (readDataListWithIvecTag?.TryGetValue(CoreConstants.IvecTagSubscriptionState, out subScriptionStateTag) == true)
                {
                    if (subScriptionStateTag == CoreConstants.IvecTagParam_SubScription_Inactive)
                    {
                        return true;
                    }
                    else if (subScriptionStateTag == CoreConstants.IvecTagParam_SubScription_Active)
                    {
                        return false;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Printerのイニシャルセットアップが必要かどうかを取得する
        /// </summary>
        /// <returns>true=need/false=not need(complete)/null=error</returns>
        public bool? IsPrinterInitialSetup()
        {
            // Initial gives true (setup needed) and NotInitial gives false. Anything else,
            // including a null value stored for an empty list, gives null.
            if (this.GetPrintServiceInitialSetupState(out var readDataListWithIvecTag))
            {
                var initialSetupModeTag = string.Empty;

                // result "initial_setup_mode_print"
                if (readDataListWithIvecTag?.TryGetValue(CoreConstants.IvecTagInitialSetupMode, out initialSetupModeTag) == true)
                {
                    if (initialSetupModeTag == CoreConstants.IvecTagParam_InitialSetup_Initial)
                    {
                        return true;
                    }
                    else if (initialSetupModeTag == CoreConstants.IvecTagParam_InitialSetup_NotInitial)
                    {
                        return false;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Auto Printer ROM Updateを取得する
        /// </summary>
        /// <param name="tagResultPairs">Auto Printer ROM Updateタグリストと結果のペア</param>
        /// <returns>Auto Printer ROM Updateを取得 成功：true, 失敗: false</returns>
        private bool GetDeviceServiceAutoRomUpdate(out Dictionary<string, string> tagResultPairs)
        {
            // Reduces the configuration read to one string per tag so callers can compare it
            // directly with the ON, OFF and NotSet constants.
            tagResultPairs = new Dictionary<string, string>();
            string autoPrinterRomUpdate = null;

            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagAutoPrinterRomUpdate,
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            // The auto ROM update value is read through the configuration service, not the status
            // services used elsewhere.
            if (GetDeviceConfiguration(targetTagList, out var readDataListWithIvecTag, ivecSettingInfo))
            {
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagAutoPrinterRomUpdate, out var result))
                {
                    autoPrinterRomUpdate = result.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagAutoPrinterRomUpdate, autoPrinterRomUpdate);
                    // Succeeds even when the list is empty; the stored value is then null, which
                    // IsNeedSettingAutoRomUpdate turns into null.
                    return true;
                }
                else
                {
                    CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: auto_printer_rom_update is not exist.");
                    return false;
                }
            }
            else
            {
                CrossModelHandler.TraceLog("GetDeviceServiceAutoRomUpdate: Failed Ivec Communication.");
                return false;
            }
        }

        /// <summary>
        /// サブスクリプション状態取得
        /// </summary>
        /// <param name="tagResultPairs">サブスクリプション状態タグリストと結果のペア</param>
        /// <returns>成功：true, 失敗: false</returns>
        private bool GetDeviceServiceSubScriptionState(out Dictionary<string, string> tagResultPairs)
        {
            tagResultPairs = new Dictionary<string, string>();
            string subScriptionState = null;

            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagSubscriptionState
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            // Subscription state is read through the device service status, while initial setup
            // below uses the print service status.
            if (GetDeviceServiceStatus(targetTagList, out var readDataListWithIvecTag, ivecSettingInfo))
            {
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagSubscriptionState, out var params_))
                {
                    // ?. guards against a null list stored under the tag; an empty or null list
                    // leaves subScriptionState null but still returns true.
                    subScriptionState = params_?.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagSubscriptionState, subScriptionState);
                    return true;
                }
                else
                {
                    CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: targetParam is not exist.");
                    return false;
                }
            }
            else
            {
                CrossModelHandler.TraceLog("GetDeviceServiceSubScriptionState: Failed Ivec Communication.");
                return false;
            }
        }

        /// <summary>
        /// 初期化セットアップモードとサポートコードを取得する
        /// </summary>
        /// <param name="tagResultPairs">初期化セットアップモードとサポートコードタグリストと結果のペア</param>
        /// <returns>成功：true, 失敗: false</returns>
        private bool GetPrintServiceInitialSetupState(out Dictionary<string, string> tagResultPairs)
        {
            tagResultPairs = new Dictionary<string, string>();
            string initialSetupMode = null;

            var targetTagList = new List<string>()
            {
                CoreConstants.IvecTagInitialSetupMode,
            };

            var ivecSettingInfo = GetIvecSettingInfo();

            // The same tag is also read inside the IsNotifyDeviceError loop; this path makes a
            // single read with no retry loop here.
            if (GetPrintServiceStatus(targetTagList, out var readDataListWithIvecTag, ivecSettingInfo))
            {
                if (readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagInitialSetupMode, out var params_))
                {
                    initialSetupMode = params_?.FirstOrDefault();
                    tagResultPairs.Add(CoreConstants.IvecTagInitialSetupMode, initialSetupMode);
                    return true;
                }
                else
                {
                    CrossModelHandler.TraceLog("GetPrintServiceInitialSetupState: targetParam is not exist.");
                    return false;
                }
            }
            else
            {
                CrossModelHandler.TraceLog("GetPrintServiceInitialSetupState: Failed Ivec Communication.");
                return false;
            }
        }

        /// <summary>
        /// 指定されたタグの能力状態を取得する
        /// </summary>
        private bool GetDeviceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo)
        {
            // Each of these thin wrappers builds a new handler through GetIvecHandler.
            // TargetPrinter is therefore read at call time, and an unset or unsupported printer
            // throws InvalidOperationException here.
            return this.GetIvecHandler(ivecSettingInfo).GetDeviceServiceCapability(ivecTagList, out readDataListWithIvecTag);
        }

        /// <summary>
        /// 指定されたタグの設定値を取得する
        /// </summary>
        private bool GetDeviceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // The filter defaults to null and is passed on unchanged; only the device service
            // status read gets a non-null filter in this class.
            return this.GetIvecHandler(ivecSettingInfo).GetDeviceServiceConfiguration(ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <summary>
        /// 指定のタグの設定値を設定する
        /// </summary>
        /// <param name="tagName">タグ</param>
        /// <param name="param">設定値</param>
        /// <param name="ivecSettingInfo">IvecのSetting</param>
        /// <returns>設定成功/失敗</returns>
        private bool SetDeviceConfiguration(string tagName, string param, IIvecSettingInfo ivecSettingInfo)
        {
            return this.GetIvecHandler(ivecSettingInfo).SetDeviceServiceConfiguration(tagName, param);
        }

        /// <summary>
        /// DISデバイス状態取得
        /// </summary>
        private bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            // GetDeviceServiceBeforeSmartGS is the only caller that passes a filter;
            // GetDeviceServiceSubScriptionState uses the default.
            return this.GetIvecHandler(ivecSettingInfo).GetDeviceServiceStatus(ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <summary>
        /// プリントサービス状態取得
        /// </summary>
        private bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, IIvecSettingInfo ivecSettingInfo, Predicate<Dictionary<string, List<string>>> filter = null)
        {
            return this.GetIvecHandler(ivecSettingInfo).GetPrintServiceStatus(ivecTagList, out readDataListWithIvecTag, filter);
        }

        /// <summary>
        /// イニシャルセットアップ完了確認
        /// </summary>
        /// <param name="initialSetupMode">InitialSetupMode</param>
        /// <param name="currentSupportCode">现在的故障支持代码</param>
        /// <param name="isSkipNotifyError">イニシャルセットアップチェック有無</param>
        /// <returns></returns>
        private bool IsCompleteInitSetup(string initialSetupMode, string currentSupportCode, bool isSkipNotifyError)
        {
            // Checks run in order and the first match wins. For example, with isSkipNotifyError
            // false, mode "1" and code "1000", all three checks fail and false is returned, so the
            // caller goes on to compare support codes. With mode "1" and an empty code, true is
            // returned.
            if (isSkipNotifyError == true)
            {
                return true;
            }

            // when don't need printer initial set up
            if (initialSetupMode == "0")
            {
                return true;
            }

            // A null code and an empty code are both treated as length 0.
            var currentSupportCodeLength = currentSupportCode?.Length ?? 0;

            // when completed printer initial set up
            if (currentSupportCodeLength == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Ivec通信のためのSetting
        /// </summary>
        private static IIvecSettingInfo GetIvecSettingInfo()
        {
            // In the regular settings PU2 and PU3 differ only in their no-content timeout; try
            // count and retry wait are shared.
            IPrinterCommInfo pu2Settings = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime,
            };

            IPrinterCommInfo pu3Settings = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT,
                PuConnectionTryCount = CoreConstants.IvecTryCount,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTime,
            };

            // A new settings object is built on every call, so handlers never share an instance.
            return new IvecSettingInfo()
            {
                PU2IvecSettingInfo = pu2Settings,
                PU3IvecSettingInfo = pu3Settings
            };
        }

        /// <summary>
        /// Ivec通信のためのSetting
        /// </summary>
        internal static IIvecSettingInfo GetIvecSettingInfoSGS()
        {
            // The SmartGS variant uses separate try counts for PU2 and PU3 and a SmartGS-specific
            // wait time. It is internal so other types in the assembly can reuse the same
            // settings.
            IPrinterCommInfo pu2Settings = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU2READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU2SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS,
            };

            IPrinterCommInfo pu3Settings = new PrinterCommInfo()
            {
                PuConnectionTimeout = CoreConstants.PU3READ_NOCONTENT_RETRY_TIMEOUT_SGS,
                PuConnectionTryCount = CoreConstants.IvecTryCountForPU3SGS,
                PuConnectionRetryWaitTime = CoreConstants.IvecRetryWaitTimeForSGS,
            };

            return new IvecSettingInfo()
            {
                PU2IvecSettingInfo = pu2Settings,
                PU3IvecSettingInfo = pu3Settings
            };
        }
        #endregion

        /// <summary>
        /// IIvecHandlerを返す
        /// </summary>
        /// <param name="ivecSettingInfo">Ivec情報</param>
        /// <returns>IvecHandler</returns>
        private IIvecHandler GetIvecHandler(IIvecSettingInfo ivecSettingInfo)
        {
            IIvecHandler ivecHandler;
            // The type test picks the transport. A USB printer pairs the PU3 wrapper with its port
            // name, and an infra printer pairs the PU2 wrapper with its IP address string. Each
            // handler gets a one-element target list. Because the is test has already passed, the
            // ?. on the cast does not yield null from the cast itself.
            if (this.TargetPrinter is IUsbPrinter)
            {
                ivecHandler = new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWapper, this.cnmpu3wapper, new List<string> { (this.TargetPrinter as IUsbPrinter)?.PortName }, ivecSettingInfo);
            }
            else if (this.TargetPrinter is IInfraPrinter)
            {
                ivecHandler = new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWapper, this.cnmpu2wapper, new List<string> { (this.TargetPrinter as IInfraPrinter)?.IPAddressStr }, ivecSettingInfo);
            }
            else
            {
                // A null TargetPrinter fails both is tests and ends up here as well. The exception
                // message is the literal text "TargetPrinter".
                throw new InvalidOperationException(nameof(this.TargetPrinter));
            }

            // A new handler is made for every request; none is cached between calls.
            return ivecHandler;
        }
    }
}
