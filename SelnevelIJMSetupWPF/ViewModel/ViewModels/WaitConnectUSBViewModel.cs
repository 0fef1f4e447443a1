using System;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-6-1", wrapped by UsWaitConnectUSBViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class WaitConnectUSBViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public WaitConnectUSBViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public bool IsMessageboxShow { get; set; }

        public CommandExecutor ShowMessageBoxCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        public CommandExecutor OpenWebManualCommand { get; set; }

        public CommandExecutor ShowWebManualMessageBoxCommand { get; set; }

        public Action SetAppAnalyzeEvent { get; set; }

        public CommandExecutor InnerCommandForSelectCancel { get; set; }

        public CommandExecutor InnerCommandForSelectOKUnsupportedDevice { get; set; }

        public Action ActionDetectedPrinter { get; set; }

        public bool IsShowWebDlg { get; set; }
    }
}
