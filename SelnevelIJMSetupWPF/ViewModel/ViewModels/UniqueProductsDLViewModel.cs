using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-1-1", wrapped by UsUniqueProductsDLViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class UniqueProductsDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public UniqueProductsDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public bool IsMarquee { get; set; }

        public ulong ProgressBarNumerator { get; set; }

        public ulong ProgressBarDenominatorFor95Parcent { get; set; }

        public CommandExecutor CancelCommand { get; set; }

        public CommandExecutor ShowErrorPopupCommand { get; set; }
    }
}
