using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-4-8", wrapped by UsEspInstallViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class EspInstallViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public EspInstallViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
