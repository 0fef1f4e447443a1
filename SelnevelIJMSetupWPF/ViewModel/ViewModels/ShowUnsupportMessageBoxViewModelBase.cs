using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of the unsupported-printer message; UsWCKeyPushInstructionViewModel reads its static UnSupportDeviceIDList.
    /// </summary>
    public abstract class ShowUnsupportMessageBoxViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        protected ShowUnsupportMessageBoxViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        private static readonly List<object> UnsupportedPrinters = new List<object>();

        /// <summary>
        /// The unsupported printers detected, the last one last: UpdateByFunc adds the one given.
        /// </summary>
        public static UsageInfo UnSupportDeviceIDList { get; set; } = new UsageInfo(printer =>
        {
            UnsupportedPrinters.Add(printer);
            return UnsupportedPrinters;
        }, nameof(UnSupportDeviceIDList));
    }
}
