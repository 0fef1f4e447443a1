using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-2-3": searches the printers on the wired LAN and goes on by itself. The startup
    /// gives the search result; before going on, whether a supported printer was found (for a search ended early).
    /// </summary>
    public class SearchWiredPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchWiredPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.SearchWiredLanPrinters(this.OnStartupCancelToken);
            this.PreAutoNavigateProcess = () => connectionUseCase.DetectedAllPrinters.Any(p => !p.IsUnsupported);
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
