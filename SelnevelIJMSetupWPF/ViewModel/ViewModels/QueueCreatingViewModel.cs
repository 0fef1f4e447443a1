using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-3-2", wrapped by UsQueueCreatingViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class QueueCreatingViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public QueueCreatingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public int Progress { get; set; }

        public CommandExecutor ShowCofirmPopupCommand { get; set; }
    }
}
