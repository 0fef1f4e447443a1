using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-5-12", subclassed by UsInductionLocationServiceWithoutDesktopViewModel ("2-5u-3"):
    /// asks to turn the location service on before cableless setup. The setting command opens the Windows setting
    /// and enables Next; Next looks at the service again and records <see cref="InnerNextLocationServiceOnCommand"/>
    /// or <see cref="InnerNextLocationServiceOffCommand"/>. The startup gives whether the target printer is known,
    /// for the other connection command.
    /// </summary>
    public class InductionLocationServiceViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private bool isNextButtonEnable;

        public InductionLocationServiceViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.TargetPrinter != null;

            this.LocationServiceSettingCommand = this.RegisterCommand(
                () =>
                {
                    this.IsNextButtonEnable = true;
                    connectionUseCase.OpenLocationService();
                },
                nameof(this.LocationServiceSettingCommand),
                ViewCommandType.Un_requisite);

            this.InnerNextLocationServiceOnCommand = this.RegisterInnerCommand(() => { }, nameof(this.InnerNextLocationServiceOnCommand), ViewCommandType.Next);
            this.InnerNextLocationServiceOffCommand = this.RegisterInnerCommand(() => { }, nameof(this.InnerNextLocationServiceOffCommand), ViewCommandType.Next);
            this.PreNextProcess = () =>
            {
                var isOn = !connectionUseCase.IsDeniedLocationService();
                (isOn ? this.InnerNextLocationServiceOnCommand : this.InnerNextLocationServiceOffCommand).Execute();
                return isOn;
            };

            this.OtherConnectIFCommand = this.RegisterCommand(this.GoToNext, nameof(this.OtherConnectIFCommand), ViewCommandType.Forward);
        }

        /// <summary>
        /// Whether Next can be pressed: once the setting has been opened.
        /// </summary>
        public bool IsNextButtonEnable
        {
            get => this.isNextButtonEnable;
            set => this.SetViewStateProperty(ref this.isNextButtonEnable, value);
        }

        /// <summary>
        /// Opens the location service setting of Windows.
        /// </summary>
        public CommandExecutor LocationServiceSettingCommand { get; set; }

        /// <summary>
        /// Recorded when Next goes on with the location service on.
        /// </summary>
        public CommandExecutor InnerNextLocationServiceOnCommand { get; set; }

        /// <summary>
        /// Recorded when Next goes on with the location service still off.
        /// </summary>
        public CommandExecutor InnerNextLocationServiceOffCommand { get; set; }

        public CommandExecutor OtherConnectIFCommand { get; set; }
    }
}
