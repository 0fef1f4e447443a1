using System.Collections.ObjectModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces.SmartGS;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels
{
    /// <summary>
    /// The view model of screen "3-4-2", wrapped by UsSmartGSViewModel ("3-4u-1").
    /// </summary>
    // SHELL: its behaviour comes with its route.
    public class SmartGSViewModel : ViewModelBase<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        public SmartGSViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        public ISmartGSViewData ViewData { get; set; }

        public bool? IsConnectionError { get; set; }

        public bool? IsProcessingStatus { get; set; }

        public bool? IsCautionPopupShow { get; set; }

        public ObservableCollection<ISmartGSListData> ListDatas { get; set; }

        public string FirstInkViewImagePath { get; set; }

        public string FirstInkViewStr { get; set; }

        public string SecondInkViewImagePath { get; set; }

        public string SecondInkViewStr { get; set; }

        public string ThirdInkViewImagePath { get; set; }

        public string ThirdInkViewStr { get; set; }

        public string FourthInkViewImagePath { get; set; }

        public string FourthInkViewStr { get; set; }

        public string FifthInkViewImagePath { get; set; }

        public string FifthInkViewStr { get; set; }

        public string SixthInkViewImagePath { get; set; }

        public string SixthInkViewStr { get; set; }

        public bool IsNextPositionButtonVisible { get; set; }

        public bool IsCancelPositionButtonVisible { get; set; }

        public bool IsBackPositionButtonVisible { get; set; }

        public ISmartGSButtonData NextPositionButton { get; set; }

        public ISmartGSButtonData BackPositionButton { get; set; }

        public ISmartGSButtonData CancelPositionButton { get; set; }

        public bool IsSixthInkViewElementVisible { get; set; }

        public bool IsFifthInkViewElementVisible { get; set; }

        public string ProcessingStr { get; set; }

        public string SelectedComboBoxParameter { get; set; }

        public CommandExecutor ShowCautionPopupCommand { get; set; }

        public CommandExecutor ClosePositionCommand { get; set; }

        public int ProcessingTotalTime { get; set; }

        public int ProcessingRemainTime { get; set; }

        public bool IsConfirmInkFilledState { get; set; }
    }
}
