using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels {
	/// <summary>
	/// Wraps the base CLS connection screen and adds the flow where the printer connects to the
	/// network it was on before, asking for a password only when that network needs one.
	/// </summary>
	public class UsCLSConnectionViewModel : USetupViewModelBase<CLSConnectionViewModel> {
		private readonly IMSetupConnectionUseCase msUseCase;

		private string ssidString = string.Empty;

		public UsCLSConnectionViewModel(object[] objectArgs)
		: base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible) {

			msUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();

			// When the access point search succeeds, the network connected before CLS is
			// preselected and the password popup opens directly. If no detected access point has a
			// matching SSID, SelectedAccessPoint becomes null, and the popup is not opened.
			BaseMsViewModel.ActionAtApSearchSuccess = () => {
				SSIDString = msUseCase.ApConnectedBeforeCls?.Ssid ?? string.Empty;
				SelectedAccessPoint = msUseCase.ApsDetectedByPrinter?.Find(ap => ap.Ssid == msUseCase.ApConnectedBeforeCls?.Ssid);
				if (SelectedAccessPoint != null) {
					ShowInputPasswordPopupCommand?.Execute();
				}
			};

			var msProcess = BaseMsViewModel.StartupProcess;
			// Keeps the base startup process and also records whether it asked to go on
			// automatically. A null or non-ViewProcessResult return becomes the enum default
			// through GetValueOrDefault.
			StartupProcess = () => {
				var result = (msProcess() as ViewProcessResult?).GetValueOrDefault();
				isSuccessStartup = result == ViewProcessResult.AutoGoNext;

				return result;
			};

			ShowInputPasswordPopupCommand = RegisterCommand(() => {
				// The password box and the Next button are mutually exclusive. Next starts enabled
				// only for an open network, so a secured one needs a password typed first.
				IsPasswordBoxEnable = SelectedAccessPoint.Authentication != ApPassAuth.AUTH_NONE;
				IsInputPasswordNextButtonEnable = SelectedAccessPoint.Authentication == ApPassAuth.AUTH_NONE;
				ShowPopupDialog(USetupPopupType.InputPasswordWithoutSelectSsid);
			}, nameof(ShowInputPasswordPopupCommand), ViewCommandType.ShowPopup);

			SetAppAnalyzePopupEvent = () => {
				GetAppAnalyzePopupName();
				CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_popupview);
			};

			// The shared password step runs before the statistics event is sent, so the event
			// follows the connection attempt and the navigation it triggers.
			InputPasswordNextButtonCommand = RegisterCommand(() => {
				PasswordPopupNextProcess();
				CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_cls_select_ssid_check);
			}, nameof(InputPasswordNextButtonCommand),ViewCommandType.InnerGoTo);

			// Records that no SSID was selected before sending statistics, so the event carries
			// that value.
			OtherSelectionButtonCommand = RegisterCommand(() => {
				IsSelectSSID?.UpdateByValue(false);
				SetAppAnalyzeEvent();
				GetAppAnalyzePopupName();
				GoToNext();
			}, nameof(OtherSelectionButtonCommand), ViewCommandType.GoToNext);

			// Clears any earlier error state first, because GetAppAnalyzePopupName picks the popup
			// name from ErrorState.
			SelectSSIDNextButtonCommand = RegisterInnerCommand(() => {
				ErrorState = SelectSsidErrorState.NONE;
				IsPasswordBoxEnable = SelectedAccessPoint.Authentication != ApPassAuth.AUTH_NONE;
				IsInputPasswordNextButtonEnable = SelectedAccessPoint.Authentication == ApPassAuth.AUTH_NONE;
				SelectSsidEncrypt.UpdateByValue(SelectedAccessPoint.Authentication);
				SelectSsidSignal.UpdateByValue(SelectedAccessPoint.SignalLevel);
				IsSelectSSID?.UpdateByValue(true);
				SetAppAnalyzeEvent();
				ShowPopupDialog(USetupPopupType.InputPasswordWithoutHyperlink);
			}, nameof(SelectSSIDNextButtonCommand), ViewCommandType.ShowPopup);

			InputPasswordWithoutSelectSsidNextButtonCommand = RegisterCommand(() => {
				PasswordPopupNextProcess();
				CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_cls_inputpass);
			}, nameof(InputPasswordWithoutSelectSsidNextButtonCommand), ViewCommandType.InnerGoTo);

			// Skipping the password records that Next was not pushed. SsidCheck is set to NoInput
			// only when no value has been collected yet, so an earlier result is not overwritten.
			InputPasswordOtherSelectionButtonCommand = RegisterCommand(() => {
				IsPushNextInputPassword?.UpdateByValue(false);
				CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_cls_inputpassskip);
				if (UsageInfoCollector.ExtractUsageInfoValue("SsidCheck") == null) {
					SsidCheck.UpdateByValue(InputPaswordCheckResult.NoInput);
				}
				GetAppAnalyzePopupName();
				GoToNext();
			}, nameof(InputPasswordOtherSelectionButtonCommand), ViewCommandType.GoToNext);

		}

		/// <summary>
		/// Handle when onnavigated.
		/// </summary>
		/// <returns>Task is used to execute asynchronously</returns>
		public override async Task OnNavigatedAsync() {
			await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
		}

		/// <summary>
		/// Open networks are connected here. Secured networks are handed to the base screen's
		/// password handling.
		/// </summary>
		private void PasswordPopupNextProcess() {
			if (SelectedAccessPoint.Authentication == ApPassAuth.AUTH_NONE) {
				SsidCheck.UpdateByValue(InputPaswordCheckResult.Close);
				IsPushNextInputPassword?.UpdateByValue(true);

				SetAppAnalyzePopupEvent();

				// The connection attempt is timed so the checking indicator stays up for at least
				// WaitTimeForApPassCheck milliseconds. For example, with a 3000 ms wait and an 800
				// ms attempt, the thread sleeps 2200 ms.
				var sw = new Stopwatch();
				sw.Start();

				IsCheckingPassword = true;
				try {
					if (msUseCase.ConnectApToCLSPrinter()) {
						// The access point is stored for later screens only when the connection
						// succeeds.
						msUseCase.ApSelectedForCls = SelectedAccessPoint;
						InnerGotoNextCommand.Execute();
					} else {
						InnerGotoClsFailCommand.Execute();
					}
				}
				finally {
					var elapsedMilliSeconds = sw.ElapsedMilliseconds;
					if (elapsedMilliSeconds < ViewModelSettings.WaitTimeForApPassCheck) {
						Thread.Sleep(ViewModelSettings.WaitTimeForApPassCheck - Convert.ToInt32(elapsedMilliSeconds));
					}
					IsCheckingPassword = false;
				}
			}else {
				BaseMsViewModel.PasswordPopupNextProcess();
			}
		}

		/// <summary>
		/// Sets the popup name used in usage statistics. Whether the password popup was reached
		/// through ShowInputPasswordPopupCommand on the latest screen picks one name set, and
		/// ErrorState picks the entry. Any other ErrorState leaves the name empty.
		/// </summary>
		private void GetAppAnalyzePopupName() {
			string popupName = string.Empty;
			// LastOrDefault returns null on an empty history, so this line expects at least one
			// recorded activity.
			if (ActivityHistory.ListAllAsReadOnly().ToList().LastOrDefault().ExecutedCommandList.Exists(vc => vc.CommandName == nameof(ShowInputPasswordPopupCommand))) {
				switch (ErrorState) {
					case SelectSsidErrorState.NONE:
						popupName = "2-7u-1";
						break;
					case SelectSsidErrorState.Security:
						popupName = "2-7u-4";
						break;
					case SelectSsidErrorState.Other:
						popupName = "2-7u-3";
						break;
					default:
						break;
				}
			} else {
				switch (ErrorState) {
					case SelectSsidErrorState.NONE:
						popupName = "2-7u-5";
						break;
					case SelectSsidErrorState.Security:
						popupName = "2-7u-8";
						break;
					case SelectSsidErrorState.Other:
						popupName = "2-7u-7";
						break;
					default:
						break;
				}
			}
			ShowPopupType.UpdateByValue(popupName);
			ShowViewContentsId.UpdateByValue(popupName);
		}

		/// <summary>
		/// Property to display SSID name
		/// </summary>
		public string SSIDString {
			get => ssidString;
			set => SetProperty(ref ssidString, value, nameof(SSIDString));
		}

		/// <summary>
		/// Command to show password popup
		/// </summary>
		public CommandExecutor ShowInputPasswordPopupCommand { get; set; }

		/// <summary>
		/// Property to decide to enable or disable of password box
		/// </summary>
		public bool IsPasswordBoxEnable {
			get => isPasswordBoxEnable;
			set => SetViewStateProperty(ref isPasswordBoxEnable, value, nameof(IsPasswordBoxEnable));
		}

		/// <summary>
		/// Command to execute when selecting the Next button in InputPasswordWithoutSelectSsid popup
		/// </summary>
		public CommandExecutor InputPasswordWithoutSelectSsidNextButtonCommand { get; set; }

		/// <summary>
		/// Command to execute when selecting the Other Selection button in InputPasswordWithoutSelectSsid popup
		/// </summary>
		public CommandExecutor InputPasswordOtherSelectionButtonCommand { get; set; }

		/// <summary>
		/// Is the startup process successful
		/// </summary>
		private bool isSuccessStartup;

		/// <summary>
		/// Is the password box enable
		/// </summary>
		private bool isPasswordBoxEnable;

		/// <summary>
		/// Command for case 2-1-3 and 2-1-4, common to both current 2-3 and next 2-3
		/// </summary>
		public CommandExecutor OtherSelectionButtonCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Command for case 2-1-3 and 2-1-4, common to both current 2-3 and next 2-3
		/// </summary>
		public CommandExecutor SelectSSIDNextButtonCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Command for case 2-1-3 and 2-1-4, common to both current 2-3 and next 2-3
		/// </summary>
		public CommandExecutor InputPasswordNextButtonCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Command for case 2-1-4
		/// </summary>
		public CommandExecutor BackToSSIDSelectionButtonCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Command for case 2-1-5
		/// </summary>
		public CommandExecutor InnerGotoClsFailCommand {
			get => SyncPropertyGet<CommandExecutor>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// List of applicable access points for setting up
		/// </summary>
		public ObservableCollection<IMSetupAccessPoint> DetectedAccessPoints {
			get => SyncPropertyGet<ObservableCollection<IMSetupAccessPoint>>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Access point selected by the customer to perform setup
		/// </summary>
		public IMSetupAccessPoint SelectedAccessPoint {
			get => SyncPropertyGet<IMSetupAccessPoint>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// State of select ssid error
		/// </summary>
		public SelectSsidErrorState ErrorState {
			get => SyncPropertyGet<SelectSsidErrorState>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// This property of password which is entered by user
		/// </summary>
		public string ApPassword {
			get => SyncPropertyGet<string>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Property to check whether displaying checking password now
		/// </summary>
		public bool IsCheckingPassword {
			get => SyncPropertyGet<bool>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Setting to be allowed when the password PopUp screen of 2-3 is displayed
		/// </summary>
		public bool IsInputPasswordNextButtonEnable {
			get => SyncPropertyGet<bool>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Setting to be allowed when the SSID selection PopUp screen of 2-1-2 is displayed
		/// </summary>
		public bool IsSelectSSIDNextButtonEnable {
			get => SyncPropertyGet<bool>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Event to set app analyze info
		/// </summary>
		public Action SetAppAnalyzeEvent {
			get => SyncPropertyGet<Action>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// Event to set app analyze info for popup
		/// </summary>
		public Action SetAppAnalyzePopupEvent {
			get => SyncPropertyGet<Action>();
			set => SyncPropertySet(value);
		}

		/// <summary>
		/// IsPushNextInputPassword property
		/// </summary>
		public IUsageInfo IsPushNextInputPassword {
			get => SyncPropertyGet<IUsageInfo>();
			set => SyncPropertySet(value, nameof(IsPushNextInputPassword));
		}

		/// <summary>
		/// IsSelectSSID property
		/// </summary>
		public IUsageInfo IsSelectSSID {
			get => SyncPropertyGet<IUsageInfo>();
			set => SyncPropertySet(value, nameof(IsSelectSSID));
		}

		/// <summary>
		/// SsidCheck property
		/// </summary>
		public IUsageInfo SsidCheck {
			get => SyncPropertyGet<IUsageInfo>();
			set => SyncPropertySet(value, nameof(SsidCheck));
		}

		/// <summary>
		/// SelectSsidEncrypt property
		/// </summary>
		public IUsageInfo SelectSsidEncrypt {
			get => SyncPropertyGet<IUsageInfo>();
			set => SyncPropertySet(value, nameof(SelectSsidEncrypt));
		}

		/// <summary>
		/// SelectSsidSignal property
		/// </summary>
		public IUsageInfo SelectSsidSignal {
			get => SyncPropertyGet<IUsageInfo>();
			set => SyncPropertySet(value, nameof(SelectSsidSignal));
		}
	}
}
