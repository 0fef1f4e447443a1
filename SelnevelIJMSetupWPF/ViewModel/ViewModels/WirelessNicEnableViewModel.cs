using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-1-2": this PC's Wi-Fi adapters are disabled in Windows and the screen asks to
    /// enable one; Next goes on to the printer search, which looks at the adapters again.
    /// </summary>
    public class WirelessNicEnableViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public WirelessNicEnableViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
