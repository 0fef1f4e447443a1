using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of the unsupported-printer message; UsWCKeyPushInstructionViewModel reads its static UnSupportDeviceIDList.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public abstract class ShowUnsupportMessageBoxViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        protected ShowUnsupportMessageBoxViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public static UsageInfo UnSupportDeviceIDList { get; set; }
    }
}
