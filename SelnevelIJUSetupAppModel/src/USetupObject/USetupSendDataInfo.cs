using Selnevel.IJ.Setup.Core.ICoreObjects;

namespace Selnevel.IJ.USetup.AppModel.USetupObject
{
    /// <summary>
    /// USetup用のデータ送信情報
    /// </summary>
    public class USetupSendDataInfo : ISendDataInfo
    {
        /// <summary>
        /// アプリケーションのバージョンを取得、または設定する
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 14歳以上の年齢確認を行ったか、または設定する
        /// </summary>
        public bool? IsVerifyAgeOver14 { get; set; }

        /// <summary>
        /// サービスへの同意を行ったか、または設定する
        /// </summary>
        public bool IsAgreeService { get; set; }

        /// <summary>
        /// 解析への同意を行ったか、または設定する
        /// </summary>
        public bool IsAgreeAnalysis { get; set; }

        /// <summary>
        /// インストール済みアプリケーションの情報送信を同意したかどうか
        /// USのみ使用するため、解析への同意情報を利用します
        /// </summary>
        public bool IsAgreeSendGAforInstalledApps
        {
            // The installed-apps and ALM flags both follow IsAgreeAnalysis alone and ignore
            // IsAgreeService. Use IsAgreeServiceAndAnalysis when both consents are required.
            get { return IsAgreeAnalysis; }
        }
      
        /// <summary>
        /// ALMの送信同意フラグ
        /// 解析への同意情報を利用します
        /// </summary>
        public bool IsAgreeSendALM
        {
            get { return IsAgreeAnalysis; }
        }
      
        /// <summary>
        /// サービスと解析の同意を行ったか
        /// ※サービスに同意をしていない限りは解析への同意をとること自体できないため、サービスの同意を見ている
        /// </summary>
        public bool IsAgreeServiceAndAnalysis => IsAgreeAnalysis && IsAgreeService;

        /// <summary>
        /// ALMライブラリパス
        /// </summary>
        public string AlmLibPath { get; set; }
    }
}
