using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-7": cableless setup given up on "2-7-1", the PC leaves the printer's network
    /// for its own; then the screen goes on by itself.
    /// </summary>
    public class CLSDisconnectViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSDisconnectViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.DisconnectClsAndReconnectAp();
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
