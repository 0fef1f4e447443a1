using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-6", wrapped by UsPrinterInfoDLAfterCLSInductionNoContinueViewModel: downloads the catalogue
    /// of the target printer's model and goes on by itself (AutoGoNext) when it is done; the choice of the printer's connection follows instead of the cableless setup.
    /// </summary>
    public class PrinterInfoDLAfterCLSInductionNoContinueViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private ViewProcessResult downloadResult;

        public PrinterInfoDLAfterCLSInductionNoContinueViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var onlineProcessUseCase = this.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();
            this.StartupProcess = () =>
            {
                var result = onlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse();
                this.downloadResult = result == ViewProcessResult.Success ? ViewProcessResult.AutoGoNext : result;
                return this.downloadResult;
            };
        }

        /// <summary>
        /// Shows the download error popup (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowErrorPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.downloadResult == ViewProcessResult.AutoGoNext)
            {
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                this.ShowErrorPopupCommand?.Execute();
            }
        }
    }
}
