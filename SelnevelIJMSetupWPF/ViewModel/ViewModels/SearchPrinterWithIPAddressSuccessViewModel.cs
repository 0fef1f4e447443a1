using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-9-5": tells that the printer was found at the address entered; Next goes on.
    /// </summary>
    public class SearchPrinterWithIPAddressSuccessViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchPrinterWithIPAddressSuccessViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
