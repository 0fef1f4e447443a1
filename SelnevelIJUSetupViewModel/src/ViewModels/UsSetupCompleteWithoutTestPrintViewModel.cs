/*
 * Wraps the base setup-complete screen with back hidden and exit shown, and exposes its own
 * end-setup command instead of replacing the default next command. Unlike the other completion
 * screens, it sends the setup-success event unconditionally, without asking the use case whether a
 * reboot is needed.
 */
using System.Diagnostics.CodeAnalysis;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class UsSetupCompleteWithoutTestPrintViewModel : USetupViewModelBase<SetupCompleteViewModel>
    {
        private readonly IUSetupAddonPreparationUseCase usUseCase;
        public UsSetupCompleteWithoutTestPrintViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Hide, ExitButtonState.Show)
        {
            usUseCase = ExtractAppUseCase<IUSetupAddonPreparationUseCase>();

            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_setupsuccess);
            // Creates shortcuts and saves the URL before closing the window, calling usUseCase
            // with no null check.
            SetupEndButtonCommand = RegisterCommand(() =>
            {
                usUseCase.CreateAllShortcut();
                usUseCase.SaveEIRUrlToOnlyStorageOrRegistry();
                CloseWindow();
            }, "SetupEndButtonCommand", ViewCommandType.NavigateCyclic);
        }

        public CommandExecutor SetupEndButtonCommand { get; set; }
    }
}
