using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-2-1", wrapped by UsCommonProductsDLViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CommonProductsDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CommonProductsDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public bool IsMarquee { get; set; }

        public int CurrentProcessCount { get; set; }

        public int TotalProcessCount { get; set; }

        public CommandExecutor ShowErrorPopupCommand { get; set; }
    }
}
