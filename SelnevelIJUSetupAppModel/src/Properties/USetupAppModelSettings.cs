using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.Properties
{
    ///<summary>
    ///Class: USetupAppModelSettings
    ///Description : USetupAppModelSettings
    ///</summary>
    public static class USetupAppModelSettings
    {
        /// <summary>
        /// USetupの設定プロパティ
        /// </summary>
        public static IUSetupAppModelSettings Settings { get; set; }

        /// <summary>
        /// ユーザーの実行権限
        /// </summary>
        public static AccountType LoginUserAccount
        {
            // Every getter here reads Settings, which may not be assigned yet. Each one falls back
            // to a fixed value instead of throwing, so callers can read these at any time.
            get { return Settings?.LoginUserAccount ?? AccountType.Other; }
        }

        /// <summary>
        /// USetupのプロモーション状態
        /// </summary>
        public static USetupPromotionState CurrentUSetupPromotionState
        {
            get { return Settings?.CurrentUSetupPromotionState ?? USetupPromotionState.Empty; }
        }

        /// <summary>
        /// GA送信同意可否
        /// </summary>
        public static bool? GATarget
        {
            // Without Settings the null-conditional read gives null, so consent that is missing or
            // unassigned stays "unknown" rather than becoming false. The other consent flags below
            // follow the same rule.
            get { return Settings?.GATarget; }
        }

        /// <summary>
        /// サービス利用規約の同意可否
        /// </summary>
        public static bool? ServiceAgree
        {
            get { return Settings?.ServiceAgree; }
        }

        /// <summary>
        /// 分析ツールの同意可否
        /// </summary>
        public static bool? AnalysisAgree
        {
            get { return Settings?.AnalysisAgree; }
        }

        /// <summary>
        /// 14歳以下　同意可否
        /// </summary>
        public static bool? Over14Agree
        {
            get { return Settings?.Over14Agree; }
        }

        /// <summary>
        /// 14歳以下の同意バージョン
        /// </summary>
        public static string AgreeVersion
        {
            // Unset strings come back as empty, never null, so callers can compare them without a
            // null check.
            get { return Settings?.AgreeVersion ?? string.Empty; }
        }

        /// <summary>
        /// システムロケール
        /// </summary>
        public static string UserLocale
        {
            get { return Settings?.UserLocale ?? string.Empty; }
        }

        /// <summary>
        /// USetupの起動元情報
        /// </summary>
        public static LaunchFromType LaunchFromType
        {
            // NONE is what the analytics builder treats as "no launch origin to report".
            get { return Settings?.LaunchFrom ?? LaunchFromType.NONE; }
        }

        /// <summary>
        /// 一体型インストール時の一体型設定ファイル格納フォルダ名。
        /// </summary>
        public static string IntegrationFolderName
        {
            get { return Settings?.IntegrationFolderName ?? string.Empty; }
        }
    }
}
