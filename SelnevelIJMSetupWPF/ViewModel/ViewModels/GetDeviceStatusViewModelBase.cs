using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// Base of the initial setup screens that ask the printer something in their startup and go on by
    /// themselves; the startup's result decides where.
    /// </summary>
    public abstract class GetDeviceStatusViewModelBase : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        protected GetDeviceStatusViewModelBase(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            InitialSetupUseCase = ExtractAppUseCase<IMSetupInitialSetupUseCase>();
        }

        protected IMSetupInitialSetupUseCase InitialSetupUseCase { get; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (!IsStartupCancelledOrDisposed())
            {
                AutoNavigateCommand.Execute();
            }
        }
    }
}
