/*
 * Wraps the check that the network printer answers, for the USetup flow. The wrapped view model's
 * startup process and OnNavigatedAsync choose between moving on and the connection-fail popup, and
 * this class registers the popup, search-again and interrupt commands. SearchAgainCommand,
 * ShowSearchAgainPopupCommand and IsPopupNeeded go through SyncPropertyGet and SyncPropertySet
 * under the same names the wrapped view model uses. A search again hides the popup, reruns the
 * startup process and then makes the same choice itself.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels {
	public class UsConnectionCheckForNWPrinterViewModel : USetupViewModelBase<ConnectionCheckForNWPrinterViewModel> {
		public UsConnectionCheckForNWPrinterViewModel(object[] objectArgs)
		: base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible) {

			InterruptSetupCommand = RegisterCommand(() => {
				InterruptSetup();
			}, nameof(InterruptSetupCommand), ViewCommandType.InterruptSetup);

			SearchAgainCommand = RegisterCommand(async () => {
				await RetryStartupAsync().ConfigureAwait(false);
			}, nameof(SearchAgainCommand),ViewCommandType.InnerGoTo);

			// Runs whenever IsPopupNeeded is true, on first arrival and after each search again.
			ShowSearchAgainPopupCommand = RegisterInnerCommand(() => {
				ShowPopupDialog(USetupPopupType.ConnectionFail);
			}, nameof(ShowSearchAgainPopupCommand), ViewCommandType.ShowPopup);
		}

		/// <summary>
		/// Handle when onnavigated.
		/// </summary>
		/// <returns>Task is used to execute asynchronously</returns>
		public override async Task OnNavigatedAsync() {
			await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Interrupt setup command property 
		/// </summary>
		public CommandExecutor InterruptSetupCommand { get; set; }

		/// <summary>
		/// Search again command property 
		/// </summary>
		public CommandExecutor SearchAgainCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Show search again popup command(inner) property 
		/// </summary>
		internal CommandExecutor ShowSearchAgainPopupCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Propery when should show popup
		/// </summary>
		protected bool IsPopupNeeded {
			get => SyncPropertyGet<bool>();
			set => SyncPropertySet(value);
		}

		private async Task RetryStartupAsync() {
			HidePopupDialog();

			// Cleared before the check runs again; the startup process sets it anew from the
			// result.
			IsPopupNeeded = false;
			await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);

			ExecuteCommandAfterStartup();
		}

		/// <summary>
		/// After a search again, repeats the choice the wrapped OnNavigatedAsync makes on first
		/// arrival: the popup while the printer does not answer, else automatic navigation.
		/// </summary>
		private void ExecuteCommandAfterStartup() {
			if (IsPopupNeeded) {
				ShowSearchAgainPopupCommand.Execute();
				return;
			}
			AutoNavigateCommand.Execute();
		}
	}
}
