/*
 * Wraps a disagree step view model: starting the step calls InstallESP(false) on the preparation
 * use case and ends negatively, and navigation is forwarded to the wrapped model.
 */
using Selnevel.IJ.Common.ViewModel.Properties;
using System;
using System.Threading.Tasks;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    public class UsEspInstallDisagreeViewModel : USetupViewModelBase<MSetup.WPF.ViewModel.ViewModels.EspInstallDisagreeViewModel>
    {
        public UsEspInstallDisagreeViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Disable)
        {
            var appUseCase = ExtractAppUseCase<AppModelInterfaces.IUSetupMyPreparationUseCase>();
            StartupProcess =
                () =>
                {
                    // If no use case was extracted, the call is skipped but the step still ends
                    // negatively.
                    appUseCase?.InstallESP(false);
                    return ViewProcessResult.NegativeEnd;
                };
        }

        public override async Task OnNavigatedAsync()
        {
            // Navigation is delegated entirely to the wrapped view model.
            await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }
    }
}
