using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-1-2", wrapped by UsUniqueProductsDLCancelingViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class UniqueProductsDLCancelingViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public UniqueProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ShowCanceledPopupCommand { get; set; }
    }
}
