using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-10": guides the print head alignment the printer's first setup asks for;
    /// its next button ends the setup.
    /// </summary>
    public class HeadAlignmentGuideViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public HeadAlignmentGuideViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }
    }
}
