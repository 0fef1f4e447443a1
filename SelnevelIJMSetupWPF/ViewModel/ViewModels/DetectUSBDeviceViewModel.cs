using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-6-2": the printer is found on USB. It keeps the printer's USB connection as
    /// the one the driver is installed for, then goes on by itself.
    /// </summary>
    public class DetectUSBDeviceViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public DetectUSBDeviceViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                connectionUseCase.SaveStorageUsbPrinterForStep3();
                return ViewProcessResult.Success;
            };
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.AutoNavigateCommand.Execute();
        }
    }
}
