using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// UsEspInstallViewModel
    /// </summary>
    public class UsEspInstallViewModel : USetupViewModelBase<EspInstallViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the UsEspInstallViewModel class.
        /// </summary>
        /// <param name="objectArgs">The notification parameters.</param>
        public UsEspInstallViewModel(object[] objectArgs)
            : base(objectArgs, skipOnBack: SkipBackState.Skip, exitButtonState: ExitButtonState.Visible)
        {
            var appUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // Install errors are not reported here, because the result is always Success and the
            // screen always moves on.
            this.StartupProcess = () =>
            {
                appUseCase?.InstallESPAndSaveSendInfo();
                return ViewProcessResult.Success;
            };
        }

        /// <summary>
        /// Invoked immediately after the Navigated event has occurred.
        /// </summary>
        /// <returns>A System.Threading.Tasks.Task object.</returns>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
