using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-4-8", wrapped by UsEspInstallViewModel: installs the companion application
    /// (ESP) downloaded with the common products.
    /// </summary>
    public class EspInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public EspInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var myPreparationUseCase = this.ExtractAppUseCase<IMSetupMyPreparationUseCase>();
            this.StartupProcess = () => myPreparationUseCase.InstallESP();
        }
    }
}
