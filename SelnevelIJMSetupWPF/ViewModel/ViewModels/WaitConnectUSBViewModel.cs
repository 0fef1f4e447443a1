using System;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Base.Keys;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-6-1", wrapped by UsWaitConnectUSBViewModel: waits until the printer is
    /// connected by USB, then goes on as <see cref="ActionDetectedPrinter"/> says. An unsupported printer is told
    /// in a message box (OK: the page on unsupported printers, and the setup ends). The user may choose another
    /// connection instead.
    /// </summary>
    public class WaitConnectUSBViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// Milliseconds between two searches of the USB printers.
        /// </summary>
        private const int SearchInterval = 1000;

        private readonly IMSetupConnectionUseCase connectionUseCase;

        private bool isMessageboxShow;

        private ViewProcessResult waitResult;

        public WaitConnectUSBViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => this.waitResult = this.WaitForUsbPrinter();

            // Whether the model is known, so that the connection is chosen among the model's.
            this.PreNextProcess = () => this.connectionUseCase.TargetPrinter != null;

            this.OtherConnectIFCommand = this.RegisterCommand(() =>
            {
                this.OnStartupCancelToken?.Cancel();
                ActivityHistory.AddProcess(new ViewProcess(ViewProcessKeys.PreNextProcess, this.PreNextProcess()), this.Activity);
                this.GoToNext();
            }, "OtherConnectIFCommand", ViewCommandType.Navigate);

            this.OpenWebManualCommand = this.RegisterCommand(
                () => this.connectionUseCase.OpenWebViaBrowser(WebManualType.WiredWarning), "OpenWebManualCommand", ViewCommandType.OpenWebManual);

            this.ShowMessageBoxCommand = this.RegisterCommand(() =>
            {
                this.IsMessageboxShow = true;
                this.ShowMessageBox(MessageBoxType.ConfirmConnectUsbPrinter);
                this.IsMessageboxShow = false;
            }, "ShowMessageBoxCommand", ViewCommandType.Message);

            this.InnerCommandForSelectOKUnsupportedDevice = this.RegisterInnerCommand(() =>
            {
                this.connectionUseCase.OpenWebViaBrowser(WebManualType.Unsupported);
                this.CloseWindow();
            }, "InnerCommandForSelectOKUnsupportedDevice");

            // Cancel: waits for another printer.
            this.InnerCommandForSelectCancel = this.RegisterInnerCommand(async () =>
            {
                await WaitForOnNavigatedAsync(this.RunStartupProcessAsync()).ConfigureAwait(false);
                this.OnWaitEnded();
            }, "InnerCommandForSelectCancel");
            this.InnerMessageBoxOkCommand = this.InnerCommandForSelectOKUnsupportedDevice;
            this.InnerMessageBoxCancelCommand = this.InnerCommandForSelectCancel;
        }

        /// <summary>
        /// Whether the message box on an unsupported printer is shown (the wait for a printer pauses).
        /// </summary>
        public bool IsMessageboxShow
        {
            get => this.isMessageboxShow;
            set => this.SetProperty(ref this.isMessageboxShow, value);
        }

        public CommandExecutor ShowMessageBoxCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }

        public CommandExecutor ShowWebManualMessageBoxCommand { get; set; }

        /// <summary>
        /// Sends the analytics event of an unsupported printer (given by the screen that wraps this one).
        /// </summary>
        public Action SetAppAnalyzeEvent { get; set; }

        public CommandExecutor InnerCommandForSelectCancel { get; set; }

        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice { get; set; }

        /// <summary>
        /// What follows the detection of a supported printer (given by the screen that wraps this one); without
        /// one, the screen goes on by itself.
        /// </summary>
        public Action ActionDetectedPrinter { get; set; }

        public bool IsShowWebDlg { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.OnWaitEnded();
        }

        /// <summary>
        /// Searches the USB printers until one is the target printer (the first one when there is none yet), or
        /// the wait is cancelled.
        /// </summary>
        private ViewProcessResult WaitForUsbPrinter()
        {
            while (!this.IsStartupCancelledOrDisposed())
            {
                if (this.connectionUseCase.SearchUsbPrinters() == ViewProcessResult.Success && this.connectionUseCase.SetTargetPrinterAsUsb())
                {
                    return ViewProcessResult.Success;
                }

                this.OnStartupCancelToken?.Token.WaitHandle.WaitOne(SearchInterval);
            }

            return ViewProcessResult.Cancel;
        }

        private void OnWaitEnded()
        {
            if (this.waitResult != ViewProcessResult.Success)
            {
                return;
            }

            if (this.connectionUseCase.TargetPrinter.IsUnsupported)
            {
                this.SetAppAnalyzeEvent?.Invoke();
                this.ShowMessageBoxCommand.Execute();
            }
            else if (this.ActionDetectedPrinter != null)
            {
                this.ActionDetectedPrinter();
            }
            else
            {
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
