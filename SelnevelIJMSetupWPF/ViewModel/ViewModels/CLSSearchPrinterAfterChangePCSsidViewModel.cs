using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-14": the printer is looked for on the network the PC joined for a while, and
    /// the PC's internet connection there is checked. Found, the user chooses to keep the PC on that network
    /// (Continue) or to go back to its own (ReturnToOriginalSsid); not found, the screen goes on by itself to
    /// going back.
    /// </summary>
    public class CLSSearchPrinterAfterChangePCSsidViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private ViewProcessResult searchResult;

        private bool isInternetEnabled;

        public CLSSearchPrinterAfterChangePCSsidViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // Success: found, with the internet; Failure: found, without it; Cancel: not found.
            this.StartupProcess = () =>
            {
                this.searchResult = connectionUseCase.SearchTargetCLSPrinterAndCheckInternet();
                this.IsInternetEnabled = this.searchResult == ViewProcessResult.Success;
                return this.searchResult;
            };

            this.ContinueCommand = this.RegisterCommand(this.GoToNext, nameof(this.ContinueCommand), ViewCommandType.Next);
            this.ReturnToOriginalSsidCommand = this.RegisterCommand(this.GoToNext, nameof(this.ReturnToOriginalSsidCommand), ViewCommandType.Forward);
        }

        public CommandExecutor ContinueCommand { get; set; }

        public CommandExecutor ReturnToOriginalSsidCommand { get; set; }

        /// <summary>
        /// Whether the PC reaches the internet on the network it joined.
        /// </summary>
        public bool IsInternetEnabled
        {
            get => this.isInternetEnabled;
            set => this.SetProperty(ref this.isInternetEnabled, value);
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (!this.IsStartupCancelledOrDisposed() && this.searchResult == ViewProcessResult.Cancel)
            {
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
