using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-5-4": the second notice of an error that stops the printer's setup, with a box
    /// to go on regardless; its next button gives the box's state (true: ticked).
    /// </summary>
    public class ArrivalErrorNotifySecondViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private bool isSkipNotifyError;

        public ArrivalErrorNotifySecondViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            SupportCode = ExtractAppUseCase<IMSetupInitialSetupUseCase>().GetCurrentSupportCode();
            PreNextProcess = () => IsSkipNotifyError;
        }

        /// <summary>
        /// The support code of the printer's error.
        /// </summary>
        public string SupportCode { get; }

        /// <summary>
        /// Whether the setup goes on without the printer's error resolved.
        /// </summary>
        public bool IsSkipNotifyError { get => isSkipNotifyError; set => SetProperty(ref isSkipNotifyError, value); }
    }
}
