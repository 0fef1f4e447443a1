/*
 * Wraps the shared queue-creating model named as the generic argument for this setup flow. It
 * registers an interrupt command and a command that opens the install-error popup. Progress and
 * the popup command are kept by name through SyncPropertyGet and SyncPropertySet rather than in
 * fields. No startup process is set here, and navigation is forwarded to the wrapped model through
 * BaseMsViewModel.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USETUP Queue Creatingview model
    /// </summary>
    public sealed class UsQueueCreatingViewModel : USetupViewModelBase<QueueCreatingViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsQueueCreatingViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation object args</param>
        public UsQueueCreatingViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Binds the base InterruptSetup action to a public command the view can invoke.
            this.InterruptSetupCommand = this.RegisterCommand(
            () => this.InterruptSetup(),
            nameof(this.InterruptSetupCommand),
            ViewCommandType.InterruptSetup);

            // The popup type is InstallError, the same one the driver install page uses.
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
        /// Gets or sets Progress
        /// </summary>
        public int Progress
        {
            // The property name is the storage key, so the getter and setter must use the same
            // nameof to reach the same value.
            get => this.SyncPropertyGet<int>(nameof(this.Progress));
            set => this.SyncPropertySet(value, nameof(this.Progress));
        }

        internal CommandExecutor ShowCofirmPopupCommand
        {
            // Registered under the same nameof string it is stored under, so the registration and
            // the stored command line up.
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
            await this.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }
    }
}
