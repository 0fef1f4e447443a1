/*
 * Wraps two use cases, a core online-process one and an MSetup one, each passed through
 * LoggerFactory.CreateAutoLogger. The progress properties hold no values of their own: the base
 * class reads and writes the same-named property on the MSetup use case by reflection. Most
 * download methods delegate to the MSetup use case and return FailOthers when it is null. The
 * device-ID and EP_MasterSetup variants call the core use case directly and map its
 * DownloadSetupResult to Success or Cancel. On failure they send one analytics event per entry in
 * the core use case's two failure dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{
    /// <summary>
    /// OnlineProcessUseCase
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global // used on ui layer
    public sealed class USetupOnlineProcessUseCase : USetupUseCaseBase, IUSetupOnlineProcessUseCase
    {
        #region member

        /// <summary>
        /// Setupコア層のOnlineProcessUseCase
        /// </summary>
        private readonly IOnlineProcessUseCase _onlineProcessUseCase;

        /// <summary>
        /// MSetupのOnlineProcessUseCase
        /// </summary>
        private readonly IMSetupOnlineProcessUseCase _msOnlineProcessUseCase;

        #endregion

        #region property

        /// <summary>
        /// ダウンロード対象数
        /// </summary>
        public int TotalProcessCount
        {
            // SyncPropertyGet looks up the property named TotalProcessCount on the MSetup use
            // case. When there is no such use case or property, or its value is not an int, `as
            // int?` yields null and 0 is returned.
            get => SyncPropertyGet() as int? ?? 0;
            // The value goes only to the MSetup use case's same-named property. If that property
            // cannot be found, the value is dropped and the getter keeps returning 0.
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// ダウンロード完了数
        /// </summary>
        public int CurrentProcessCount
        {
            // ReSharper disable once UnusedMember.Global
            get => SyncPropertyGet() as int? ?? 0;
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// ダウンロードの合計サイズ
        /// </summary>
        public ulong TotalDownloadSize
        {
            // `as ulong?` needs a boxed ulong. If the MSetup property is, for example, a long
            // holding 5000, the cast gives null and this returns 0.
            get => SyncPropertyGet() as ulong? ?? 0;
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// ダウンロード済みサイズ
        /// </summary>
        public ulong AlreadyDownloadedSize
        {
            get => SyncPropertyGet() as ulong? ?? 0;
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// Latestダウンロード/解析中か
        /// </summary>
        public bool IsProcessing
        {
            // Reads false whenever the MSetup use case or its IsProcessing property is missing.
            get => SyncPropertyGet() as bool? ?? false;
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// latestソフトウェアをダウンロードしたときのセットアップページがないソフトウェアのリスト
        /// </summary>
        public Dictionary<string, uint> LatestDlFailDictionary => _onlineProcessUseCase.LatestDlFailDictionary;

        /// <summary>
        /// 追加モジュールをダウンロードしたときのセットアップページがないソフトウェアのリスト
        /// </summary>
        public Dictionary<string, uint> AppDlFailDictionary => _onlineProcessUseCase.AppDlFailDictionary;

        #endregion

        #region public method

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="useCase">useCase</param>
        /// <param name="baseMsUseCase">MSの基準ユースケース</param>
        public USetupOnlineProcessUseCase(object useCase, object baseMsUseCase) : base(useCase, baseMsUseCase)
        {
            // The `as` casts give null when the passed object does not implement the expected
            // interface.
            _onlineProcessUseCase = LoggerFactory.CreateAutoLogger(UseCase as IOnlineProcessUseCase);
            _msOnlineProcessUseCase = LoggerFactory.CreateAutoLogger(BaseMsUseCase as IMSetupOnlineProcessUseCase);
        }

        /// <summary>
        /// processの中断
        /// </summary>
        /// <returns>処理が中断されたか</returns>
        public bool CancelProcess()
        {
            // Returns false, meaning nothing was cancelled, when there is no MSetup use case.
            return _msOnlineProcessUseCase?.CancelProcess() ?? false;
        }

        /// <summary>
        /// 共通部分の最新ソフトウェアダウンロード処理
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult ExecuteCommonLatestDLProcess()
        {
            return _msOnlineProcessUseCase?.ExecuteCommonLatestDLProcess() ??
                   ViewProcessResult.FailOthers;
        }

        /// <summary>
        /// 機種別の最新ソフトウェアダウンロード処理
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult ExecuteModelLatestDLProcess()
        {
            return _msOnlineProcessUseCase?.ExecuteModelLatestDLProcess() ??
                   ViewProcessResult.FailOthers;
        }

        /// <summary>
        /// セットアップのダウンロードと解析
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult ExecuteOnlyModelLatestDLAndParse()
        {
            return _msOnlineProcessUseCase?.ExecuteOnlyModelLatestDLAndParse() ??
                   ViewProcessResult.FailOthers;
        }

        /// <summary>
        /// デバイスID付きでセットアップのダウンロードと解析
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult ExecuteOnlyModelLatestDLAndParseWithDeviceID()
        {
            // The device ID comes from USetupViewModelSettings.CLSDeviceID rather than from a
            // parameter.
            DownloadSetupResult result =
                _onlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse(USetupViewModelSettings.CLSDeviceID);

            // Only Failure sends analytics events here. Other non-success results go back
            // as Cancel with no event.
            if (result.Equals(DownloadSetupResult.Failure))
            {
                // Events for the latest-software failures are sent before those for the additional
                // modules.
                SendAppAnalyzeDlFailEvent(LatestDlFailDictionary);
                SendAppAnalyzeDlFailEvent(AppDlFailDictionary);
            }
            // The view sees every non-success, Failure included, as Cancel.
            return result.Equals(DownloadSetupResult.Success) ? ViewProcessResult.Success : ViewProcessResult.Cancel;
        }

        /// <summary>
        /// EP_MasterSetupセットアップのダウンロードと解析
        /// </summary>
        /// <returns>ProcessResult</returns>
        public ViewProcessResult ExecuteEPMasterSetupDLAndParse()
        {
            DownloadSetupResult result = _onlineProcessUseCase.ExecuteEPMasterSetupDLAndParse();

            // Unlike the device-ID variant, every result other than Success sends the failure
            // events and returns Cancel.
            if (result.Equals(DownloadSetupResult.Success) == false)
            {
                SendAppAnalyzeDlFailEvent(LatestDlFailDictionary);
                SendAppAnalyzeDlFailEvent(AppDlFailDictionary);
                return ViewProcessResult.Cancel;
            }
            return ViewProcessResult.Success;
        }

        #endregion

        /// <summary>
        /// ダウンロードが失敗した際にapp解析ツールのイベントを送信する（ダウンロード失敗）
        /// </summary>
        /// <param name="dlFailDictionary">DL失敗リスト</param>
        private void SendAppAnalyzeDlFailEvent(Dictionary<string, uint> dlFailDictionary)
        {
            // A null dictionary sends no event.
            if (dlFailDictionary == null)
            {
                return;
            }

            // ダウンロードが失敗したソフトウェアの数だけ、イベントを送信する
            for (int index = 0; index < dlFailDictionary.Count; index++)
            {
                Dictionary<string, object> eventParam = new Dictionary<string, object>();
                // Key and value are taken from the same index in the dictionary's enumeration
                // order, so they belong to one entry.
                string detailStr = dlFailDictionary.ToList()[index].Key;
                string resultStr = dlFailDictionary.ToList()[index].Value.ToString();

                // Entries with a null or empty key send no event at all, even when they have a
                // result code.
                if (string.IsNullOrEmpty(detailStr) == false)
                {
                    // 100文字を超えている場合は先頭の100文字に切り詰める
                    if (detailStr.Length > 100)
                    {
                        // For example, a 150-character key is sent as its first 100 characters.
                        detailStr = detailStr.Substring(0, 100);
                    }

                    eventParam.Add(ViewModelConstants.EventParam_detail, detailStr);
                    // The value is a uint rendered in decimal, so only codes 100 to 999 are
                    // attached. For example, 404 is attached, while 5 or 1000 are left out and the
                    // event goes without a result.
                    if (resultStr?.Length == 3)
                    {
                        eventParam.Add(ViewModelConstants.EventParam_result, resultStr);
                    }

                    // One event is sent for each entry with a non-empty key.
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_download_failed,
                        eventParam);
                }
            }
        }
    }
}
