/*
 * Settings contract that redeclares the OS mode, CPU architecture and login account with USetup
 * enum types, hiding the inherited members, and adds CLS device data. USetupViewModelSettings
 * reads every member declared here.
 */
using Selnevel.IJ.MSetup.WPF.App.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// USetup設定インターフェース
    /// </summary>
    public interface IUSetupViewModelSettings : IViewModelSettings
    {
        /// <summary>
        /// 実行中のOSモード
        /// </summary>
        new OsMode CurrentOsMode { get; set; }

        /// <summary>
        /// CPUアーキテクチャ
        /// </summary>
        new CpuArchitecture CurrentArc { get; set; }

        /// <summary>
        /// Get-only, unlike the OS mode and architecture properties.
        /// </summary>
        new USetupAccountType USetupLoginUserAccount { get; }

        string CLSDeviceID { get; set; }

        /// <summary>
        /// シリアル番号下5桁
        /// </summary>
        string CLSLast5OfSerial { get; set; }

        /// <summary>
        /// USetupで取得した対象プリンタ情報.Descriptionから判定したプリンター種別
        /// ※使用可能になるのはUSetup後半になってから
        /// </summary>
        PrinterType CLSPrinterTypeForOtherLayer { get; }
    }
}
