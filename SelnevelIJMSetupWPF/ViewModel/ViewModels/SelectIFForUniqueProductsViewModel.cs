using System.Collections.Generic;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-1": the choice of connection for the target printer, offered in
    /// <see cref="SupportIFList"/>. Wi-Fi to a printer found in cableless setup mode is first confirmed in the
    /// popup (Connect sets it up cableless). The startup looks at the printer and this PC for the route after
    /// Wi-Fi or wired LAN: [0] the printer is on the Wi-Fi network, [1] Wi-Fi was chosen for it, [2] this PC has a
    /// Wi-Fi adapter, [3] to [5] and [7] as <see cref="SelectIFForCommonProductsViewModel.CheckConnectionMethod"/>,
    /// [6] the key of the PC's Wi-Fi network is known.
    /// </summary>
    public class SelectIFForUniqueProductsViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupConnectionUseCase connectionUseCase;

        public SelectIFForUniqueProductsViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () =>
            {
                var method = SelectIFForCommonProductsViewModel.CheckConnectionMethod(this.connectionUseCase);
                var printer = this.connectionUseCase.TargetPrinter;
                return new object[]
                {
                    printer?.IsWifiInfraConnected == true,
                    this.connectionUseCase.SelectedIF == ConnectAllIF.BasicWifi,
                    this.connectionUseCase.LatestWifiNicState != WifiNicState.None,
                    method[0],
                    method[1],
                    method[2],
                    this.connectionUseCase.ApConnectedBeforeCls != null,
                    method[3],
                };
            };

            this.SelectWifiIfInnerCommand = this.RegisterCommand(this.GoToNext, nameof(this.SelectWifiIfInnerCommand), ViewCommandType.Next);
            this.SelectWiredIfInnerCommand = this.RegisterCommand(this.GoToNext, nameof(this.SelectWiredIfInnerCommand), ViewCommandType.Next);
            this.ShowCofirmPopupCommand = this.RegisterCommand(() => this.ShowPopupDialog(PopupType.CLSConfirmConnectPopup), nameof(this.ShowCofirmPopupCommand), ViewCommandType.ShowPopup);
            this.ConnectCommand = this.RegisterCommand(this.GoToNext, nameof(this.ConnectCommand), ViewCommandType.ParameterLess);
            this.OtherConnectIFInPopupCommand = this.RegisterCommand(this.HidePopupDialog, nameof(this.OtherConnectIFInPopupCommand), ViewCommandType.ParameterLess);

            var isClsPrinter = this.connectionUseCase.TargetPrinter?.IsDetectedAsClsPrinter == true;
            this.SupportIFList = new List<SupportIF>
            {
                new SupportIF(nameof(ConnectAllIF.BasicWifi), isClsPrinter ? this.ShowCofirmPopupCommand : this.SelectWifiIfInnerCommand),
                new SupportIF(nameof(ConnectAllIF.Wired), this.SelectWiredIfInnerCommand),
                new SupportIF(nameof(ConnectAllIF.Usb), this.InnerGotoNextCommand),
            };
            this.TargetClsPrinterName = this.connectionUseCase.TargetPrinter?.DeviceID;
            this.TargetClsSerialNum = this.connectionUseCase.TargetPrinter?.SerialNumberForView;
        }

        /// <summary>
        /// The ways of connection offered, each with its command; USB is <see cref="ViewModelBase.InnerGotoNextCommand"/>.
        /// </summary>
        public List<SupportIF> SupportIFList { get; }

        public CommandExecutor SelectWifiIfInnerCommand { get; set; }

        public CommandExecutor SelectWiredIfInnerCommand { get; set; }

        /// <summary>
        /// Shows the popup that confirms cableless setup of the printer.
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand { get; set; }

        /// <summary>
        /// Connect in the popup: the printer is set up cableless.
        /// </summary>
        public CommandExecutor ConnectCommand { get; set; }

        /// <summary>
        /// The other button of the popup: back to the choice.
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand { get; set; }

        public string TargetClsPrinterName { get; }

        public string TargetClsSerialNum { get; }
    }
}
