using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// Contract only; every member is read-only except CurrentUSetupPromotionState, so consumers
    /// can change promotion state but never consent or launch values.
    /// </summary>
    public interface IUSetupAppModelSettings :
        IAppModelSettings
    {

        /// <summary>
        /// Get or set current USetupPromotion state.
        /// </summary>
        USetupPromotionState CurrentUSetupPromotionState { get; set; }
        /// <summary>
        /// Gets a value indicating whether GA send target flag.
        /// </summary>
        bool GATarget { get; }

        /// <summary> サービス・サポートに関する情報を受け取るのに同意しました。  </summary>
        bool? ServiceAgree { get; }
        /// <summary> コンピュータの分析に関する情報を送信するのに同意しました。 </summary>
        bool? AnalysisAgree { get; }
        /// <summary> 私は14歳以上です。 </summary>
        bool? Over14Agree { get; }
        /// <summary> 同意したバージョン </summary>
        string AgreeVersion { get; }
        /// <summary> ユーザーロケール（Vesrc_win730以降追加）</summary>
        string UserLocale { get; }

        /// <summary>
        ///  Get the type of the launch setup from which the setup is being launched.
        /// </summary>
        LaunchFromType LaunchFrom { get; }

        /// <summary>
        /// Gets the integration folder name.
        /// </summary>
        string IntegrationFolderName { get; }

    }
}
