using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-10-3": tells that the target printer answers on the network; Next goes on.
    /// </summary>
    public class ConnectionCheckForNWPrinterSuccessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public ConnectionCheckForNWPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
