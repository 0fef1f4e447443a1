using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-4-5", subclassed by UsSmartGSStarterViewModel ("3-4u-2"): tells that the
    /// printer's guided setup starts; its next button opens it.
    /// </summary>
    public class SmartGSStarterViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SmartGSStarterViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
