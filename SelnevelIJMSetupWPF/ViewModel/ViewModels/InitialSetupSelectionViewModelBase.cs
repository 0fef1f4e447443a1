using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Base of the initial setup screens that end in the choice of the printer's setup ("2-12-1", "2-12-2",
    /// "2-12-6"): Wi-Fi setup or USB setup. A startup that goes on gives Success and the screen goes on by
    /// itself; otherwise the startup checks whether this PC can take the printer's Wi-Fi setup, as the Wi-Fi
    /// choice's navigators read it: [0] ExecuteQuickSetup when the cableless setup can run from this PC,
    /// UnsupportNic when this PC's wireless interface cannot take it, else the check's own result; [1] whether
    /// this PC is connected to a wireless network; [2] whether the user is an administrator.
    /// </summary>
    public abstract class InitialSetupSelectionViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private bool isGoingOn;

        /// <param name="hasOtherConnection">Whether the screen offers the USB cable connection and the other interfaces too.</param>
        protected InitialSetupSelectionViewModelBase(object[] objectArgs, bool hasOtherConnection)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            ConnectionUseCase = ExtractAppUseCase<IMSetupConnectionUseCase>();
            InitialSetupUseCase = ExtractAppUseCase<IMSetupInitialSetupUseCase>();

            WifiInfraSetupCommand = RegisterCommand(() => SelectIF(ConnectAllIF.BasicWifi), nameof(WifiInfraSetupCommand), ViewCommandType.Forward);
            UsbSetupCommand = RegisterCommand(() => SelectIF(ConnectAllIF.Usb), nameof(UsbSetupCommand), ViewCommandType.Forward);
            if (hasOtherConnection)
            {
                ConnectByUSBCommand = RegisterCommand(() => SelectIF(ConnectAllIF.Usb), nameof(ConnectByUSBCommand), ViewCommandType.Forward);
                OtherConnectIFCommand = RegisterCommand(GoToNext, nameof(OtherConnectIFCommand), ViewCommandType.Forward);
            }
        }

        public CommandExecutor WifiInfraSetupCommand { get; set; }

        public CommandExecutor UsbSetupCommand { get; set; }

        public CommandExecutor ConnectByUSBCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }

        protected IMSetupConnectionUseCase ConnectionUseCase { get; }

        protected IMSetupInitialSetupUseCase InitialSetupUseCase { get; }

        /// <summary>
        /// Goes on by itself when the startup said so; otherwise waits for the choice.
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (isGoingOn && !IsStartupCancelledOrDisposed())
            {
                AutoNavigateCommand.Execute();
            }
        }

        /// <summary>
        /// The startup's result: Success when the screen goes on, else the Wi-Fi setup check.
        /// </summary>
        protected object GoOnOrCheckWifiSetup(bool goOn)
        {
            isGoingOn = goOn;
            if (goOn)
            {
                return ViewProcessResult.Success;
            }

            return SelectIFForCommonProductsViewModel.CheckConnectionMethod(ConnectionUseCase);
        }

        private void SelectIF(ConnectAllIF connectIF)
        {
            ConnectionUseCase.SelectedIF = connectIF;
            GoToNext();
        }
    }
}
