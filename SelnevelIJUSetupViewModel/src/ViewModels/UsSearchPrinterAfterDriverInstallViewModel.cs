/*
 * Wraps the base printer search screen with normal skip/back and a visible exit button. It
 * registers an interrupt command and two commands that both open the SearchTargetNWPrinterFail
 * popup. Command properties are stored through SyncPropertySet/SyncPropertyGet. Navigation goes
 * straight to the base model's OnNavigatedAsync.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
	[ExcludeFromCodeCoverage]
	public sealed class UsSearchPrinterAfterDriverInstallViewModel : USetupViewModelBase<SearchPrinterAfterDriverInstallViewModel>
	{
		public UsSearchPrinterAfterDriverInstallViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Normal,
			ExitButtonState.Visible)
		{
			InterruptSetupCommand = RegisterCommand(() => { InterruptSetup(); }, "InterruptSetupCommand");

			// Both popup commands run the same action under the same name; only the second is
			// registered with the Dialog command type.
			InnerShowSearchAgainPopupCommand = RegisterInnerCommand(() => { ShowPopupDialog(USetupPopupType.SearchTargetNWPrinterFail); }, "ShowSearchAgainPopupCommand");
			ShowSearchAgainPopupCommand = RegisterInnerCommand(() => { ShowPopupDialog(USetupPopupType.SearchTargetNWPrinterFail); }, "ShowSearchAgainPopupCommand", ViewCommandType.Dialog);
		}

		public CommandExecutor InterruptSetupCommand { get; set; }

		/// <summary>
		/// Not assigned in this class; it is only read and written through the synced property
		/// store.
		/// </summary>
		public CommandExecutor SearchAgainCommand
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<CommandExecutor>();
		}

		internal CommandExecutor ShowSearchAgainPopupCommand
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<CommandExecutor>();
		}

		internal CommandExecutor InnerShowSearchAgainPopupCommand
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<CommandExecutor>();
		}

		public override async Task OnNavigatedAsync()
		{
			// Awaits BaseMsViewModel.OnNavigatedAsync directly rather than base.OnNavigatedAsync,
			// which the subscription screen calls instead.
			await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
		}
	}
}
