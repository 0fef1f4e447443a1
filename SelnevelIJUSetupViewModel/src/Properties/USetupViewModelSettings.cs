/*
 * Static facade that reads the current IUSetupViewModelSettings through read-only properties. Each
 * property falls back to a fixed default when Settings is null: Normal OS mode, X86X64 CPU,
 * Standard account, empty strings for the CLS device ID and serial digits, and Empty printer type.
 * Settings must be assigned before these properties return real values. The SetupHelper
 * admin-launch result comes from a replaceable delegate instead, which returns null until it is
 * replaced.
 */
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;

namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// シングルトン設定クラス
    /// </summary>
    public static class USetupViewModelSettings
    {
        /// <summary>
        /// USetupの設定情報
        /// </summary>
        public static IUSetupViewModelSettings Settings { get; set; }

        /// <summary>
        /// 実行中のOSモード
        /// </summary>
        public static OsMode CurrentOsMode => Settings?.CurrentOsMode ?? OsMode.Normal;

        /// <summary>
        /// CPUアーキテクチャ
        /// </summary>
        public static CpuArchitecture CurrentArc => Settings?.CurrentArc ?? CpuArchitecture.X86X64;

        /// <summary>
        /// USetup起動時に取得したOSログインユーザーの権限
        /// </summary>
        public static USetupAccountType USetupLoginUserAccount => Settings?.USetupLoginUserAccount ?? USetupAccountType.Standard;

        /// <summary>
        /// CLSデバイスID
        /// </summary>
        public static string CLSDeviceID => Settings?.CLSDeviceID ?? string.Empty;

        /// <summary>
        /// シリアル番号下5桁
        /// </summary>
        public static string CLSLast5OfSerial => Settings?.CLSLast5OfSerial ?? string.Empty;

        /// <summary>
        /// USetupで取得した対象プリンタ情報.Descriptionから判定したプリンター種別
        /// ※使用可能になるのはUSetup後半になってから
        /// </summary>
        public static PrinterType CLSPrinterType => Settings?.CLSPrinterTypeForOtherLayer ?? PrinterType.Empty;

        /// <summary>
        /// SetupHelperの管理者権限起動結果
        /// </summary>
        public static bool? IsSetupHelperExecutedWithAdmAuth
        {
            get
            {
                // Yields null both when the delegate returns null and when the delegate property
                // itself is null, so callers cannot tell these two cases apart.
                return FuncGetSetupHelperExeWithAdmAuthResult?.Invoke();
            }
        }

        /// <summary>
        /// SetupHelperの管理者権限起動結果取得関数
        /// </summary>
        public static Func<bool?> FuncGetSetupHelperExeWithAdmAuthResult { get; set; } = () => { return null; };
    }
}
