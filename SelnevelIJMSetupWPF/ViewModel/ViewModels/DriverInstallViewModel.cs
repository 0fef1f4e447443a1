using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-2-1", wrapped by UsDriverInstallViewModel: installs the downloaded printer
    /// driver for the target printer. Installed, it goes on by itself with whether the printer has to be searched
    /// for on the network before its queue is made; a failed install shows the install error popup.
    /// </summary>
    public class DriverInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private PrinterCategory isPrinterCategory;

        private int progress;

        private ViewProcessResult installResult;

        public DriverInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var driverSetupUseCase = this.ExtractAppUseCase<IMSetupDriverSetupUseCase>();
            this.StartupProcess = () =>
            {
                this.IsPrinterCategory = driverSetupUseCase.PrinterCategory;
                this.installResult = driverSetupUseCase.InstallDriver();
                if (this.installResult == ViewProcessResult.Success)
                {
                    this.Progress = 100;
                }

                return this.installResult;
            };
            this.PreAutoNavigateProcess = () => new object[] { this.installResult, driverSetupUseCase.IsNeedSearchForExistenceCheck() };
        }

        /// <summary>
        /// Multi-function or single-function printer, by the driver installed.
        /// </summary>
        public PrinterCategory IsPrinterCategory
        {
            get => this.isPrinterCategory;
            set => this.SetProperty(ref this.isPrinterCategory, value);
        }

        /// <summary>
        /// The install's progress in percent.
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
            if (this.installResult == ViewProcessResult.Success)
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
