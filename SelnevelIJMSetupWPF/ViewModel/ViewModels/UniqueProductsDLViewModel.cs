using System.ComponentModel;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-1-1", wrapped by UsUniqueProductsDLViewModel: downloads what the catalogue of
    /// the target printer's model adds to the common products, with its progress by size. A finished or
    /// cancelled download goes on by itself (the route tells them apart by the result); a failed one shows the
    /// error popup.
    /// </summary>
    public class UniqueProductsDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        /// <summary>
        /// The share of the progress bar the download takes (percent).
        /// </summary>
        private const ulong DownloadPercent = 95;

        private readonly IMSetupOnlineProcessUseCase onlineProcessUseCase;

        private bool isMarquee = true;

        private ulong progressBarNumerator;

        private ulong progressBarDenominatorFor95Parcent;

        private ViewProcessResult downloadResult;

        public UniqueProductsDLViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            this.onlineProcessUseCase = this.ExtractAppUseCase<IMSetupOnlineProcessUseCase>();
            if (this.onlineProcessUseCase is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged += this.OnlineProcessUseCase_PropertyChanged;
            }

            this.StartupProcess = () =>
            {
                using (this.OnStartupCancelToken?.Token.Register(() => this.onlineProcessUseCase.CancelProcess()))
                {
                    this.downloadResult = this.onlineProcessUseCase.ExecuteModelLatestDLProcess();
                    return this.downloadResult;
                }
            };

            this.CancelCommand = this.RegisterCommand(() =>
            {
                if (this.onlineProcessUseCase.IsProcessing)
                {
                    this.OnStartupCancelToken?.Cancel();
                }
            }, "CancelCommand", ViewCommandType.Interrupt);
        }

        /// <summary>
        /// Whether the progress is shown without a size (until the size of the downloads is known).
        /// </summary>
        public bool IsMarquee
        {
            get => this.isMarquee;
            set => this.SetProperty(ref this.isMarquee, value);
        }

        /// <summary>
        /// The size downloaded.
        /// </summary>
        public ulong ProgressBarNumerator
        {
            get => this.progressBarNumerator;
            set => this.SetProperty(ref this.progressBarNumerator, value);
        }

        /// <summary>
        /// The progress bar's full length, such that the whole download fills 95 percent of it.
        /// </summary>
        public ulong ProgressBarDenominatorFor95Parcent
        {
            get => this.progressBarDenominatorFor95Parcent;
            set => this.SetProperty(ref this.progressBarDenominatorFor95Parcent, value);
        }

        /// <summary>
        /// Cancels the download while it runs.
        /// </summary>
        public CommandExecutor CancelCommand { get; set; }

        /// <summary>
        /// Shows the download error popup (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowErrorPopupCommand { get; set; }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            if (this.OnStartupCancelToken?.IsCancellationRequested == true || this.downloadResult == ViewProcessResult.Success)
            {
                this.AutoNavigateCommand.Execute();
            }
            else
            {
                this.ShowErrorPopupCommand?.Execute();
            }
        }

        protected override void DisposeManagedResources()
        {
            if (this.onlineProcessUseCase is INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged -= this.OnlineProcessUseCase_PropertyChanged;
            }

            base.DisposeManagedResources();
        }

        private void OnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var totalSize = this.onlineProcessUseCase.TotalDownloadSize;
            this.ProgressBarDenominatorFor95Parcent = totalSize * 100 / DownloadPercent;
            this.ProgressBarNumerator = this.onlineProcessUseCase.AlreadyDownloadedSize;
            this.IsMarquee = totalSize == 0;
        }
    }
}
