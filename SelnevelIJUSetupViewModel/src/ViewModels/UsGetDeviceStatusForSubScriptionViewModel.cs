/*
 * Wraps the base subscription status screen and decides, when the screen is navigated to, whether
 * to end setup or move on automatically. The constructor wraps the base model's StartupProcess so
 * that its result is inspected and the isEndSetup flag is set. OnNavigatedAsync reads that flag
 * after base navigation. It then runs either SetupEndCommand, which creates shortcuts, saves the
 * URL and closes the window, or AutoNavigateCommand.
 */
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
	[ExcludeFromCodeCoverage]
	public class UsGetDeviceStatusForSubScriptionViewModel:USetupViewModelBase<GetDeviceStatusForSubScriptionViewModel>
	{
		private readonly IUSetupAddonPreparationUseCase addonPreparationUseCase;
		private bool isEndSetup;

		public UsGetDeviceStatusForSubScriptionViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Show, ExitButtonState.Show)
		{
			addonPreparationUseCase = ExtractAppUseCase<IUSetupAddonPreparationUseCase>();

			SetupEndCommand = RegisterCommand(() =>
			{
				addonPreparationUseCase.CreateAllShortcut();
				addonPreparationUseCase.SaveEIRUrlToOnlyStorageOrRegistry();
				CloseWindow();

			}, "SetupEndCommand", ViewCommandType.NavigateCyclic);

			// Captures the base delegate before StartupProcess is replaced, so the wrapper calls
			// the original rather than itself.
			var msProcess = BaseMsViewModel.StartupProcess;
			StartupProcess = () =>
			{
				var retObject = msProcess.Invoke();
				// A result that is not an object array becomes an empty array, so state falls back
				// to StatusCheckFailed and resendUrl to false. For example, {RetryOver, false}
				// sets isEndSetup to true, while {RetryOver, true} or {StatusCheckFailed, false}
				// set it to false.
				var retObjects = retObject as object[] ?? new object[0];
				var state = retObjects.ElementAtOrDefault(0) as SubScriptionState? ?? SubScriptionState.StatusCheckFailed;
				var resendUrl = retObjects.ElementAtOrDefault(1) as bool? ?? false;
				isEndSetup = (state == SubScriptionState.RetryOver && resendUrl == false);
				// Returns the base result unchanged; the wrapper only records the flag.
				return retObject;
			};
		}

		public CommandExecutor SetupEndCommand { get; set; }

		public override async Task OnNavigatedAsync()
		{
			await base.OnNavigatedAsync().ConfigureAwait(false);
			// The setup-end path returns at once, so AutoNavigateCommand never runs after it.
			if(isEndSetup)
			{
				SetupEndCommand.Execute();
				return;
			}

			AutoNavigateCommand.Execute();
			return;
		}
	}
}
