using System.ComponentModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "1-2-1", wrapped by UsCommonProductsDLViewModel: downloads the common catalogue
    /// and the applications it lists, showing how many of them are done. Cancelling the screen's startup cancels
    /// the download.
    /// </summary>
    public class CommonProductsDLViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupOnlineProcessUseCase onlineProcessUseCase;

        private bool isMarquee = true;

        private int currentProcessCount;

        private int totalProcessCount;

        public CommonProductsDLViewModel(object[] objectArgs)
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
                    return this.onlineProcessUseCase.ExecuteCommonLatestDLProcess();
                }
            };
        }

        /// <summary>
        /// Whether the progress is shown without counts (until the number of downloads is known).
        /// </summary>
        public bool IsMarquee
        {
            get => this.isMarquee;
            set => this.SetProperty(ref this.isMarquee, value);
        }

        public int CurrentProcessCount
        {
            get => this.currentProcessCount;
            set => this.SetProperty(ref this.currentProcessCount, value);
        }

        public int TotalProcessCount
        {
            get => this.totalProcessCount;
            set => this.SetProperty(ref this.totalProcessCount, value);
        }

        /// <summary>
        /// Shows the download error popup (given by the screen that wraps this one).
        /// </summary>
        public CommandExecutor ShowErrorPopupCommand { get; set; }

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
            this.TotalProcessCount = this.onlineProcessUseCase.TotalProcessCount;
            this.CurrentProcessCount = this.onlineProcessUseCase.CurrentProcessCount;
            this.IsMarquee = this.TotalProcessCount == 0;
        }
    }
}
