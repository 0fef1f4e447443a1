using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using System.ComponentModel;

namespace Selnevel.IJ.USetup.ViewModel.AppModelInterfaces
{
    /// <summary>
    /// USetup準備画面用ユースケースインターフェース
    /// </summary>
    public interface IUSetupMyPreparationUseCase : IMSetupMyPreparationUseCase
    {
        /// <summary>
        /// セットアップヘルパー起動処理
        /// </summary>
        ViewProcessResult LaunchSetupHelper();

        /// <summary>
        /// EPMasterSetup用にセットアップヘルパーを起動する
        /// </summary>
        ViewProcessResult LaunchSetupHelperForEPMSetup();

        /// <summary>
        /// ESPのインストールと送信情報の保存
        /// </summary>
        void InstallESPAndSaveSendInfo();

        /// <summary>
        /// Separate from INotifyPropertyChanged; listeners must subscribe to this event by name to
        /// see preparation-state changes.
        /// </summary>
        event PropertyChangedEventHandler USetupMyPreparationPropertyChanged;

        /// <summary>
        /// EPMasterSetupを実行する
        /// </summary>
        ViewProcessResult ExecuteEPMasterSetup();

        /// <summary>
        /// EPMasterSetup処理中か
        /// </summary>
        bool IsEPMasterSetupProcessing { get; }

        /// <summary>
        /// EPMasterSetupに対応しているか
        /// </summary>
        bool IsSupportEPMasterSetup();

        /// <summary>
        /// EPMasterSetupから連携データを取得
        /// </summary>
        void GetIntegrationDataFromEPMasterSetup();
    }
}
