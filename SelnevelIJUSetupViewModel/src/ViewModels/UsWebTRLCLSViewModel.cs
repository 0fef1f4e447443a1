using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USETUP WEB TRL View Model
    /// </summary>
    public class UsWebTRLCLSViewModel : UsSearchCLSBackgroundViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsWebTRLCLSViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs"> received from previous page </param>
        public UsWebTRLCLSViewModel(object[] objectArgs) : base(objectArgs)
        {
            // The whole startup is one detection call from the base class, and its result becomes
            // this page's result.
            this.StartupProcess = () =>
            {
                return this.DetectSpecificClsPrinter();
            };

            this.OpenWebManualCommand = this.RegisterCommand(() =>
            {
                // The flag differs from the unsupported-printer page, which passes false for its
                // manual.
                this.UsConnectionUseCase.OpenWebViaBrowser(WebManualType.MPInfo, true);
            }, nameof(this.OpenWebManualCommand), ViewCommandType.Navigate);
        }

        /// <summary>
        /// Gets or sets OpenWebManualCommand
        /// </summary>
        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
