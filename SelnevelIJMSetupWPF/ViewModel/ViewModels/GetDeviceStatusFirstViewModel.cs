using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-1".
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class GetDeviceStatusFirstViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public GetDeviceStatusFirstViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
