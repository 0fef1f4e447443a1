using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-2": the first notice of an error that stops the printer's setup (its support
    /// code). Its next button asks the printer again (true: the error is still there); when it is, the message
    /// box "3-5-3" (DetectSMode) says the printer's setup is still not complete before the second notice.
    /// </summary>
    public class ArrivalErrorNotifyFirstViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public ArrivalErrorNotifyFirstViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var initialSetupUseCase = ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            SupportCode = initialSetupUseCase.GetCurrentSupportCode();
            PreNextProcess = () =>
            {
                var isError = initialSetupUseCase.IsNotifyDeviceError(false);
                if (isError)
                {
                    ShowMessageBox(MessageBoxType.DetectSMode);
                }

                return isError;
            };
        }

        /// <summary>
        /// The support code of the printer's error.
        /// </summary>
        public string SupportCode { get; }
    }
}
