/*
 * A setup page with one command, AddPrinterCommand. The command enables the Next button and then
 * asks the driver setup use case, obtained through ExtractAppUseCase at construction, to open the
 * add printers and scanners settings together with the web manual.
 */
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
#pragma warning disable 1591

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    public class OpenPrinterAndScannerViewModel : USetupViewModelBase
    {
        private readonly IUSetupDriverSetupUseCase uSetupDriverSetupUseCase;

        private bool isNextButtonEnable;

        public OpenPrinterAndScannerViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.uSetupDriverSetupUseCase = this.ExtractAppUseCase<IUSetupDriverSetupUseCase>();

            this.AddPrinterCommand = this.RegisterCommand(() =>
            {
                // Next is enabled as soon as the command runs, before the use case call returns.
                this.IsNextButtonEnable = true;
                this.uSetupDriverSetupUseCase.OpenAddPrintersAndScannersAndWebManual();
            }, nameof(this.AddPrinterCommand), ViewCommandType.Navigate);

        }

        public CommandExecutor AddPrinterCommand { get; set; }

        public bool IsNextButtonEnable
        {
            get => this.isNextButtonEnable;
            // SetViewStateProperty writes through the backing field by reference; the view reads
            // this flag to enable the Next button.
            set => this.SetViewStateProperty(ref this.isNextButtonEnable, value);
        }


    }
}
