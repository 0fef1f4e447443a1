using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// UniqueProductsDL Canceling View Model
    /// </summary>
    public class UsUniqueProductsDLCancelingViewModel : USetupViewModelBase<UniqueProductsDLCancelingViewModel>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UsUniqueProductsDLCancelingViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">object parameter</param>
        public UsUniqueProductsDLCancelingViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip,  ExitButtonState.Visible)
        {
            // Shows the popup telling the user the unique-products download was cancelled.
            this.ShowCanceledPopupCommand = this.RegisterCommand(() =>
            {
                this.ShowPopupDialog(USetupPopupType.UniqueDownloadCancel);
            }, nameof(this.ShowCanceledPopupCommand), ViewCommandType.OpenPopup);

            // Retry does not rerun anything here; it moves to the next page, which is where the
            // download runs again.
            this.RetryCommand = this.RegisterCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.RetryCommand), ViewCommandType.GoToNext);

            this.InterruptSetupCommand = this.RegisterCommand(
            () => this.InterruptSetup(),
            nameof(this.InterruptSetupCommand),
            ViewCommandType.InterruptSetup);

        }

        /// <summary>
        /// Gets or sets InterruptSetupCommand
        /// </summary>
        public CommandExecutor InterruptSetupCommand { get; set; }

        /// <summary>
        /// Gets or sets RetryCommand
        /// </summary>
        public CommandExecutor RetryCommand { get; set; }

        /// <summary>
        /// Kept in the synced store so this command can be reached under its property name.
        /// </summary>
        internal CommandExecutor ShowCanceledPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>(nameof(this.ShowCanceledPopupCommand));
            set => this.SyncPropertySet(value, nameof(this.ShowCanceledPopupCommand));
        }

        /// <summary>
        /// The wrapped screen shows the cancel popup once it is navigated to.
        /// </summary>
        /// <returns>task</returns>
        public override async Task OnNavigatedAsync()
        {
            await this.BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }


    }
}
