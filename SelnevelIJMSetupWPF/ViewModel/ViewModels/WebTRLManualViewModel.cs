using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-8-4", and the base of the other web manual screens: the user sets the printer
    /// up by the web manual (OpenWebManualCommand), then Next looks for it on the network. The result of Next's
    /// process tells whether the printer to look for is known (true) or is to be chosen among those found.
    /// </summary>
    public class WebTRLManualViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public WebTRLManualViewModel(object[] objectArgs)
            : this(objectArgs, WebManualType.TransferCableLessFail)
        {
        }

        /// <param name="webManualType">The manual of the screen.</param>
        protected WebTRLManualViewModel(object[] objectArgs, WebManualType webManualType)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.OpenWebManualCommand = this.RegisterInnerCommand(() => connectionUseCase.OpenWebViaBrowser(webManualType), nameof(this.OpenWebManualCommand));
            this.PreNextProcess = () => connectionUseCase.TargetPrinter != null;
        }

        public CommandExecutor OpenWebManualCommand { get; set; }
    }
}
