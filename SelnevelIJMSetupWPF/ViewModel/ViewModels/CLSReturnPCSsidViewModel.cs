using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-16": the PC goes back from the network it joined for a while to its own; then
    /// the screen goes on by itself.
    /// </summary>
    public class CLSReturnPCSsidViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSReturnPCSsidViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => connectionUseCase.ReturnPCSsidToOriginalInCls();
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
