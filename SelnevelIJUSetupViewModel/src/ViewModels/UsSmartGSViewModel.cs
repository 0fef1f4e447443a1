using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// USetup SmartGS viewmodel
    /// </summary>
    public sealed class UsSmartGSViewModel : USetupViewModelBase<SmartGSViewModel>
    {
        /// <summary>
        /// readonly initial setup use case
        /// </summary>
        private readonly IMSetupInitialSetupUseCase initialSetupUseCase;

        /// <summary>
        /// readonly driver setup use case
        /// </summary>
        private readonly IUSetupDriverSetupUseCase driverSetupUseCase;

        /// <summary>
        /// Initializes a new instance of the <see cref="UsSmartGSViewModel"/> class.
        /// </summary>
        /// <param name="objectArgs">navigation parameter</param>
        public UsSmartGSViewModel(object[] objectArgs) : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            // Both use cases are resolved before StartupProcess is set, because the closure reads
            // them.
            this.initialSetupUseCase = this.ExtractAppUseCase<IMSetupInitialSetupUseCase>();
            this.driverSetupUseCase = this.ExtractAppUseCase<IUSetupDriverSetupUseCase>();

            this.StartupProcess = () =>
            {
                // The driver install runs on its own task and is not awaited; it goes on in
                // parallel with StartSmartGS, and any exception it throws is not seen here.
                Task.Run(() => 
                {
                    this.driverSetupUseCase.ContinuousDriverInstall();
                });                
                // Set after the task is started, so the processing state shows while the SmartGS
                // steps run.
                this.IsProcessingStatus = true;

                // Blocks the startup thread until the SmartGS flow returns.
                var driverResult = this.initialSetupUseCase.StartSmartGS();

                // The install step is read as soon as SmartGS returns, so it may show a driver
                // install that is still running. The order of the array, result first and step
                // second, is what readers of this result expect.
                return new object[] { driverResult, this.driverSetupUseCase.DriverInstallProcessStep };
            };
        }

        /// <summary>
        /// Gets or sets SmartGS ViewData
        /// </summary>
        public ISmartGSViewData ViewData
        {
            // Every property here goes through SyncPropertyGet and SyncPropertySet under its own
            // name, so the name is the key for the shared value.
            get => this.SyncPropertyGet<ISmartGSViewData>(nameof(this.ViewData));
            set => this.SyncPropertySet(value, nameof(this.ViewData));
        }

        /// <summary>
        /// Gets or sets IsConnectionError
        /// </summary>
        public bool? IsConnectionError
        {
            // Nullable, so null is a third state besides true and false.
            get => this.SyncPropertyGet<bool?>(nameof(this.IsConnectionError));
            set => this.SyncPropertySet(value, nameof(this.IsConnectionError));
        }

        /// <summary>
        /// Gets or sets IsProcessingStatus
        /// </summary>
        public bool? IsProcessingStatus
        {
            // Nullable like IsConnectionError; StartupProcess sets it to true.
            get => this.SyncPropertyGet<bool?>(nameof(this.IsProcessingStatus));
            set => this.SyncPropertySet(value, nameof(this.IsProcessingStatus));
        }

        /// <summary>
        /// Gets or sets IsCautionPopupShow
        /// </summary>
        public bool? IsCautionPopupShow
        {
            get => this.SyncPropertyGet<bool?>(nameof(this.IsCautionPopupShow));
            set => this.SyncPropertySet(value, nameof(this.IsCautionPopupShow));
        }

        /// <summary>
        /// Gets or sets ListDatas
        /// </summary>
        public ObservableCollection<ISmartGSListData> ListDatas
        {
            // Replacing the whole collection goes through the synced setter; changes to items
            // inside it do not.
            get => this.SyncPropertyGet<ObservableCollection<ISmartGSListData>>(nameof(this.ListDatas));
            set => this.SyncPropertySet(value, nameof(this.ListDatas));
        }

        /// <summary>
        /// Gets or sets FirstInkViewImagePath
        /// </summary>
        public string FirstInkViewImagePath
        {
            // The ink image path and label properties come in pairs, first through sixth, one pair
            // per ink step.
            get => this.SyncPropertyGet<string>(nameof(this.FirstInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.FirstInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets FirstInkViewStr
        /// </summary>
        public string FirstInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.FirstInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.FirstInkViewStr));
        }

        /// <summary>
        /// Gets or sets SecondInkViewImagePath
        /// </summary>
        public string SecondInkViewImagePath
        {
            get => this.SyncPropertyGet<string>(nameof(this.SecondInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.SecondInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets SecondInkViewStr
        /// </summary>
        public string SecondInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.SecondInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.SecondInkViewStr));
        }

        /// <summary>
        /// Gets or sets ThirdInkViewImagePath
        /// </summary>
        public string ThirdInkViewImagePath
        {
            get => this.SyncPropertyGet<string>(nameof(this.ThirdInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.ThirdInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets ThirdInkViewStr
        /// </summary>
        public string ThirdInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.ThirdInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.ThirdInkViewStr));
        }

        /// <summary>
        /// Gets or sets FourthInkViewImagePath
        /// </summary>
        public string FourthInkViewImagePath
        {
            get => this.SyncPropertyGet<string>(nameof(this.FourthInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.FourthInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets FourthInkViewStr
        /// </summary>
        public string FourthInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.FourthInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.FourthInkViewStr));
        }

        /// <summary>
        /// Gets or sets FifthInkViewImagePath
        /// </summary>
        public string FifthInkViewImagePath
        {
            // The fifth and sixth pairs also have visibility flags, so fewer than six ink steps
            // can be shown.
            get => this.SyncPropertyGet<string>(nameof(this.FifthInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.FifthInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets FifthInkViewStr
        /// </summary>
        public string FifthInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.FifthInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.FifthInkViewStr));
        }

        /// <summary>
        /// Gets or sets SixthInkViewImagePath
        /// </summary>
        public string SixthInkViewImagePath
        {
            get => this.SyncPropertyGet<string>(nameof(this.SixthInkViewImagePath));
            set => this.SyncPropertySet(value, nameof(this.SixthInkViewImagePath));
        }

        /// <summary>
        /// Gets or sets SixthInkViewStr
        /// </summary>
        public string SixthInkViewStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.SixthInkViewStr));
            set => this.SyncPropertySet(value, nameof(this.SixthInkViewStr));
        }

        /// <summary>
        /// Gets or sets IsNextPositionButtonVisible
        /// </summary>
        public bool IsNextPositionButtonVisible
        {
            // The Next, Cancel and Back visibility flags each go with their own button-data
            // property below.
            get => this.SyncPropertyGet<bool>(nameof(this.IsNextPositionButtonVisible));
            set => this.SyncPropertySet(value, nameof(this.IsNextPositionButtonVisible));
        }


        /// <summary>
        /// Gets or sets IsCancelPositionButtonVisible
        /// </summary>
        public bool IsCancelPositionButtonVisible
        {
            get => this.SyncPropertyGet<bool>(nameof(this.IsCancelPositionButtonVisible));
            set => this.SyncPropertySet(value, nameof(this.IsCancelPositionButtonVisible));
        }

        /// <summary>
        /// Gets or sets IsBackPositionButtonVisible
        /// </summary>
        public bool IsBackPositionButtonVisible
        {
            get => this.SyncPropertyGet<bool>(nameof(this.IsBackPositionButtonVisible));
            set => this.SyncPropertySet(value, nameof(this.IsBackPositionButtonVisible));
        }

        /// <summary>
        /// Gets or sets NextPositionButton
        /// </summary>
        public ISmartGSButtonData NextPositionButton
        {
            get => this.SyncPropertyGet<ISmartGSButtonData>(nameof(this.NextPositionButton));
            set => this.SyncPropertySet(value, nameof(this.NextPositionButton));
        }

        /// <summary>
        /// Gets or sets BackPositionButton
        /// </summary>
        public ISmartGSButtonData BackPositionButton
        {
            get => this.SyncPropertyGet<ISmartGSButtonData>(nameof(this.BackPositionButton));
            set => this.SyncPropertySet(value, nameof(this.BackPositionButton));
        }

        /// <summary>
        /// Gets or sets CancelPositionButton
        /// </summary>
        public ISmartGSButtonData CancelPositionButton
        {
            get => this.SyncPropertyGet<ISmartGSButtonData>(nameof(this.CancelPositionButton));
            set => this.SyncPropertySet(value, nameof(this.CancelPositionButton));
        }

        /// <summary>
        /// Gets or sets IsSixthInkViewElementVisible
        /// </summary>
        public bool IsSixthInkViewElementVisible
        {
            // Only the fifth and sixth ink elements have visibility flags; the first four have
            // none.
            get => this.SyncPropertyGet<bool>(nameof(this.IsSixthInkViewElementVisible));
            set => this.SyncPropertySet(value, nameof(this.IsSixthInkViewElementVisible));
        }

        /// <summary>
        /// Gets or sets IsFifthInkViewElementVisible
        /// </summary>
        public bool IsFifthInkViewElementVisible
        {
            get => this.SyncPropertyGet<bool>(nameof(this.IsFifthInkViewElementVisible));
            set => this.SyncPropertySet(value, nameof(this.IsFifthInkViewElementVisible));
        }

        /// <summary>
        /// Gets or sets ProcessingStr
        /// </summary>
        public string ProcessingStr
        {
            get => this.SyncPropertyGet<string>(nameof(this.ProcessingStr));
            set => this.SyncPropertySet(value, nameof(this.ProcessingStr));
        }

        /// <summary>
        /// Gets or sets SelectedComboBoxParameter
        /// </summary>
        public string SelectedComboBoxParameter
        {
            get => this.SyncPropertyGet<string>(nameof(this.SelectedComboBoxParameter));
            set => this.SyncPropertySet(value, nameof(this.SelectedComboBoxParameter));
        }

        /// <summary>
        /// Gets or sets ShowCautionCommand
        /// </summary>
        public CommandExecutor ShowCautionPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>(nameof(this.ShowCautionPopupCommand));
            set => this.SyncPropertySet(value, nameof(this.ShowCautionPopupCommand));
        }

        /// <summary>
        /// Gets or sets ClosePositionCommand
        /// </summary>
        public CommandExecutor ClosePositionCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>(nameof(this.ClosePositionCommand));
            set => this.SyncPropertySet(value, nameof(this.ClosePositionCommand));
        }

        /// <summary>
        /// Gets or sets ProcessingTotalTime
        /// </summary>
        public int ProcessingTotalTime
        {
            // ProcessingTotalTime and ProcessingRemainTime are plain ints and carry no unit of
            // their own.
            get => this.SyncPropertyGet<int>(nameof(this.ProcessingTotalTime));
            set => this.SyncPropertySet(value, nameof(this.ProcessingTotalTime));
        }

        /// <summary>
        /// Gets or sets ProcessingRemainTime
        /// </summary>
        public int ProcessingRemainTime
        {
            get => this.SyncPropertyGet<int>(nameof(this.ProcessingRemainTime));
            set => this.SyncPropertySet(value, nameof(this.ProcessingRemainTime));
        }

        /// <summary>
        /// Gets or sets IsConfirmInkFilledState
        /// </summary>
        public bool IsConfirmInkFilledState
        {
            get => this.SyncPropertyGet<bool>(nameof(this.IsConfirmInkFilledState));
            set => this.SyncPropertySet(value, nameof(this.IsConfirmInkFilledState));
        }

        /// <summary>
        /// Navigation is handed wholly to the wrapped base view model.
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await BaseMsViewModel.OnNavigatedAsync().ConfigureAwait(false);
        }
    }
}
