using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-8": the printer set up by cableless setup was found on the PC's network, and
    /// is marked so and kept as found there for the setup's later steps; Next goes on with it.
    /// </summary>
    public class CLSConnectionSuccessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSConnectionSuccessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                connectionUseCase.SetClsSuccessOrFailureToTarget(true);
                connectionUseCase.SaveStorageIPSearchPrinterForStep3();
                return ViewProcessResult.Success;
            };
        }
    }
}
