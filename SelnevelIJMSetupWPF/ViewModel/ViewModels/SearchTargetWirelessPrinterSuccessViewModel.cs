using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-3-11": the target printer was found again on the network; Next goes on.
    /// </summary>
    public class SearchTargetWirelessPrinterSuccessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchTargetWirelessPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
