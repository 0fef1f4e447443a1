using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-17": the PC stays on the network the printer was set to, joining it with a
    /// profile of its own; then the screen goes on by itself.
    /// </summary>
    public class CLSConnectWithWifiProfileViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSConnectWithWifiProfileViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.ReConnectWithWifiProfileInCls();
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (!this.IsStartupCancelledOrDisposed())
            {
                this.AutoNavigateCommand.Execute();
            }
        }
    }
}
