using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-5-3", wrapped by UsCheckLocationServiceViewModel, which gives the check of the
    /// location service and goes on by itself; this one lends it the framework's commands.
    /// </summary>
    public class CheckLocationServiceViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CheckLocationServiceViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
