/*
 * Wraps the base setup-complete screen with back hidden and exit shown. The constructor acts only
 * when the use case is missing or reports that no reboot is needed. In that case it sends the
 * Eventname_setupsuccess event through CollectAndSendGaEvent. It also replaces
 * DefaultNextButtonCommand with one that runs PreNextProcess, creates shortcuts, saves the URL and
 * closes the window. Printer category, default-printer and test-print state pass through the
 * synced property store.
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
	public class UsSetupCompleteViewModel : USetupViewModelBase<SetupCompleteViewModel>
	{
		private readonly IUSetupAddonPreparationUseCase usUseCase;
		public UsSetupCompleteViewModel(object[] objectArgs):base(objectArgs,SkipBackState.Hide,ExitButtonState.Show)
		{
			usUseCase = ExtractAppUseCase<IUSetupAddonPreparationUseCase>();

			// `!= true` also takes this branch when usUseCase is null (null != true), which is why
			// the calls below are null-conditional. When a reboot is needed, neither the event nor
			// the command is set here.
			if (usUseCase?.IsNeedReboot() != true)
			{
				CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_setupsuccess);

				DefaultNextButtonCommand = RegisterCommand(() =>
				{
					// PreNextProcess runs first, before the shortcut and URL steps and the window
					// close.
					PreNextProcess?.Invoke();
					usUseCase?.CreateAllShortcut();
					usUseCase?.SaveEIRUrlToOnlyStorageOrRegistry();
					CloseWindow();
				}, "DefaultNextButtonCommand", ViewCommandType.NavigateCyclic);
			}
		}

		public PrinterCategory IsPrinterCategory
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<PrinterCategory>();
		}

		public bool IsDefaultPrinter
		{
			set => SyncPropertySet(value);
			get => SyncPropertyGet<bool>();
		}

		/// <summary>
		/// Getter only; this class never writes this value.
		/// </summary>
		public bool IsShowDefaultPrinter
		{    
			get => SyncPropertyGet<bool>();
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
