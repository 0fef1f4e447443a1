using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-3-2", wrapped by UsQueueCreatingViewModel: ends the driver install (the
    /// printer's queue) and then the installer. Done, it goes on by itself; a failure shows the install error
    /// popup.
    /// </summary>
    public class QueueCreatingViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private int progress;

        private ViewProcessResult queueResult;

        public QueueCreatingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var driverSetupUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();
            this.StartupProcess = () =>
            {
                this.queueResult = driverSetupUseCase.AfterInstallDriver();
                driverSetupUseCase.TerminateInstaller();
                if (this.queueResult == ViewProcessResult.Success)
                {
                    this.Progress = 100;
                }

                return this.queueResult;
            };
        }

        /// <summary>
        /// The progress in percent.
        /// </summary>
        public int Progress
        {
            get => this.progress;
            set => this.SetProperty(ref this.progress, value);
        }

        /// <summary>
        /// Shows the install error popup (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.queueResult == ViewProcessResult.Success)
            {
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                this.ShowCofirmPopupCommand?.Execute();
            }
        }
    }
}
