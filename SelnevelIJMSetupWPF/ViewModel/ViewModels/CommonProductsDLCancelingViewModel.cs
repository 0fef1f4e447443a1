using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-2-2", wrapped by UsCommonProductsDLCancelingViewModel: shown once the download of the
    /// common products was cancelled, it tells so in a popup (given by the screen that wraps this one).
    /// </summary>
    public class CommonProductsDLCancelingViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public CommonProductsDLCancelingViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public CommandExecutor ShowCanceledPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            this.ShowCanceledPopupCommand?.Execute();
        }
    }
}
