/*
 * Wraps the shared driver-install model named as the generic argument for this setup flow. It
 * registers an interrupt command and a command that opens the install-error popup. It exposes
 * printer category, progress and that popup command as properties stored by name through
 * SyncPropertyGet and SyncPropertySet instead of fields. It sets no startup process of its own,
 * and navigation is forwarded to the wrapped model through BaseMsViewModel.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.Threading.Tasks;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USetup Driver Install View Model
    /// </summary>
    public sealed class UsDriverInstallViewModel : USetupViewModelBase<DriverInstallViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsDriverInstallViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation object args</param>
        public UsDriverInstallViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Binds the base InterruptSetup action to a public command the view can invoke.
            this.InterruptSetupCommand = this.RegisterCommand(
            () => this.InterruptSetup(),
            nameof(this.InterruptSetupCommand),
            ViewCommandType.InterruptSetup);

            // nameof keeps the registered command name equal to the property name, which is also
            // the key SyncPropertySet stores the command under.
            this.ShowCofirmPopupCommand = this.RegisterCommand(
            () => this.ShowPopupDialog(USetupPopupType.InstallError),
            nameof(this.ShowCofirmPopupCommand),
            ViewCommandType.OpenPopup);
        }

        /// <summary>
        /// Gets or sets InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets IsPrinterCategory property
        /// </summary>
        public PrinterCategory IsPrinterCategory
        {
            // The nameof string is the storage key, so the getter and setter must use the same
            // name to reach the same value.
            get => this.SyncPropertyGet<PrinterCategory>(nameof(this.IsPrinterCategory));
            set => this.SyncPropertySet(value, nameof(this.IsPrinterCategory));
        }

        /// <summary>
        /// Gets or sets Progress
        /// </summary>
        public int Progress
        {
            get => this.SyncPropertyGet<int>(nameof(this.Progress));
            set => this.SyncPropertySet(value, nameof(this.Progress));
        }

        internal CommandExecutor ShowCofirmPopupCommand 
        {
            get => this.SyncPropertyGet<CommandExecutor>(nameof(this.ShowCofirmPopupCommand));
            set => this.SyncPropertySet(value, nameof(this.ShowCofirmPopupCommand));
        }

        /// <summary>
        /// OnNavigatedAsync method
        /// </summary>
        /// <returns>task</returns>
        public override async Task OnNavigatedAsync()
        {
            // Navigation is handed entirely to the wrapped model; this override does not call
            // base.OnNavigatedAsync.
            await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }
    }
}
