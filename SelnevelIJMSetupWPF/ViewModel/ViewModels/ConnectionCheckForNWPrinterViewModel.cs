using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-10-1", wrapped by UsConnectionCheckForNWPrinterViewModel: checks that the
    /// target printer answers on the network (wired when it was found wired, else wireless). Answering, its
    /// network connection becomes the one the driver is installed for and the screen goes on by itself; else a
    /// popup offers to search again.
    /// </summary>
    public class ConnectionCheckForNWPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private bool isPopupNeeded;

        public ConnectionCheckForNWPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var result = connectionUseCase.CheckTargetNetworkPrinterConnection();
                if (result == ViewProcessResult.Success)
                {
                    connectionUseCase.SaveStorageIPSearchPrinterForStep3();
                }

                this.IsPopupNeeded = result != ViewProcessResult.Success;
                return result;
            };
        }

        /// <summary>
        /// Searches again (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor SearchAgainCommand { get; set; }

        /// <summary>
        /// Shows the popup of a printer that does not answer (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowSearchAgainPopupCommand { get; set; }

        /// <summary>
        /// Whether the printer did not answer.
        /// </summary>
        public bool IsPopupNeeded
        {
            get => this.isPopupNeeded;
            set => this.SetProperty(ref this.isPopupNeeded, value);
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.IsPopupNeeded)
            {
                this.ShowSearchAgainPopupCommand?.Execute();
            }
            else
            {
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
