using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-10-2", wrapped by UsConnectionCheckForUSBPrinterViewModel: checks that the
    /// target printer answers on USB. Its result is the check's result with whether a supported printer was found.
    /// </summary>
    public class ConnectionCheckForUSBPrinterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private bool isDetectedSupportPrinter;

        public ConnectionCheckForUSBPrinterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var result = connectionUseCase.SearchTargetUsbPrinter();
                this.IsDetectedSupportPrinter = result == ViewProcessResult.Success && !connectionUseCase.TargetPrinter.IsUnsupported;
                return new object[] { result, this.IsDetectedSupportPrinter };
            };
        }

        public bool IsDetectedSupportPrinter
        {
            get => this.isDetectedSupportPrinter;
            set => this.SetProperty(ref this.isDetectedSupportPrinter, value);
        }
    }
}
