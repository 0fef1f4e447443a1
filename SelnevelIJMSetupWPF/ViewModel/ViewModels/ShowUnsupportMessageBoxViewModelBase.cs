using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Base of the screens that tell of a printer the setup does not support. The screen shows its message while
    /// <see cref="IsMessageboxShow"/> is set: OK opens the page on unsupported printers and ends the setup, Cancel
    /// goes on to the next screen. The unsupported printers met are kept for the analytics.
    /// </summary>
    public abstract class ShowUnsupportMessageBoxViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// The unsupported printers met in this run, oldest first.
        /// </summary>
        private static readonly List<object> unsupportedPrinters = new List<object>();

        private bool isMessageboxShow;

        protected ShowUnsupportMessageBoxViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.ConnectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            this.ShowMessageBoxCommand = this.RegisterCommand(
                () =>
                {
                    foreach (var printer in this.ConnectionUseCase.DetectedAllPrinters.Where(p => p.IsUnsupported).ToList())
                    {
                        UnSupportDeviceIDList.UpdateByFunc(printer);
                    }

                    this.SetAppAnalyzeEvent?.Invoke();
                    this.IsMessageboxShow = true;
                },
                nameof(this.ShowMessageBoxCommand),
                ViewCommandType.OpenPopup);

            this.InnerCommandForSelectOKUnsupportedDevice = this.RegisterInnerCommand(
                () =>
                {
                    this.IsMessageboxShow = false;
                    this.ConnectionUseCase.OpenWebViaBrowser(WebManualType.UnsupportedPrinterInfo, false);
                    this.CloseWindow();
                },
                nameof(this.InnerCommandForSelectOKUnsupportedDevice));

            this.InnerCommandForSelectCancel = this.RegisterInnerCommand(
                () =>
                {
                    this.IsMessageboxShow = false;
                    this.GoToNext();
                },
                nameof(this.InnerCommandForSelectCancel));
        }

        /// <summary>
        /// The unsupported printers met in this run (a list of the printers, oldest first); UpdateByFunc adds one.
        /// </summary>
        public static UsageInfo UnSupportDeviceIDList { get; set; } = new UsageInfo(
            printer =>
            {
                lock (unsupportedPrinters)
                {
                    unsupportedPrinters.Add(printer);
                    return new List<object>(unsupportedPrinters);
                }
            },
            nameof(UnSupportDeviceIDList));

        /// <summary>
        /// Whether the screen shows the message on the unsupported printer.
        /// </summary>
        public bool IsMessageboxShow
        {
            get => this.isMessageboxShow;
            set => this.SetViewStateProperty(ref this.isMessageboxShow, value);
        }

        /// <summary>
        /// Shows the message on the unsupported printers found.
        /// </summary>
        public CommandExecutor ShowMessageBoxCommand { get; set; }

        /// <summary>
        /// OK in the message: the page on unsupported printers, and the end of the setup.
        /// </summary>
        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice { get; set; }

        /// <summary>
        /// Cancel in the message: on to the next screen.
        /// </summary>
        public CommandExecutor InnerCommandForSelectCancel { get; set; }

        /// <summary>
        /// Sends the analytics event of an unsupported printer, when set.
        /// </summary>
        public Action SetAppAnalyzeEvent { get; set; }

        protected IMSetupConnectionUseCase ConnectionUseCase { get; }
    }
}
