using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// アプリケーション起動サービスインターフェース
    /// </summary>
    public interface IAppExecuteService
    {
        /// <summary>
        /// EIReporter 起動
        /// </summary>
        bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo);

        /// <summary>
        /// EIReporter 起動（ブラウザ表示）
        /// </summary>
        bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo);

        /// <summary>
        /// AWI 起動
        /// </summary>
        bool ExecuteAWI(IAppExecuteInfo appInfo);

        /// <summary>
        /// 他アプリ情報の Registry 情報を取得
        /// </summary>
        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out string value);

        /// <summary>
        /// 他アプリ情報の Registry 情報を取得
        /// </summary>
        bool GetOtherAppRegistry(ReadOnlyRegistrySubKey readRegistryEntry, string entry, out uint value);

        /// <summary>
        /// アプリ起動情報作成
        /// </summary>
        IAppExecuteInfo CreateAppExecuteInfo();

        /// <summary>
        /// アプリ起動情報作成(EIR専用)
        /// </summary>
        IEIRExecuteInfo CreateEIRAppExecuteInfo();

        /// <summary>
        /// アプリ起動情報作成(NSPH専用)
        /// </summary>
        INSPHExecuteInfo CreateNSPHExecuteInfo();

        /// <summary>プロパティページアプリ起動処理</summary>
        bool LaunchSetupHelper();

        /// <summary>プロパティページアプリ終了処理</summary>
        void CloseSetupHelper();

        /// <summary>
        /// EPマスターセットアップ起動
        /// </summary>
        /// <returns>起動結果</returns>
        bool ExecuteEPMasterSetup();
    }
}
