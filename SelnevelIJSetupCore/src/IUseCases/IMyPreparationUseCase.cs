using System.ComponentModel;
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Use case for the steps before setup: firewall rules, consent to sending information, ESP
    /// install and launching the setup helper.
    /// </summary>
    public interface IMyPreparationUseCase : INotifyPropertyChanged
    {
        /// <summary>
        /// ファイアウォールの登録
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="appName"></param>
        bool RegisterFirewallUnblock(string appPath, string appName);
        /// <summary>
        /// ファイアウォールの登録解除
        /// </summary>
        /// <param name="appPath"></param>
        /// <param name="appName"></param>
        bool ResetFirewallUnblock(string appPath, string appName);
        /// <summary>
        /// ESP、EIRのインストール状態を記録するレジストリを削除する
        /// </summary>
        void DeleteAppInstallRegistry();
        /// <summary>
        /// 個人データ収集への同意書バージョンを保存
        /// </summary>
        void SaveEULAVersion(string eulaPath);
        /// <summary>
        /// 個人データ収集の年齢による同意要否ダイアログ表示の判定
        /// </summary>
        /// <returns></returns>
        bool IsNeedAskAgeForSendingInformation(string userLocale);
        /// <summary>
        /// 個人データ収集のダイアログ表示の判定
        /// </summary>
        /// <returns></returns>
        bool IsNeedShowSendingInformationDetails();
        /// <summary>
        /// 個人データ収集への同意状態を保存
        /// </summary>
        /// <param name="isAgreeService"></param>
        /// <param name="isAgreeAnalysis"></param>
        void SaveSendingInformationAgreement(bool isAgreeService, bool isAgreeAnalysis);
        /// <summary>
        /// 個人データ収集の年齢による同意要否ダイアログ表示時同意状態を保存
        /// </summary>
        /// <param name="isVerifyAgeOver14"></param>
        void SaveSendInfoAgreeAskAgeResult(bool isVerifyAgeOver14);
        /// <summary>
        /// 保存していた個人データ収集への同意状態を保存
        /// </summary>
        void SetRegistrySendInfoAgree();
        /// <summary>
        /// インストールESP
        /// </summary>
        /// <param name="installer"></param>
        bool InstallESP(IAppInstaller installer);
        /// <summary>
        /// AppInstaller情報を生成
        /// </summary>
        /// <returns></returns>
        IAppInstaller CreateAppInstallerInfo();
        /// <summary>
        /// Opens the given manual page in a browser.
        /// </summary>
        void OpenWebManual(string url);
        /// <summary>
        /// LaunchSetupHelper returns whether the helper started; CloseSetupHelper ends it.
        /// </summary>
        bool LaunchSetupHelper();
        void CloseSetupHelper();
        /// <summary>
        /// True when a saved consent to sending information already exists, so the consent dialog
        /// can be skipped.
        /// </summary>
        bool IsExistSendInfoAgree();

        /// <summary>
        /// EPMasterSetupの起動判定、多重起動防止
        /// </summary>
        /// <returns></returns>
        bool ExecuteEPMasterSetup();

        /// <summary>
        /// EPMasterSetupが起動中かの判定
        /// </summary>
        bool IsEPMasterSetupProcessing { get; }
    }
}
