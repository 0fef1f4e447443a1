/*
 * Main window that hosts the current page and a popup in two content controls, fits its view box
 * to the screen work area and shows message boxes and popups on request. The base class reaches
 * the XAML parts through the PageContentBase, PopupContentBase and FocusGuardBase overrides. A
 * popup request maps an enum value to a view type through one of two dictionaries. The view is
 * then created, given the page's DataContext, and the page ViewModel is marked as showing a popup.
 * Navigate sends analytics events before handing over to the base navigation.
 */
using Selnevel.IJ.Common.View.Windows;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.View.MessageBox;
using Selnevel.IJ.MSetup.WPF.ViewModel;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.View.MessageBox;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.USetup.View.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.Common.View.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel;

namespace Selnevel.IJ.USetup.View.Windows
{
    /// <summary>
    /// USetupMainWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class USetupMainWindow : MainWindowBase,
                                            IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>,
                                            IPopupHandler<MessageBoxReturnType, USetupMessageBoxType>,
                                            IPopupHandler<USetupPopupType>,
                                            IPopupHandler,
                                            IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>,
                                            IPopupHandler<MessageBoxReturnType, MessageBoxType>,
                                            IPopupHandler<PopupType>
    {
        /// <summary>通知画面遷移処理開始時間</summary>
        protected override int NotifyStartTime { get; set; } = USetupViewConstants.NotifyNavigateProcessingStartTime;

        /// <summary>通知画面遷移処理終了最低時間</summary>
        protected override int NotifyEndMinTime { get; set; } = USetupViewConstants.NotifyNavigateProcessingTimespan;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="viewModelFactory">ViewModelファクトリ</param>
        public USetupMainWindow(IViewModelFactory viewModelFactory)
            : base(viewModelFactory)
        {
            // InitializeComponent must run first so that viewBox, WindowContents, PageContent,
            // PopupContent and FocusGuard exist before any handler or override touches them.
            this.InitializeComponent();
            this.Loaded += this.USetupMainWindow_Loaded;
            this.Closing += this.USetupMainWindow_Closing;
        }

        /// <summary>
        /// 画面起動処理
        /// 1024×768が取れない場合は拡大する
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント情報</param>
        private void USetupMainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Each branch keeps the WindowContents aspect ratio by deriving the other side from
            // the clamped one. The height check runs second, so it also sees a height produced by
            // the width clamp.
            if (SystemParameters.WorkArea.Width < this.viewBox.MaxWidth)
            {
                this.viewBox.MaxWidth = SystemParameters.WorkArea.Width;
                // For 1024 by 768 contents on an 800-wide work area, MaxWidth becomes 800 and
                // MaxHeight becomes 800 × 768 / 1024 = 600.
                this.viewBox.MaxHeight = this.viewBox.MaxWidth * this.WindowContents.Height / this.WindowContents.Width;
            }

            // The caption height is counted in so that the view box and caption together fit the
            // work area. For example, a 600-high work area with a 23-unit caption gives MaxHeight
            // 577 and, for 1024 by 768 contents, MaxWidth 577 × 1024 / 768 ≈ 769.3.
            if (SystemParameters.WorkArea.Height < this.viewBox.MaxHeight + SystemParameters.WindowCaptionHeight)
            {
                this.viewBox.MaxHeight = SystemParameters.WorkArea.Height - SystemParameters.WindowCaptionHeight;
                this.viewBox.MaxWidth = this.viewBox.MaxHeight * this.WindowContents.Width / this.WindowContents.Height;
            }
        }

        /// <summary>
        /// アプリケーション終了処理
        /// このイベントを登録しないとウィンドウ右上の×ボタンを押しても終了しない
        /// ここにfinallyはつけないこと。終了処理の開始タイミングが狂って処理が中途半端になることがあります。
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント情報</param>
        private void USetupMainWindow_Closing(object sender, CancelEventArgs e)
        {
            // e is not passed on and its Cancel flag is not set here.
            this.ExecuteExitCommand();
        }

        /// <summary>
        /// Xamlにバインドする PageContrent
        /// </summary>
        public override ContentControl PageContentBase { get => this.PageContent; set => this.PageContent = value; }

        /// <summary>
        /// Xamlにバインドする PopupContent
        /// </summary>
        public override ContentControl PopupContentBase { get => this.PopupContent; set => this.PopupContent = value; }

        /// <summary>
        /// Xamlにバインドする FocusGuard
        /// </summary>
        protected override Grid FocusGuardBase { get => this.FocusGuard; set => this.FocusGuard = value; }

        /// <summary>
        /// 画面遷移を依頼する
        /// </summary>
        /// <param name="nextViewModelName">遷移先ViewModel名</param>
        public override void Navigate(string nextViewModelName)
        {
            // The finally block makes base.Navigate run even if sending either event throws. The
            // exception still propagates after navigation, and if the first send throws, the
            // second is skipped.
            try
            {
                // XamlにTriggerで設定しているのがうまく動かないのでView側で呼ぶようにする
                CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_pageview);

                CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_popupview);
            }
            finally
            {
                // 画面遷移は必ず実行する
                base.Navigate(nextViewModelName);
            }
        }

        /// <summary>
        /// Dictionaryに定義されたメッセージボックスを表示する
        /// </summary>
        /// <param name="messageBoxType">表示するメッセージボックスタイプ</param>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>実行されたボタンのタイプ</returns>
        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message)
        {
            // The box is created inside the delegate given to RunOnUIThread, with this window as
            // owner, and the clicked button type is returned as the result.
            return this.RunOnUIThread(() =>
            {
                return USetupMessageBox.Show(messageBoxType, message, this);
            });
        }

        /// <summary>
        /// Dictionaryに定義されたメッセージボックスを表示する
        /// </summary>
        /// <param name="messageBoxType">表示するメッセージボックスタイプ</param>
        /// <param name="message">表示するメッセージ</param>
        /// <returns>実行されたボタンのタイプ</returns>
        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message)
        {
            // Follows the same path as the USetup overload, but uses the MSetup message box types
            // and MSetupMessageBox.
            return this.RunOnUIThread(() =>
            {
                return MSetupMessageBox.Show(messageBoxType, message, this);
            });
        }

        /// <summary>
        /// Dictionaryに定義されたポップアップを表示する
        /// </summary>
        /// <param name="popupType">表示するポップアップタイプ</param>
        public void ShowPopupDialog(USetupPopupType popupType)
        {
            // This call comes before the lookup and outside the delegate. So the exit button is
            // disabled even when the type has no dictionary entry, in which case only the trace
            // log is written.
            this.DisableExitButton();
            this.RunOnUIThread(() =>
            {
                // The lookup uses the USetup popup dictionary. The two-argument call then resolves
                // to the private generic overload below.
                if (USetupViewDictionaries.USetupPopupTypeDictionary.TryGetValue(popupType, out Type popupView))
                {
                    this.ShowPopupDialog(popupType, popupView);
                }
                else
                {
                    CrossModelHandler.TraceLog($"{popupType} がDictionaryに定義されていません");
                }
            });
        }

        /// <summary>
        /// Dictionaryに定義されたポップアップを表示する
        /// </summary>
        /// <param name="popupType">表示するポップアップタイプ</param>
        public void ShowPopupDialog(PopupType popupType)
        {
            // Follows the same sequence as the USetup overload, but the lookup uses
            // MSetupPopupTypeDictionary.
            this.DisableExitButton();
            this.RunOnUIThread(() =>
            {
                if (USetupViewDictionaries.MSetupPopupTypeDictionary.TryGetValue(popupType, out Type popupView))
                {
                    this.ShowPopupDialog(popupType, popupView);
                }
                else
                {
                    CrossModelHandler.TraceLog($"{popupType} がDictionaryに定義されていません");
                }
            });
        }

        /// <summary>
        /// ウィンドウスタイルを設定する
        /// </summary>
        protected override void SetWindowStyle()
        {
            // The window handle is stored in the shared AppModelSettings first, and then the
            // caption buttons are hidden and scaling is disabled on this window.
            AppModelSettings.Settings.ApplicationWindowHandle = WindowStyler.GetWindowHandle(this);
            WindowStyler.HideCaptionButton(this);
            WindowStyler.DisableScaling(this);
        }

        /// <summary>
        /// 処理中ポップアップを表示する
        /// </summary>
        protected override void ShowProcessingPopupDialog()
        {
            // Goes through the public PopupType overload, so the exit button is disabled and
            // ProcessingPopup must have an entry in MSetupPopupTypeDictionary.
            this.ShowPopupDialog(MSetup.WPF.ViewModel.Properties.PopupType.ProcessingPopup);
        }

        /// <summary>
        /// Dictionaryに定義されたポップアップを表示する
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="popupType">表示するポップアップタイプ</param>
        /// <param name="popupViewType">表示するPopupViewの型</param>
        private void ShowPopupDialog<T>(T popupType, Type popupViewType)
        {
            // Popupの生成
            UserControl popupView = Activator.CreateInstance(popupViewType) as UserControl;

            // PageのViewModelをポップアップのDataContextに設定する
            popupView.DataContext = this.PageContent.Content;

            // The mapped type needs a public parameterless constructor and must derive from
            // UserControl; otherwise CreateInstance throws, or the cast gives null and the
            // DataContext assignment fails. Sharing the page DataContext makes the popup's
            // bindings act on the page ViewModel. Assigning Content replaces any popup already
            // shown.
            this.PopupContent.Content = popupView as UserControl;

            // フォーカスガードのon/offは各ポップアップViewのトリガで管理しているが、タイミング問題で稀に失敗するので追加対応します
            this.FocusGuard.Background = new SolidColorBrush(Colors.Black);

            // ポップアップ表示状態をtrueにする
            if (this.PageContent.Content is IViewModelBase viewModel)
            {
                // The flag is set only when the page content implements IViewModelBase. Other
                // content still gets the popup view and black focus guard, but no flag.
                viewModel.IsPopupShow = true;
            }
        }
    }
}
