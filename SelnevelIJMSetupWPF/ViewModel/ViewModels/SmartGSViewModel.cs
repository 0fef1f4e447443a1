using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-4-2", wrapped by UsSmartGSViewModel ("3-4u-1"): the printer's guided setup.
    /// The startup runs it until it ends (a button that ends it, or the screen left); meanwhile the screen shows
    /// the scene of the state the printer reports, whose buttons go through the state's scenes or answer the
    /// printer. Then the screen goes on by itself.
    /// </summary>
    public class SmartGSViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly IMSetupInitialSetupUseCase initialSetupUseCase;

        /// <summary>
        /// Serializes ShowScene, which runs both from the use case's property changes and from the
        /// scene buttons.
        /// </summary>
        private readonly object sceneLock = new object();

        private ISmartGSViewData viewData;
        /// <summary>
        /// Null until the printer's state is first read; IsProcessingStatus stays false while this
        /// is null.
        /// </summary>
        private bool? isConnectionError;
        private bool? isProcessingStatus;
        private bool? isCautionPopupShow;
        private ObservableCollection<ISmartGSListData> listDatas;
        private string firstInkViewImagePath;
        private string firstInkViewStr;
        private string secondInkViewImagePath;
        private string secondInkViewStr;
        private string thirdInkViewImagePath;
        private string thirdInkViewStr;
        private string fourthInkViewImagePath;
        private string fourthInkViewStr;
        private string fifthInkViewImagePath;
        private string fifthInkViewStr;
        private string sixthInkViewImagePath;
        private string sixthInkViewStr;
        private bool isNextPositionButtonVisible;
        private bool isCancelPositionButtonVisible;
        private bool isBackPositionButtonVisible;
        private ISmartGSButtonData nextPositionButton;
        private ISmartGSButtonData backPositionButton;
        private ISmartGSButtonData cancelPositionButton;
        private bool isSixthInkViewElementVisible;
        private bool isFifthInkViewElementVisible;
        private string processingStr;
        private string selectedComboBoxParameter;
        private int processingTotalTime;
        private int processingRemainTime;
        private bool isConfirmInkFilledState;

        public SmartGSViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Skip, ExitButtonState.Visible)
        {
            initialSetupUseCase = ExtractAppUseCase<IMSetupInitialSetupUseCase>();

            NextPositionCommand = RegisterCommand(() => PressButton(ButtonPosition.Next), nameof(NextPositionCommand), ViewCommandType.Forward);
            BackPositionCommand = RegisterCommand(() => PressButton(ButtonPosition.Back), nameof(BackPositionCommand), ViewCommandType.BackOff);
            CancelPositionCommand = RegisterCommand(() => PressButton(ButtonPosition.Cancel), nameof(CancelPositionCommand), ViewCommandType.Interrupt);
            ShowCautionPopupCommand = RegisterCommand(() => IsCautionPopupShow = true, nameof(ShowCautionPopupCommand), ViewCommandType.OpenPopup);
            ClosePositionCommand = RegisterCommand(() => IsCautionPopupShow = false, nameof(ClosePositionCommand), ViewCommandType.Other);

            // The startup runs until the guided setup ends; leaving the screen stops it through
            // CancelStartupProcess.
            StartupProcess = () => initialSetupUseCase.StartSmartGS();
            CancelStartupProcess = () => initialSetupUseCase.StopSmartGS();
            // Removed in DisposeManagedResources so that a disposed screen no longer reacts to the
            // use case.
            initialSetupUseCase.PropertyChanged += InitialSetupUseCase_PropertyChanged;
        }

        public ISmartGSViewData ViewData { get => viewData; set => SetProperty(ref viewData, value); }

        /// <summary>
        /// Whether the printer stopped answering (the connection error shows instead of the scene).
        /// </summary>
        public bool? IsConnectionError { get => isConnectionError; set => SetProperty(ref isConnectionError, value); }

        /// <summary>
        /// Whether the processing overlay shows: the printer reports processing (ProcessingTotalTime and
        /// ProcessingRemainTime its total and remaining), or the screen waits for a scene of its state.
        /// </summary>
        public bool? IsProcessingStatus { get => isProcessingStatus; set => SetProperty(ref isProcessingStatus, value); }

        public bool? IsCautionPopupShow { get => isCautionPopupShow; set => SetProperty(ref isCautionPopupShow, value); }

        /// <summary>
        /// The scene's list; the entry chosen (SelectedComboBoxParameter) is what the next button sends.
        /// </summary>
        public ObservableCollection<ISmartGSListData> ListDatas { get => listDatas; set => SetProperty(ref listDatas, value); }

        public string FirstInkViewImagePath { get => firstInkViewImagePath; set => SetProperty(ref firstInkViewImagePath, value); }

        public string FirstInkViewStr { get => firstInkViewStr; set => SetProperty(ref firstInkViewStr, value); }

        public string SecondInkViewImagePath { get => secondInkViewImagePath; set => SetProperty(ref secondInkViewImagePath, value); }

        public string SecondInkViewStr { get => secondInkViewStr; set => SetProperty(ref secondInkViewStr, value); }

        public string ThirdInkViewImagePath { get => thirdInkViewImagePath; set => SetProperty(ref thirdInkViewImagePath, value); }

        public string ThirdInkViewStr { get => thirdInkViewStr; set => SetProperty(ref thirdInkViewStr, value); }

        public string FourthInkViewImagePath { get => fourthInkViewImagePath; set => SetProperty(ref fourthInkViewImagePath, value); }

        public string FourthInkViewStr { get => fourthInkViewStr; set => SetProperty(ref fourthInkViewStr, value); }

        public string FifthInkViewImagePath { get => fifthInkViewImagePath; set => SetProperty(ref fifthInkViewImagePath, value); }

        public string FifthInkViewStr { get => fifthInkViewStr; set => SetProperty(ref fifthInkViewStr, value); }

        public string SixthInkViewImagePath { get => sixthInkViewImagePath; set => SetProperty(ref sixthInkViewImagePath, value); }

        public string SixthInkViewStr { get => sixthInkViewStr; set => SetProperty(ref sixthInkViewStr, value); }

        public bool IsNextPositionButtonVisible { get => isNextPositionButtonVisible; set => SetProperty(ref isNextPositionButtonVisible, value); }

        public bool IsCancelPositionButtonVisible { get => isCancelPositionButtonVisible; set => SetProperty(ref isCancelPositionButtonVisible, value); }

        public bool IsBackPositionButtonVisible { get => isBackPositionButtonVisible; set => SetProperty(ref isBackPositionButtonVisible, value); }

        public ISmartGSButtonData NextPositionButton { get => nextPositionButton; set => SetProperty(ref nextPositionButton, value); }

        public ISmartGSButtonData BackPositionButton { get => backPositionButton; set => SetProperty(ref backPositionButton, value); }

        public ISmartGSButtonData CancelPositionButton { get => cancelPositionButton; set => SetProperty(ref cancelPositionButton, value); }

        public bool IsSixthInkViewElementVisible { get => isSixthInkViewElementVisible; set => SetProperty(ref isSixthInkViewElementVisible, value); }

        public bool IsFifthInkViewElementVisible { get => isFifthInkViewElementVisible; set => SetProperty(ref isFifthInkViewElementVisible, value); }

        public string ProcessingStr { get => processingStr; set => SetProperty(ref processingStr, value); }

        public string SelectedComboBoxParameter { get => selectedComboBoxParameter; set => SetProperty(ref selectedComboBoxParameter, value); }

        public CommandExecutor ShowCautionPopupCommand { get; set; }

        public CommandExecutor ClosePositionCommand { get; set; }

        /// <summary>
        /// The command of the button in the next place: the scene's next button.
        /// </summary>
        public CommandExecutor NextPositionCommand { get; set; }

        public CommandExecutor BackPositionCommand { get; set; }

        public CommandExecutor CancelPositionCommand { get; set; }

        public int ProcessingTotalTime { get => processingTotalTime; set => SetProperty(ref processingTotalTime, value); }

        public int ProcessingRemainTime { get => processingRemainTime; set => SetProperty(ref processingRemainTime, value); }

        /// <summary>
        /// Whether the scene asks to confirm the inks (it shows them): the next button is then no default button.
        /// </summary>
        public bool IsConfirmInkFilledState { get => isConfirmInkFilledState; set => SetProperty(ref isConfirmInkFilledState, value); }

        /// <summary>
        /// Runs the guided setup, then goes on by itself unless the screen was left.
        /// </summary>
        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            // After the screen was left or disposed, the startup only ended because it was
            // stopped, so the screen does not go on.
            if (!IsStartupCancelledOrDisposed())
            {
                AutoNavigateCommand.Execute();
            }
        }

        protected override void DisposeManagedResources()
        {
            initialSetupUseCase.PropertyChanged -= InitialSetupUseCase_PropertyChanged;
            base.DisposeManagedResources();
        }

        private void InitialSetupUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A change of scenes redraws the whole scene, while a change of status or connection
            // only updates the error and the overlay.
            if (e.PropertyName == nameof(IMSetupInitialSetupUseCase.ScenesDataInfo))
            {
                ShowScene();
            }
            else if (e.PropertyName == nameof(IMSetupInitialSetupUseCase.SmartGsStatusInfo) || e.PropertyName == nameof(IMSetupInitialSetupUseCase.IsConnectionError))
            {
                ShowPrinterState();
            }
        }

        /// <summary>
        /// A button of the scene: one that sends goes to the printer (with the list's choice on a list scene),
        /// one that ends the guided setup ends it, any other goes through the state's scenes.
        /// </summary>
        private void PressButton(ButtonPosition position)
        {
            var scenes = initialSetupUseCase.ScenesDataInfo;
            var scene = scenes?.CurrentScene;
            // Only the first button at this position counts; with no scene or no such button, the
            // press does nothing.
            var button = scene?.ButtonList.FirstOrDefault(b => b.ButtonPositionType == position);
            switch (button?.ButtonActionType)
            {
                case null:
                    return;
                case ButtonType.SendDeviceCommand:
                    // On a list scene this sends SelectedComboBoxParameter, which ShowScene resets
                    // to null, so nothing chosen sends null.
                    initialSetupUseCase.ButtonClick(scene.IsListView ? SelectedComboBoxParameter : button.SendData);
                    return;
                case ButtonType.SmartGsCancel:
                    initialSetupUseCase.StopSmartGS();
                    return;
                default:
                    // Only the Back position goes back; Next, Cancel and any other position go
                    // forward.
                    if (position == ButtonPosition.Back)
                    {
                        scenes.BackToPreviousScene();
                    }
                    else
                    {
                        scenes.GoToNextScene();
                    }

                    // Moving through the scenes here changes the scene data directly, so the
                    // screen is redrawn right away.
                    ShowScene();
                    return;
            }
        }

        /// <summary>
        /// Shows the current scene of the printer's state (its view data last), with the inks of the contents;
        /// without one the screen waits. A scene that answers by itself sends its answer.
        /// </summary>
        private void ShowScene()
        {
            lock (sceneLock)
            {
                var scenes = initialSetupUseCase.ScenesDataInfo;
                var scene = scenes?.CurrentScene;
                // This runs before the null check, so without a current scene the overlay shows
                // while the previous scene's data stays on screen.
                ShowPrinterState();
                if (scene == null)
                {
                    return;
                }

                // Without ink data every ink slot becomes null and slots five and six are hidden.
                var inks = initialSetupUseCase.InkColorDataInfo ?? new List<IInkColorData>();
                // Only a scene with the ink view gets an ink-state image, matched by the state's
                // name; with no match the image is null.
                var inkState = scene.IsShowInkView ? initialSetupUseCase.InkStatusDataInfo?.FirstOrDefault(s => s.StatusName == scenes.StatusName)?.ImagePath : null;
                ListDatas = new ObservableCollection<ISmartGSListData>(scene.ListDataList.Select(l => new ListEntry(l.Param, l.Title)));
                // Cleared on every scene so that a choice from a previous list is never sent.
                SelectedComboBoxParameter = null;
                ProcessingStr = scene.ProgressString;
                IsConfirmInkFilledState = scene.IsShowInkView;
                // Every scene shown closes an open caution popup.
                IsCautionPopupShow = false;

                // At most six inks are shown; any beyond the sixth are ignored.
                FirstInkViewImagePath = inks.ElementAtOrDefault(0)?.ImagePath;
                FirstInkViewStr = inks.ElementAtOrDefault(0)?.InkShowName;
                SecondInkViewImagePath = inks.ElementAtOrDefault(1)?.ImagePath;
                SecondInkViewStr = inks.ElementAtOrDefault(1)?.InkShowName;
                ThirdInkViewImagePath = inks.ElementAtOrDefault(2)?.ImagePath;
                ThirdInkViewStr = inks.ElementAtOrDefault(2)?.InkShowName;
                FourthInkViewImagePath = inks.ElementAtOrDefault(3)?.ImagePath;
                FourthInkViewStr = inks.ElementAtOrDefault(3)?.InkShowName;
                FifthInkViewImagePath = inks.ElementAtOrDefault(4)?.ImagePath;
                FifthInkViewStr = inks.ElementAtOrDefault(4)?.InkShowName;
                SixthInkViewImagePath = inks.ElementAtOrDefault(5)?.ImagePath;
                SixthInkViewStr = inks.ElementAtOrDefault(5)?.InkShowName;
                // For example, four inks fill slots one to four and hide slots five and six; five
                // inks show slot five only.
                IsFifthInkViewElementVisible = inks.Count > 4;
                IsSixthInkViewElementVisible = inks.Count > 5;

                NextPositionButton = FindButton(scene, ButtonPosition.Next, NextPositionCommand);
                BackPositionButton = FindButton(scene, ButtonPosition.Back, BackPositionCommand);
                CancelPositionButton = FindButton(scene, ButtonPosition.Cancel, CancelPositionCommand);
                IsNextPositionButtonVisible = NextPositionButton != null;
                IsBackPositionButtonVisible = BackPositionButton != null;
                IsCancelPositionButtonVisible = CancelPositionButton != null;
                // Set last, so views bound to ViewData find the list, inks and buttons already
                // updated.
                ViewData = new SceneViewData(scene, inkState);

                // The reply is sent each time this scene is shown, and ShowScene runs on every
                // change of the scenes, so a redraw sends it again.
                if (scene.IsAutoReplyWithParam)
                {
                    initialSetupUseCase.SendProperty(scene.AutoReplyParam);
                }
            }
        }

        /// <summary>
        /// Shows the connection error while the printer does not answer; else the processing overlay while it
        /// processes or no scene is known, with the processing's total and remaining.
        /// </summary>
        private void ShowPrinterState()
        {
            var status = initialSetupUseCase.SmartGsStatusInfo;
            IsConnectionError = initialSetupUseCase.IsConnectionError;
            // Only an error known to be false allows the overlay; a null error counts as not
            // false.
            IsProcessingStatus = IsConnectionError == false && (initialSetupUseCase.ScenesDataInfo?.CurrentScene == null || status?.IsProcessing == true);
            // Both are zero while no status is known.
            ProcessingTotalTime = status?.ProcessingTotal ?? 0;
            ProcessingRemainTime = status?.ProcessingRemain ?? 0;
        }

        private static ISmartGSButtonData FindButton(IViewData scene, ButtonPosition position, CommandExecutor command)
        {
            var button = scene.ButtonList.FirstOrDefault(b => b.ButtonPositionType == position);
            return button == null ? null : new PositionButton(button.Title, command);
        }

        private sealed class SceneViewData : ISmartGSViewData
        {
            private readonly IViewData scene;

            public SceneViewData(IViewData scene, string inkStateImagePath)
            {
                this.scene = scene;
                // The ink-state image is fixed when the scene is shown, while the other members
                // read the scene on every access.
                IkvAnimeImagePathStr = inkStateImagePath;
            }

            public string Title => scene.Title;

            public string Message => scene.Message;

            public string MainAnimeImagePathStr => scene.ImagePath;

            public string IkvAnimeImagePathStr { get; }

            public bool IsShowProcessing => scene.IsProgressView;

            public bool IsShowComboBox => scene.IsListView;

            public bool IsShowCaution => scene.IsShowCaution;

            public ICautionData Caution => scene.Caution;
        }

        private sealed class ListEntry : ISmartGSListData
        {
            public ListEntry(string param, string title)
            {
                Param = param;
                Title = title;
            }

            public string Param { get; }

            public string Title { get; }
        }

        private sealed class PositionButton : ISmartGSButtonData
        {
            public PositionButton(string title, CommandExecutor command)
            {
                Title = title;
                Command = command;
            }

            public string Title { get; }

            public CommandExecutor Command { get; }
        }
    }
}
