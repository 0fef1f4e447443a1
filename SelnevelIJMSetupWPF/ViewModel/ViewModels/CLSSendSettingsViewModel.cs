using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "2-7-5", subclassed by CLSSendSettingsForNonAdminUserViewModel ("2-7u-9"): the
    /// settings of the access point chosen go to the printer in cableless setup mode, then the screen goes on by
    /// itself. Its startup result is an array whose first element is the result of the sending.
    /// </summary>
    public class CLSSendSettingsViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CLSSendSettingsViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            var connectionUseCase = this.ExtractAppUseCase<IMSetupConnectionUseCase>();
            this.StartupProcess = () => new object[] { connectionUseCase.SendApInfoToPrinter() };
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
