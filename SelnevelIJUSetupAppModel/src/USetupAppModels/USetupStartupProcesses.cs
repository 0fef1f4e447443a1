/*
 * Runs two startup steps. SetAppAnalyzeSettings treats analytics consent as given only when the
 * last stored ISendDataInfo agrees and GATarget is true. DecisionSendingInfoAgree takes consent
 * values from the settings and replaces the stored ISendDataInfo records with a single updated
 * record.
 */
namespace Selnevel.IJ.USetup.AppModel.USetupAppModels
{
    using Selnevel.IJ.Common.Core.Storage;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreObjects;
    using Selnevel.IJ.USetup.AppModel.Properties;
    using Selnevel.IJ.USetup.AppModel.USetupObject;
    using Selnevel.IJ.USetup.ViewModel.Properties;
    using System.Linq;

    /// <summary>
    /// USetupの起動処理を束ねるクラス
    /// </summary>
    public sealed class USetupStartupProcesses
    {
        /// <summary>
        /// App.xaml のStartup時に呼ばれ、アプリ解析の設定をする
        /// </summary>
        public static void SetAppAnalyzeSettings()
        {
            // アナリシス情報は同意してるか
            bool isAgreeAnalysissetting = StorageFactory.GetSharedInstance<ISendDataInfo>()?.ListAllAsReadOnly()?.LastOrDefault()?.IsAgreeAnalysis == true;

            // GA送信先に選択されているか
            bool isGaTarget = USetupAppModelSettings.GATarget == true;

            // アナリシス情報を同意して、かつGA送信先に選択されていればアプリ解析の同意済みとする
            CrossModelHandler.SetAppAnalyzeAgreement(isAgreeAnalysissetting && isGaTarget);
        }

        /// <summary>
        /// 同意しているかしていないか
        /// </summary>
        public static void DecisionSendingInfoAgree()
        {
            // 送信情報にnullを突っ込まれると厳しい、はずとはいえ判定しないと検査を通してくれない
            if (USetupAppModelSettings.ServiceAgree == null
                || USetupAppModelSettings.AnalysisAgree == null
                || string.IsNullOrEmpty(USetupAppModelSettings.AgreeVersion)
               )
            {
                // If any consent value or the version is missing, the method returns and the
                // stored data is left unchanged.
                return;
            }

            var version = USetupAppModelSettings.AgreeVersion;
            bool? isAgreeService = USetupAppModelSettings.ServiceAgree;
            bool? isAgreeAnalysis = USetupAppModelSettings.AnalysisAgree;
            // Outside KR, the age check stays null and is stored as null.
            bool? isVerifyAgeOver14 = null;

            // 韓国場合、14歳以上の年齢確認つまり国内法のチェックは必要
            var userLocale = USetupAppModelSettings.UserLocale;
            if (string.IsNullOrEmpty(userLocale))
            {
                // With no locale, nothing is saved, even though the consent values were present.
                return;
            }

            // The comparison is ordinal and case-sensitive, so "kr" is not treated as KR.
            if (userLocale.Equals("KR"))
            {
                if (USetupAppModelSettings.Over14Agree == null)
                {
                    // In KR, a missing age answer stops the save altogether.
                    return;
                }

                isVerifyAgeOver14 = USetupAppModelSettings.Over14Agree;
                if (USetupAppModelSettings.Over14Agree == false)
                {
                    // A false age answer overrides the other answers: ServiceAgree true,
                    // AnalysisAgree true and Over14Agree false are stored as false, false, false.
                    isAgreeService = false;
                    isAgreeAnalysis = false;
                    isVerifyAgeOver14 = false;
                }
            }

            // 保存済みのデータをすべて破棄
            var sendDataInfo = StorageFactory.GetSharedInstance<ISendDataInfo>()?.ListAllAsReadOnly()?.LastOrDefault();
            if (sendDataInfo != null)
            {
                // The last existing record is updated in place and then added back after RemoveAll
                // below. The null checks above ensure that GetValueOrDefault never falls back to
                // false here.
                sendDataInfo.Version = version;
                sendDataInfo.IsAgreeService = isAgreeService.GetValueOrDefault();
                sendDataInfo.IsAgreeAnalysis = isAgreeAnalysis.GetValueOrDefault();
                sendDataInfo.IsVerifyAgeOver14 = isVerifyAgeOver14;
            }
            else
            {
               sendDataInfo = new USetupSendDataInfo()
                {
                    Version = version,
                    IsAgreeService = isAgreeService.GetValueOrDefault(),
                    IsAgreeAnalysis = isAgreeAnalysis.GetValueOrDefault(),
                    IsVerifyAgeOver14 = isVerifyAgeOver14,
                };
            }

            // The record is fetched before the storage is cleared, so the updated object survives
            // the clear when it is added again.
            StorageFactory.GetSharedInstance<ISendDataInfo>().RemoveAll();

            // 新規で受け取った情報を保存し直す
            StorageFactory.GetSharedInstance<ISendDataInfo>().Add(sendDataInfo);
        }
    }
}
