/*
 * Wraps the base reboot-finish screen with skip/back hidden and exit shown. Its restart-now and
 * later commands both run the same routine, which has the addon preparation use case create
 * shortcuts and save the URL, then closes the window. The two commands differ only in the
 * navigation type they are registered with.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using System.Diagnostics.CodeAnalysis;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
	[ExcludeFromCodeCoverage]
	public class UsFinishRebootPCViewModel:USetupViewModelBase<FinishRebootPCViewModel>
	{
		private readonly IUSetupAddonPreparationUseCase usUseCase;
		public UsFinishRebootPCViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Hide, ExitButtonState.Show)
		{
			usUseCase = ExtractAppUseCase<IUSetupAddonPreparationUseCase>();
			RestartNowCommand = RegisterCommand(() =>
			{
				CreateShortCutAndClose();
			}, "RestartNowCommand", ViewCommandType.NavigateExit);

			// Same action as RestartNowCommand; only the command type (NavigateCyclic rather than
			// NavigateExit) differs.
			LaterCommand = RegisterCommand(() =>
			{
				CreateShortCutAndClose();
			}, "LaterCommand",ViewCommandType.NavigateCyclic);
		}

		/// <summary>
		/// Calls usUseCase without a null check, so it relies on ExtractAppUseCase having returned
		/// an instance in the constructor.
		/// </summary>
		private void CreateShortCutAndClose()
		{
			usUseCase.CreateAllShortcut();
			usUseCase.SaveEIRUrlToOnlyStorageOrRegistry();
			CloseWindow();
		}

		public CommandExecutor RestartNowCommand { get; set; }
		public CommandExecutor LaterCommand { get; set; }
	}
}
