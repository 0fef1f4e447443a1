using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-10-1".
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class GetDeviceCapabilityViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public GetDeviceCapabilityViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
