using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-2-2", wrapped by UsCommonProductsDLCancelingViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CommonProductsDLCancelingViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CommonProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ShowCanceledPopupCommand { get; set; }
    }
}
