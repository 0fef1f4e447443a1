/*
 * Wraps the power-supply check screen; when its startup process runs, it registers a firewall
 * unblock through the preparation use case and then reports success.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;

    /// <summary>
    /// 電源コード接続確認の画面遷移の制御
    /// </summary>
    public class UsCheckPowerSupplyViewModel : USetupViewModelBase<CheckPowerSupplyViewModel>
    {
        /// <summary>
        /// ユーザー環境設定のユースケース
        /// </summary>
        private readonly IUSetupMyPreparationUseCase msUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsCheckPowerSupplyViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public UsCheckPowerSupplyViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Disabled)
        {
            // The use case is resolved in the constructor because the field is readonly; the
            // startup delegate below reads it each time it runs.
            this.msUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // The delegate returns true whatever RegisterFirewallUnblock does, so the startup
            // result depends on that call only if it throws.
            this.StartupProcess = () =>
                {
                    this.msUseCase.RegisterFirewallUnblock();

                    return true;
                };
        }

        /// <summary>
        /// Gets or sets WEBマニュアルを表示するCommand
        /// </summary>
        public CommandExecutor OpenWebManualCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }
    }
}
