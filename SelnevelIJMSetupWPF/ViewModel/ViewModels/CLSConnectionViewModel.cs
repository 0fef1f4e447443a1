using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-1", wrapped by UsCLSConnectionViewModel: the PC connects to the printer in
    /// cableless setup mode, which searches the access points around it; the access point the settings go to is
    /// the one this PC is on when the printer sees it and its password is in the PC's profile, else the one the
    /// user chooses from the list and gives the password of.
    /// </summary>
    public class CLSConnectionViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupConnectionUseCase connectionUseCase;

        private ViewProcessResult startupResult;

        private ObservableCollection<IMSetupAccessPoint> detectedAccessPoints;

        private IMSetupAccessPoint selectedAccessPoint;

        private SelectSsidErrorState errorState;

        private string apPassword;

        private bool isCheckingPassword;

        private bool isPasswordBoxEnable;

        private bool isInputPasswordNextButtonEnable;

        private bool isSelectSSIDNextButtonEnable;

        public CLSConnectionViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();

            // Success: the printer searched the access points and one has to be chosen (or its password given);
            // AutoGoNext: the access point this PC is on was connected with the password of the PC's profile,
            // so the settings can be sent at once; Failure: the printer was not connected.
            this.StartupProcess = () =>
            {
                this.startupResult = this.ConnectAndSearchAccessPoints();
                return this.startupResult;
            };

            // The printer sees the access point this PC is on: it is chosen, and its password is asked for.
            this.ActionAtApSearchSuccess = () =>
            {
                this.SelectedAccessPoint = this.connectionUseCase.ApsDetectedByPrinter.Find(ap => ap.Ssid == this.connectionUseCase.ApConnectedBeforeCls?.Ssid);
                this.ShowInputPasswordPopup();
            };

            this.SetAppAnalyzeEvent = () => CrossModelHandler.CollectAndSendGaEvent(
                this.IsSelectSSID.Value as bool? == true ? ViewModelConstants.Eventname_cls_ssidselect : ViewModelConstants.Eventname_cls_ssidselectskip);
            this.SetAppAnalyzePopupEvent = () => CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);

            this.SelectSSIDNextButtonCommand = this.RegisterCommand(() =>
            {
                this.IsSelectSSID.UpdateByValue(true);
                this.SetAppAnalyzeEvent();
                this.ShowInputPasswordPopup();
            }, nameof(this.SelectSSIDNextButtonCommand), ViewCommandType.ShowPopup);

            this.InputPasswordNextButtonCommand = this.RegisterCommand(this.PasswordPopupNextProcess, nameof(this.InputPasswordNextButtonCommand), ViewCommandType.InnerGoTo);

            this.BackToSSIDSelectionButtonCommand = this.RegisterCommand(() =>
            {
                this.IsPushNextInputPassword.UpdateByValue(false);
                this.HidePopupDialog();
            }, nameof(this.BackToSSIDSelectionButtonCommand), ViewCommandType.Dialog);

            // None of the access points: the printer is let go, and the setup goes on another way.
            this.OtherSelectionButtonCommand = this.RegisterCommand(() =>
            {
                this.IsSelectSSID.UpdateByValue(false);
                this.SetAppAnalyzeEvent();
                this.GoToNext();
            }, nameof(this.OtherSelectionButtonCommand), ViewCommandType.GoToNext);

            this.InnerGotoClsFailCommand = this.RegisterInnerCommand(this.GoToNext, nameof(this.InnerGotoClsFailCommand));
        }

        public CommandExecutor OtherSelectionButtonCommand { get; set; }

        public CommandExecutor SelectSSIDNextButtonCommand { get; set; }

        public CommandExecutor InputPasswordNextButtonCommand { get; set; }

        public CommandExecutor BackToSSIDSelectionButtonCommand { get; set; }

        public CommandExecutor InnerGotoClsFailCommand { get; set; }

        /// <summary>
        /// The access points the printer found.
        /// </summary>
        public ObservableCollection<IMSetupAccessPoint> DetectedAccessPoints
        {
            get => this.detectedAccessPoints;
            set => this.SetProperty(ref this.detectedAccessPoints, value);
        }

        public IMSetupAccessPoint SelectedAccessPoint
        {
            get => this.selectedAccessPoint;
            set
            {
                if (this.SetProperty(ref this.selectedAccessPoint, value))
                {
                    this.IsSelectSSIDNextButtonEnable = value != null;
                }
            }
        }

        /// <summary>
        /// Why the password given was not taken: Security (the password), Other (the access point is not seen).
        /// </summary>
        public SelectSsidErrorState ErrorState
        {
            get => this.errorState;
            set => this.SetProperty(ref this.errorState, value);
        }

        public string ApPassword
        {
            get => this.apPassword;
            set
            {
                this.SetProperty(ref this.apPassword, value);
                this.IsInputPasswordNextButtonEnable = this.SelectedAccessPoint?.Authentication == ApPassAuth.AUTH_NONE || !string.IsNullOrEmpty(value);
            }
        }

        public bool IsCheckingPassword
        {
            get => this.isCheckingPassword;
            set => this.SetViewStateProperty(ref this.isCheckingPassword, value);
        }

        /// <summary>
        /// Whether the access point chosen needs a password.
        /// </summary>
        public bool IsPasswordBoxEnable
        {
            get => this.isPasswordBoxEnable;
            set => this.SetViewStateProperty(ref this.isPasswordBoxEnable, value);
        }

        public bool IsInputPasswordNextButtonEnable
        {
            get => this.isInputPasswordNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isInputPasswordNextButtonEnable, value);
        }

        public bool IsSelectSSIDNextButtonEnable
        {
            get => this.isSelectSSIDNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isSelectSSIDNextButtonEnable, value);
        }

        public Action SetAppAnalyzeEvent { get; set; }

        public Action SetAppAnalyzePopupEvent { get; set; }

        public IUsageInfo IsPushNextInputPassword { get; set; } = new UsageInfo(nameof(IsPushNextInputPassword));

        public IUsageInfo IsSelectSSID { get; set; } = new UsageInfo(nameof(IsSelectSSID));

        public IUsageInfo SsidCheck { get; set; } = new UsageInfo(nameof(SsidCheck));

        public IUsageInfo SelectSsidEncrypt { get; set; } = new UsageInfo(nameof(SelectSsidEncrypt));

        public IUsageInfo SelectSsidSignal { get; set; } = new UsageInfo(nameof(SelectSsidSignal));

        /// <summary>
        /// Run when the printer found the access point this PC is on, but its password is still needed.
        /// </summary>
        public Action ActionAtApSearchSuccess { get; set; }

        /// <summary>
        /// Checks the access point chosen and the password given, then connects the PC to the printer again:
        /// the settings are sent next, or cableless setup failed. A password not taken keeps the popup, with why.
        /// </summary>
        public void PasswordPopupNextProcess()
        {
            var accessPoint = this.SelectedAccessPoint;
            this.IsPushNextInputPassword.UpdateByValue(true);
            this.IsCheckingPassword = true;
            try
            {
                var checkResult = this.CheckPassword(accessPoint);
                this.SsidCheck.UpdateByValue(checkResult);
                this.SetAppAnalyzePopupEvent();
                if (checkResult != InputPaswordCheckResult.SuccessConnect && checkResult != InputPaswordCheckResult.NotNeedInputPassword)
                {
                    this.ErrorState = checkResult == InputPaswordCheckResult.NotDetectSSID ? SelectSsidErrorState.Other : SelectSsidErrorState.Security;
                    return;
                }

                if (this.connectionUseCase.ConnectApToCLSPrinter())
                {
                    this.connectionUseCase.ApSelectedForCls = accessPoint;
                    this.InnerGotoNextCommand.Execute();
                }
                else
                {
                    this.InnerGotoClsFailCommand.Execute();
                }
            }
            finally
            {
                this.IsCheckingPassword = false;
            }
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.IsStartupCancelledOrDisposed())
            {
                return;
            }

            switch (this.startupResult)
            {
                case ViewProcessResult.AutoGoNext:
                    this.InnerGotoNextCommand.Execute();
                    break;
                case ViewProcessResult.Success:
                    if (this.connectionUseCase.HasDetectedTargetApByPrinter)
                    {
                        this.ActionAtApSearchSuccess();
                    }
                    else if (this.connectionUseCase.ApConnectedBeforeCls == null)
                    {
                        // This PC is on no wireless network: one of the list is chosen.
                        this.ShowPopupDialog(PopupType.SelectSsidNotConnectedPopup);
                    }
                    else if (this.connectionUseCase.IsMismatchFrequency)
                    {
                        // This PC's network is on a band the printer does not use: one of the list is chosen.
                        this.ShowPopupDialog(PopupType.SelectSsid5GHzPopup);
                    }

                    break;
                default:
                    this.AutoNavigateCommand.Execute();
                    break;
            }
        }

        private ViewProcessResult ConnectAndSearchAccessPoints()
        {
            if (this.connectionUseCase.ConnectAndApSearchByPrinter() != ViewProcessResult.Success)
            {
                return ViewProcessResult.Failure;
            }

            this.DetectedAccessPoints = new ObservableCollection<IMSetupAccessPoint>(this.connectionUseCase.ApsDetectedByPrinter);
            var accessPoint = this.connectionUseCase.ApsDetectedByPrinter.Find(ap => ap.Ssid == this.connectionUseCase.ApConnectedBeforeCls?.Ssid);
            if (!this.connectionUseCase.HasDetectedTargetApByPrinter || accessPoint == null
                || this.connectionUseCase.ConnectApForAutoPasswordCheck(accessPoint, out var password) != ViewProcessResult.Success)
            {
                return ViewProcessResult.Success;
            }

            accessPoint.EnteredPassword = password;
            if (!this.connectionUseCase.ConnectApToCLSPrinter())
            {
                return ViewProcessResult.Failure;
            }

            this.connectionUseCase.ApSelectedForCls = accessPoint;
            return ViewProcessResult.AutoGoNext;
        }

        private InputPaswordCheckResult CheckPassword(IMSetupAccessPoint accessPoint)
        {
            if (this.connectionUseCase.SearchSelectedSsid(accessPoint) != ViewProcessResult.Success)
            {
                return InputPaswordCheckResult.NotDetectSSID;
            }

            if (accessPoint.Authentication == ApPassAuth.AUTH_NONE)
            {
                return InputPaswordCheckResult.NotNeedInputPassword;
            }

            if (string.IsNullOrEmpty(this.ApPassword))
            {
                return InputPaswordCheckResult.PasswordNotInput;
            }

            if (!this.connectionUseCase.CheckPasswordFormat(accessPoint, this.ApPassword))
            {
                return InputPaswordCheckResult.PasswordFormatError;
            }

            if (this.connectionUseCase.ConnectApForPasswordCheck(accessPoint, this.ApPassword) != ViewProcessResult.Success)
            {
                return InputPaswordCheckResult.PasswordError;
            }

            // The settings sent to the printer carry the password given.
            accessPoint.EnteredPassword = this.ApPassword;
            return InputPaswordCheckResult.SuccessConnect;
        }

        private void ShowInputPasswordPopup()
        {
            this.ErrorState = SelectSsidErrorState.NONE;
            this.IsPasswordBoxEnable = this.SelectedAccessPoint.Authentication != ApPassAuth.AUTH_NONE;
            this.IsInputPasswordNextButtonEnable = !this.IsPasswordBoxEnable || !string.IsNullOrEmpty(this.ApPassword);
            this.SelectSsidEncrypt.UpdateByValue(this.SelectedAccessPoint.Authentication);
            this.SelectSsidSignal.UpdateByValue(this.SelectedAccessPoint.SignalLevel);
            this.ShowPopupDialog(PopupType.InputPasswordPopup);
        }
    }
}
