using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-4-1", wrapped by UsSearchWirelessPrinterFailViewModel: the printer was not found
    /// on the network. Next leads to the manual on setting up the printer's network, the other connection command
    /// to the choice of connection; leaving the connection menu is asked first, and OK ends the setup.
    /// </summary>
    public class SearchWirelessPrinterFailViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SearchWirelessPrinterFailViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.NextButtonCommand = this.DefaultNextButtonCommand;
            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
            this.ShowMessageBoxCommand = this.RegisterCommand(
                () => this.ShowMessageBox(MessageBoxType.LeaveConnectionMenu),
                nameof(this.ShowMessageBoxCommand),
                ViewCommandType.Message);
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(this.CloseWindow, nameof(this.InnerMessageBoxOkCommand));
        }

        /// <summary>
        /// The Next button.
        /// </summary>
        public CommandExecutor NextButtonCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        /// <summary>
        /// Asks whether to leave the connection menu.
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }
    }
}
