using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-12-2".
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SmartGSViaUsbDownloadViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SmartGSViaUsbDownloadViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
