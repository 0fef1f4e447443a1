/*
 * Wraps the catalogue download screen that leads to the choice of connection. The wrapped startup
 * process downloads and parses the catalogue and returns AutoGoNext on success, and that result is
 * kept in downloadAgainResult. On first arrival, the wrapped view model's OnNavigatedAsync moves
 * on or runs ShowErrorPopupCommand. RetryCommand hides the popup, reruns the startup process and
 * then picks InnerGotoNextCommand or InnerShowErrorPopupCommand from the kept result.
 */
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels {
	public class UsPrinterInfoDLAfterCLSInductionNoContinueViewModel : USetupViewModelBase<PrinterInfoDLAfterCLSInductionNoContinueViewModel> {
		public UsPrinterInfoDLAfterCLSInductionNoContinueViewModel(object[] objectArgs)
		:base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible) {

			var msProcess = BaseMsViewModel.StartupProcess;
			StartupProcess = () => {
				// A result that is not a ViewProcessResult becomes the enum's default value
				// instead of throwing.
				downloadAgainResult = (msProcess() as ViewProcessResult?).GetValueOrDefault();

				return downloadAgainResult;
			};

			ShowErrorPopupCommand = RegisterCommand(() => {
				ShowPopupDialog(USetupPopupType.PrinterInfoDownloadError);
			}, nameof(ShowErrorPopupCommand), ViewCommandType.ShowPopup);

			// Shows the same popup as ShowErrorPopupCommand, but is registered as an inner command
			// for the retry path.
			InnerShowErrorPopupCommand = RegisterInnerCommand(() => {
				ShowPopupDialog(USetupPopupType.PrinterInfoDownloadError);
			}, nameof(InnerShowErrorPopupCommand), ViewCommandType.ShowPopup);

			RetryCommand = RegisterCommand(async () => {
				await RetryStartupAsync().ConfigureAwait(false);
			}, nameof(RetryCommand), ViewCommandType.InnerGoTo);

			InterruptSetupCommand = RegisterCommand(() => {
				InterruptSetup();
			}, nameof(InterruptSetupCommand), ViewCommandType.InterruptSetup);
		}

		/// <summary>
		/// Stop the setup process
		/// </summary>
		public CommandExecutor InterruptSetupCommand { get; set; }

		/// <summary>
		/// Retry startup process
		/// </summary>
		public CommandExecutor RetryCommand { get; set; }

		/// <summary>
		/// Show error popup command
		/// </summary>
		internal CommandExecutor ShowErrorPopupCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Show error popup command(inner)
		/// </summary>
		internal CommandExecutor InnerShowErrorPopupCommand { get; set; }

		/// <summary>
		/// Handle when onnavigated.
		/// </summary>
		/// <returns>Task is used to execute asynchronously</returns>
		public override async Task OnNavigatedAsync() {
			await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
		}

		private async Task RetryStartupAsync() {
			HidePopupDialog();

			await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);

			ExecuteCommandAfterStartup();
		}

		/// <summary>
		/// Any result other than AutoGoNext, such as a failed download, brings the error popup
		/// back, so the user can retry or interrupt again.
		/// </summary>
		private void ExecuteCommandAfterStartup() {
			if (downloadAgainResult != ViewProcessResult.AutoGoNext) {
				InnerShowErrorPopupCommand.Execute();
			} else {
				InnerGotoNextCommand.Execute();
			}
		}

		/// <summary>
		/// Written on every run of the startup process, the first one included, but read only after
		/// a retry.
		/// </summary>
		private ViewProcessResult downloadAgainResult;
	}
}
