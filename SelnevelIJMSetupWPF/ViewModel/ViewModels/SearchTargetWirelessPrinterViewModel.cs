using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-2-4": looks for the target printer on the Wi-Fi LAN (else on the wired LAN) and
    /// goes on by itself; the startup gives the search result and keeps the printer found for the setup's later
    /// steps.
    /// </summary>
    public class SearchTargetWirelessPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchTargetWirelessPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var result = connectionUseCase.SearchTargetWifiLanPrinter();
                if (result == ViewProcessResult.Success)
                {
                    connectionUseCase.SaveStorageIPSearchPrinterForStep3();
                }

                return result;
            };
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
