using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-6", subclassed by SearchPrinterAfterCLSForNonAdminUserViewModel ("2-7u-10"):
    /// the PC leaves the printer's cableless setup network for its own, where the printer set up is looked for;
    /// then the screen goes on by itself.
    /// </summary>
    public class SearchPrinterAfterCLSViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchPrinterAfterCLSViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                connectionUseCase.DisconnectClsAndReconnectAp();
                return connectionUseCase.SearchTargetWifiLanPrinterAfterCLS();
            };
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (!this.IsStartupCancelledOrDisposed())
            {
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
