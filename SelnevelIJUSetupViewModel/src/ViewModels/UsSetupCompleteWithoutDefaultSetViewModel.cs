/*
 * Wraps the same base setup-complete screen as UsSetupCompleteViewModel, with back hidden and exit
 * shown. The setup-success event and next command are set only when no reboot is needed. Unlike
 * that variant, IsDefaultPrinter and IsShowDefaultPrinter are plain auto-properties that are not
 * passed to the base model. PreNextProcess is also cleared.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
	[ExcludeFromCodeCoverage]
	public class UsSetupCompleteWithoutDefaultSetViewModel : USetupViewModelBase<SetupCompleteViewModel>
	{
		private readonly IUSetupAddonPreparationUseCase usUseCase;
		public UsSetupCompleteWithoutDefaultSetViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Hide, ExitButtonState.Show)
		{
			usUseCase = ExtractAppUseCase<IUSetupAddonPreparationUseCase>();

			// Entered when no reboot is needed or when usUseCase is null.
			if (usUseCase?.IsNeedReboot() != true)
			{
				CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_setupsuccess);

				DefaultNextButtonCommand = RegisterCommand(() =>
				{
					usUseCase.CreateAllShortcut();
					usUseCase.SaveEIRUrlToOnlyStorageOrRegistry();
					CloseWindow();
				}, "DefaultNextButtonCommand", ViewCommandType.NavigateCyclic);
			}
			// Placed after the branch, so PreNextProcess is null whether or not the next command
			// was replaced.
			PreNextProcess = null;
		}

		public bool IsDefaultPrinter { set; get;}

		/// <summary>
		/// Get-only auto-property with no initializer that the constructor never assigns, so it
		/// always reads false.
		/// </summary>
		public bool IsShowDefaultPrinter { get; }
		
		public PrinterCategory IsPrinterCategory
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<PrinterCategory>();
		}

		public bool IsShowTestPrint
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<bool>();
		}

		public CommandExecutor TestPrintCommand
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<CommandExecutor>();
		}
	}
}
