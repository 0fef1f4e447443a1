using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-13": the printer set to the access point the user chose was not found from
    /// the PC's network, so the user is asked whether the PC may join that access point for a while to look for
    /// it there. Yes (Next) joins it; No (Back) keeps the PC's network and ends cableless setup as failed.
    /// </summary>
    public class CLSChangePCSsidViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSChangePCSsidViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.PreNextProcess = () => connectionUseCase.ChangePCSsidToSelectedTemporaryInCls();
            this.DefaultBackButtonCommand = this.RegisterCommand(this.GoToNext, nameof(this.DefaultBackButtonCommand), ViewCommandType.BackOff);
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (!this.IsStartupCancelledOrDisposed())
            {
                this.ShowPopupDialog(PopupType.CheckChangePCSsidPopup);
            }
        }
    }
}
