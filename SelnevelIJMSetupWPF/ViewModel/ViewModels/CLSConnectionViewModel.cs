using System;
using System.Collections.ObjectModel;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-1", wrapped by UsCLSConnectionViewModel.
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class CLSConnectionViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSConnectionViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor OtherSelectionButtonCommand { get; set; }

        public CommandExecutor SelectSSIDNextButtonCommand { get; set; }

        public CommandExecutor InputPasswordNextButtonCommand { get; set; }

        public CommandExecutor BackToSSIDSelectionButtonCommand { get; set; }

        public CommandExecutor InnerGotoClsFailCommand { get; set; }

        public ObservableCollection<IMSetupAccessPoint> DetectedAccessPoints { get; set; }

        public IMSetupAccessPoint SelectedAccessPoint { get; set; }

        public SelectSsidErrorState ErrorState { get; set; }

        public string ApPassword { get; set; }

        public bool IsCheckingPassword { get; set; }

        public bool IsInputPasswordNextButtonEnable { get; set; }

        public bool IsSelectSSIDNextButtonEnable { get; set; }

        public Action SetAppAnalyzeEvent { get; set; }

        public Action SetAppAnalyzePopupEvent { get; set; }

        public IUsageInfo IsPushNextInputPassword { get; set; }

        public IUsageInfo IsSelectSSID { get; set; }

        public IUsageInfo SsidCheck { get; set; }

        public IUsageInfo SelectSsidEncrypt { get; set; }

        public IUsageInfo SelectSsidSignal { get; set; }

        public Action ActionAtApSearchSuccess { get; set; }

        public void PasswordPopupNextProcess()
        {
        }
    }
}
