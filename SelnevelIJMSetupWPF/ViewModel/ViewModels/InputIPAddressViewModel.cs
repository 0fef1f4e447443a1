using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-9-1": the user enters the printer's IP address or host name; Next keeps it
    /// for the search that follows (its result: the kind of address).
    /// </summary>
    public class InputIPAddressViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private string ipAddress;

        public InputIPAddressViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.PreNextProcess = () =>
            {
                connectionUseCase.SetIPSearchInfo(this.IPAddress);
                return connectionUseCase.IPSearchInfo.IpSearchType;
            };
        }

        /// <summary>
        /// The IP address or host name entered.
        /// </summary>
        public string IPAddress
        {
            get => this.ipAddress;
            set => this.SetProperty(ref this.ipAddress, value);
        }
    }
}
