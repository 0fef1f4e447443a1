using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-12", subclassed by UsInductionLocationServiceWithoutDesktopViewModel ("2-5u-3").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class InductionLocationServiceViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public InductionLocationServiceViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
