/*
 * Code-behind for a WPF user control that copies view-model state onto named XAML elements. The
 * constructor binds each dependency property to a DataContext path, and every registered property
 * shares one static change callback that branches on the property name. That callback swaps the
 * GIF animation hosts, shows the combo box and processing bar, loads up to six ink images from
 * disk, and toggles the fifth and sixth ink elements. It also sets the footer focus flags and
 * switches between the connection-error and normal panels. The processing and caution overlays
 * disable both panels, which come back only when neither overlay is flagged true.
 */
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.ViewModel.ViewModels;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// UsSmartGSView.xaml の相互作用ロジック
    /// </summary>
    public partial class UsSmartGSView : UserControl
    {
        /// <summary>
        /// Every field here comes from RegisterDependency, so each default is default(T) (null for
        /// string and bool?, false for bool), and each change goes through
        /// OnDependencyPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty MainAnimeImagePathProperty = RegisterDependency<string>(nameof(MainAnimeImagePath));
        public static readonly DependencyProperty IkvAnimeImagePathProperty = RegisterDependency<string>(nameof(IkvAnimeImagePath));
        public static readonly DependencyProperty IsShowComboBoxProperty = RegisterDependency<bool>(nameof(IsShowComboBox));
        public static readonly DependencyProperty IsShowProcessingProperty = RegisterDependency<bool>(nameof(IsShowProcessing));
        // 2022-02-18 Uspe1901-02対応 START
        public static readonly DependencyProperty IsFifthInkViewElementVisibleProperty = RegisterDependency<bool?>(nameof(IsFifthInkViewElementVisible));
        /// <summary>
        /// Nullable so the unset default, null, leaves the element's XAML visibility alone; only
        /// true or false change it.
        /// </summary>
        public static readonly DependencyProperty IsSixthInkViewElementVisibleProperty = RegisterDependency<bool?>(nameof(IsSixthInkViewElementVisible));

        /// <summary>
        /// Six image paths, one per ink element; each is loaded into its own Image control when it
        /// changes to a path of an existing file.
        /// </summary>
        public static readonly DependencyProperty FirstInkViewImagePathProperty = RegisterDependency<string>(nameof(FirstInkViewImagePath));
        public static readonly DependencyProperty SecondInkViewImagePathProperty = RegisterDependency<string>(nameof(SecondInkViewImagePath));
        public static readonly DependencyProperty ThirdInkViewImagePathProperty = RegisterDependency<string>(nameof(ThirdInkViewImagePath));
        public static readonly DependencyProperty FourthInkViewImagePathProperty = RegisterDependency<string>(nameof(FourthInkViewImagePath));
        public static readonly DependencyProperty FifthInkViewImagePathProperty = RegisterDependency<string>(nameof(FifthInkViewImagePath));
        public static readonly DependencyProperty SixthInkViewImagePathProperty = RegisterDependency<string>(nameof(SixthInkViewImagePath));

        /// <summary>
        /// Drives the footer focus flags; because the default is false, a first bound value of
        /// false is no change, raises no callback, and the footer keeps its XAML settings.
        /// </summary>
        public static readonly DependencyProperty IsConfirmInkFilledStateProperty = RegisterDependency<bool>(nameof(IsConfirmInkFilledState));
        // 2022-02-18 Uspe1901-02対応 END

        // Uspe2401-01 - Upd start
        /// <summary>
        /// 現在(タスク)Connection Error確認ViewをShowしているかを取得/設定するためのDP
        /// </summary>
        public static readonly DependencyProperty IsConnectionErrorProperty = RegisterDependency<bool?>(nameof(IsConnectionError));

        /// <summary>
        /// usparkleメディアチェック≠0の場合、Processingを表示しているかを取得/設定するためのDP
        /// </summary>
        public static readonly DependencyProperty IsProcessingStatusProperty = RegisterDependency<bool?>(nameof(IsProcessingStatus));

        /// <summary>
        /// Ccc007:PauseRequestのCautionをShowしているかを取得/設定するためのDP
        /// </summary>
        public static readonly DependencyProperty IsCautionPopupShowProperty = RegisterDependency<bool?>(nameof(IsCautionPopupShow));
        // Uspe2401-01 - Upd end

        public UsSmartGSView()
        {
            // InitializeComponent must come first so the named elements the callback writes to are
            // assigned before any bound value can arrive.
            InitializeComponent();
            // String paths resolve against the inherited DataContext: the first four go through
            // its ViewData object, the rest read the DataContext directly. With plain
            // FrameworkPropertyMetadata these bindings are one-way, so the view never writes back.
            SetBinding(MainAnimeImagePathProperty, "ViewData.MainAnimeImagePathStr");
            SetBinding(IkvAnimeImagePathProperty, "ViewData.IkvAnimeImagePathStr");
            SetBinding(IsShowProcessingProperty, "ViewData.IsShowProcessing");
            SetBinding(IsShowComboBoxProperty, "ViewData.IsShowComboBox");
            SetBinding(IsConnectionErrorProperty, "IsConnectionError");
            SetBinding(IsProcessingStatusProperty, "IsProcessingStatus");
            SetBinding(IsCautionPopupShowProperty, "IsCautionPopupShow");
            SetBinding(IsConfirmInkFilledStateProperty, "IsConfirmInkFilledState");
            SetBinding(IsFifthInkViewElementVisibleProperty, "IsFifthInkViewElementVisible");
            SetBinding(IsSixthInkViewElementVisibleProperty, "IsSixthInkViewElementVisible");
            SetBinding(FirstInkViewImagePathProperty, "FirstInkViewImagePath");
            SetBinding(SecondInkViewImagePathProperty, "SecondInkViewImagePath");
            SetBinding(ThirdInkViewImagePathProperty, "ThirdInkViewImagePath");
            SetBinding(FourthInkViewImagePathProperty, "FourthInkViewImagePath");
            SetBinding(FifthInkViewImagePathProperty, "FifthInkViewImagePath");
            SetBinding(SixthInkViewImagePathProperty, "SixthInkViewImagePath");
        }

        /// <summary>
        /// A change replaces the content of mainAnimeImage through the callback; setting null only
        /// clears it.
        /// </summary>
        public string MainAnimeImagePath
        {
            get { return (string)GetValue(MainAnimeImagePathProperty); }
            set { SetValue(MainAnimeImagePathProperty, value); }
        }

        /// <summary>
        /// Same replace-or-clear handling as MainAnimeImagePath, applied to ikvAnimeImage.
        /// </summary>
        public string IkvAnimeImagePath
        {
            get { return (string)GetValue(IkvAnimeImagePathProperty); }
            set { SetValue(IkvAnimeImagePathProperty, value); }
        }

        public bool IsShowComboBox
        {
            get { return (bool)GetValue(IsShowComboBoxProperty); }
            set { SetValue(IsShowComboBoxProperty, value); }
        }

        /// <summary>
        /// True shows the processing text and progress bar; false hides them but keeps their layout
        /// space.
        /// </summary>
        public bool IsShowProcessing
        {
            get { return (bool)GetValue(IsShowProcessingProperty); }
            set { SetValue(IsShowProcessingProperty, value); }
        }

        // 2022-02-18 Uspe1901-02対応 START
        public bool? IsFifthInkViewElementVisible
        {
            get { return (bool?)GetValue(IsFifthInkViewElementVisibleProperty); }
            set { SetValue(IsFifthInkViewElementVisibleProperty, value); }
        }

        public bool? IsSixthInkViewElementVisible
        {
            get { return (bool?)GetValue(IsSixthInkViewElementVisibleProperty); }
            set { SetValue(IsSixthInkViewElementVisibleProperty, value); }
        }

        public string FirstInkViewImagePath
        {
            get { return (string)GetValue(FirstInkViewImagePathProperty); }
            set { SetValue(FirstInkViewImagePathProperty, value); }
        }

        public string SecondInkViewImagePath
        {
            get { return (string)GetValue(SecondInkViewImagePathProperty); }
            set { SetValue(SecondInkViewImagePathProperty, value); }
        }

        public string ThirdInkViewImagePath
        {
            get { return (string)GetValue(ThirdInkViewImagePathProperty); }
            set { SetValue(ThirdInkViewImagePathProperty, value); }
        }

        public string FourthInkViewImagePath
        {
            get { return (string)GetValue(FourthInkViewImagePathProperty); }
            set { SetValue(FourthInkViewImagePathProperty, value); }
        }

        public string FifthInkViewImagePath
        {
            get { return (string)GetValue(FifthInkViewImagePathProperty); }
            set { SetValue(FifthInkViewImagePathProperty, value); }
        }

        public string SixthInkViewImagePath
        {
            get { return (string)GetValue(SixthInkViewImagePathProperty); }
            set { SetValue(SixthInkViewImagePathProperty, value); }
        }

        /// <summary>
        /// True clears keyboard focus and turns off three footer flags; false turns them back on.
        /// </summary>
        public bool IsConfirmInkFilledState
        {
            get { return (bool)GetValue(IsConfirmInkFilledStateProperty); }
            set { SetValue(IsConfirmInkFilledStateProperty, value); }
        }
        // 2022-02-18 Uspe1901-02対応 END

        // Uspe2401-01 - Upd start
        /// <summary>
        /// 現在(タスク)Connection Error確認ViewをShowしているかを取得/設定するためのプロパティ
        /// </summary>
        public bool? IsConnectionError
        {
            // Null stands for the unset default; the callback acts only on true or false.
            get { return GetValue(IsConnectionErrorProperty) as bool?; }
            set { SetValue(IsConnectionErrorProperty, value); }
        }

        /// <summary>
        /// usparkleメディアチェック≠0の場合、Processingを表示しているかを取得/設定するためのプロパティ
        /// </summary>
        public bool? IsProcessingStatus
        {
            get { return GetValue(IsProcessingStatusProperty) as bool?; }
            set { SetValue(IsProcessingStatusProperty, value); }
        }

        /// <summary>
        /// Ccc007:PauseRequestのCautionをShowしているかを取得/設定するためのDPプロパティ
        /// </summary>
        public bool? IsCautionPopupShow
        {
            get { return GetValue(IsCautionPopupShowProperty) as bool?; }
            set { SetValue(IsCautionPopupShowProperty, value); }
        }
        // Uspe2401-01 - Upd End

        /// <summary>
        /// 依存プロパティを登録します。
        /// </summary>
        private static DependencyProperty RegisterDependency<T>(string propertyName)
        {
            // Every property shares OnDependencyPropertyChanged, so a property added here also
            // needs a matching name branch there, or its changes do nothing. WPF calls the
            // callback only when the value actually changes, so setting the same value again has
            // no effect.
            return DependencyProperty.Register(
                propertyName,
                typeof(T),
                typeof(UsSmartGSView),
                new FrameworkPropertyMetadata(default(T), OnDependencyPropertyChanged)
                );
        }

        /// <summary>
        /// 依存プロパティ変更時の処理です。
        /// </summary>
        private static void OnDependencyPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it recovers the instance and picks a branch by
            // e.Property.Name. Each branch reads the property's current value rather than
            // e.NewValue, and only one branch can match per call.
            UsSmartGSView view = obj as UsSmartGSView;
            if (view != null)
            {
                if (e.Property.Name == nameof(view.MainAnimeImagePath))
                {
                    // Clearing first keeps the host from piling up animation controls across
                    // changes; a null path leaves it empty.
                    view.mainAnimeImage.Children.Clear();
                    if (view.MainAnimeImagePath != null)
                    {
                        // A new AnimationGIFControl is built on every change instead of
                        // retargeting the existing one.
                        var content = new AnimationGIFControl { AnimationPath = view.MainAnimeImagePath };
                        view.mainAnimeImage.Children.Add(content);
                    }
                }

                if (e.Property.Name == nameof(view.IkvAnimeImagePath))
                {
                    view.ikvAnimeImage.Children.Clear();
                    if (view.IkvAnimeImagePath != null)
                    {
                        var content = new AnimationGIFControl { AnimationPath = view.IkvAnimeImagePath };
                        view.ikvAnimeImage.Children.Add(content);
                    }
                }

                // Showing the combo box disables the footer's main button;
                // ComboBox_SelectionChanged turns it back on once an item is selected. Hidden
                // keeps the combo's layout space reserved.
                if (e.Property.Name == nameof(view.IsShowComboBox))
                {
                    // メインボタンをDisableにする
                    if (view.IsShowComboBox)
                    {
                        view.comboDefault.Visibility = Visibility.Visible;
                        view.comboBoxGrid.Visibility = Visibility.Visible;
                        view.commonFooter.IsMainButtonEnable = false;
                    }
                    else
                    {
                        // Hiding the combo enables the main button again whatever the selection
                        // state was.
                        view.comboDefault.Visibility = Visibility.Hidden;
                        view.comboBoxGrid.Visibility = Visibility.Hidden;
                        view.commonFooter.IsMainButtonEnable = true; // メインボタンをEnableにする
                    }
                }

                // Hidden rather than Collapsed, so the text and bar keep their space and the
                // layout does not shift as they toggle.
                if (e.Property.Name == nameof(view.IsShowProcessing))
                {
                    if (view.IsShowProcessing)
                    {
                        view.processingStr.Visibility = Visibility.Visible;
                        view.progressBar.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        view.processingStr.Visibility = Visibility.Hidden;
                        view.progressBar.Visibility = Visibility.Hidden;
                    }
                }

                // First Ink Reading画像の読込
                if (e.Property.Name == nameof(view.FirstInkViewImagePath))
                {
                    // A null path or a missing file leaves the previous image in place, so this
                    // branch never clears the Image. The path must be absolute for the Uri
                    // constructor, which is given no UriKind.
                    if (view.FirstInkViewImagePath != null && File.Exists(view.FirstInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.FirstInkViewImagePath);
                        image.EndInit();
                        view.firstIkvImage.Source = image;
                    }
                }

                // Second Ink Reading画像の読込
                if (e.Property.Name == nameof(view.SecondInkViewImagePath))
                {
                    // Same load rule as the first image; each path writes only its own Image
                    // control.
                    if (view.SecondInkViewImagePath != null && File.Exists(view.SecondInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.SecondInkViewImagePath);
                        image.EndInit();
                        view.secondIkvImage.Source = image;
                    }
                }

                // Third Ink Reading画像の読込
                if (e.Property.Name == nameof(view.ThirdInkViewImagePath))
                {
                    if (view.ThirdInkViewImagePath != null && File.Exists(view.ThirdInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.ThirdInkViewImagePath);
                        image.EndInit();
                        view.thirdIkvImage.Source = image;
                    }
                }

                // Fourth Ink Reading画像の読込
                if (e.Property.Name == nameof(view.FourthInkViewImagePath))
                {
                    if (view.FourthInkViewImagePath != null && File.Exists(view.FourthInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.FourthInkViewImagePath);
                        image.EndInit();
                        view.fourthIkvImage.Source = image;
                    }
                }

                // Fifth Ink Reading画像の読込
                if (e.Property.Name == nameof(view.FifthInkViewImagePath))
                {
                    if (view.FifthInkViewImagePath != null && File.Exists(view.FifthInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.FifthInkViewImagePath);
                        image.EndInit();
                        view.fifthIkvImage.Source = image;
                    }
                }

                // Sixth Ink Reading画像の読込
                if (e.Property.Name == nameof(view.SixthInkViewImagePath))
                {
                    if (view.SixthInkViewImagePath != null && File.Exists(view.SixthInkViewImagePath))
                    {
                        var image = new BitmapImage();
                        image.BeginInit();
                        image.UriSource = new Uri(view.SixthInkViewImagePath);
                        image.EndInit();
                        view.sixthIkvImage.Source = image;
                    }
                }

                // 5thタンク表示状態指定
                if (e.Property.Name == nameof(view.IsFifthInkViewElementVisible))
                {
                    // Collapsed takes the element out of layout so the other ink elements reflow;
                    // null matches neither branch and leaves visibility unchanged.
                    if (view.IsFifthInkViewElementVisible == true)
                    {
                        view.fiveInkElement.Visibility = Visibility.Visible;
                    }
                    else if (view.IsFifthInkViewElementVisible == false)
                    {
                        view.fiveInkElement.Visibility = Visibility.Collapsed;
                    }
                }

                // 6thタンク表示状態指定
                if (e.Property.Name == nameof(view.IsSixthInkViewElementVisible))
                {
                    // Same three-state rule as the fifth element, applied to sixInkElement.
                    if (view.IsSixthInkViewElementVisible == true)
                    {
                        view.sixInkElement.Visibility = Visibility.Visible;
                    }
                    else if (view.IsSixthInkViewElementVisible == false)
                    {
                        view.sixInkElement.Visibility = Visibility.Collapsed;
                    }
                }

                // On true, FocusSetting runs before the three footer flags are set to false; on
                // false all three are restored to true without touching focus.
                if (e.Property.Name == nameof(view.IsConfirmInkFilledState))
                {
                    if (view.IsConfirmInkFilledState)
                    {
                        FocusSetting(view);
                        view.commonFooter.IsDefaultFocusOnMain = false;
                        view.commonFooter.IsMainButtonDefault = false;
                        view.commonFooter.IsPriorityMode = false;
                    }
                    else if (!view.IsConfirmInkFilledState)
                    {
                        view.commonFooter.IsDefaultFocusOnMain = true;
                        view.commonFooter.IsMainButtonDefault = true;
                        view.commonFooter.IsPriorityMode = true;
                    }
                }

                // Connection Error確認Viewの表示⇔非表示
                if (e.Property.Name == nameof(view.IsConnectionError))
                {
                    // True or false always leaves exactly one of the two panels visible; null
                    // leaves both as they are.
                    if (view.IsConnectionError == true)
                    {
                        view.connectionError.Visibility = Visibility.Visible;
                        view.normal.Visibility = Visibility.Hidden;
                    }
                    else if (view.IsConnectionError == false)
                    {
                        view.connectionError.Visibility = Visibility.Hidden;
                        view.normal.Visibility = Visibility.Visible;
                    }
                }
                if (e.Property.Name == nameof(view.IsProcessingStatus))
                {
                    // Both panels are disabled, not just the visible one, so the connection-error
                    // panel is already disabled if it is shown while processing is flagged.
                    if (view.IsProcessingStatus == true)
                    {
                        view.processingStatus.Visibility = Visibility.Visible;
                        view.connectionError.IsEnabled = false;
                        view.normal.IsEnabled = false;
                    }
                    else if (view.IsProcessingStatus == false)
                    {
                        view.processingStatus.Visibility = Visibility.Hidden;
                        // Re-enabling depends on IsControlEnable. For example, with the caution
                        // popup true, processing going true and then false keeps both panels
                        // disabled; they come back only when the caution later turns false.
                        if (view.IsControlEnable())
                        {
                            view.connectionError.IsEnabled = true;
                            view.normal.IsEnabled = true;
                        }
                    }
                }

                // Ccc007 - Ins Start
                if (e.Property.Name == nameof(view.IsCautionPopupShow))
                {
                    // Works the same way as the processing overlay, and the two flags together
                    // decide when the panels are enabled again.
                    if (view.IsCautionPopupShow == true)
                    {
                        view.caution.Visibility = Visibility.Visible;
                        view.connectionError.IsEnabled = false;
                        view.normal.IsEnabled = false;
                    }
                    else if (view.IsCautionPopupShow == false)
                    {
                        // Hiding the caution re-enables the panels only if processing is not also
                        // flagged true.
                        view.caution.Visibility = Visibility.Hidden;
                        if (view.IsControlEnable())
                        {
                            view.connectionError.IsEnabled = true;
                            view.normal.IsEnabled = true;
                        }
                    }
                }
                // Ccc007 - Ins End
            }
        }

        /// <summary>
        /// Takes the focus scope that contains the footer, makes that scope its own logical focused
        /// element, then drops keyboard focus. If the scope is not an IInputElement, the cast
        /// passes null as the focused element.
        /// </summary>
        private static void FocusSetting(UsSmartGSView ctrl)
        {
            var parent = FocusManager.GetFocusScope(ctrl.commonFooter);
            FocusManager.SetFocusedElement(parent, parent as IInputElement);
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Checks only that the sender is a ComboBox, then reads the comboBox field. SelectedIndex
        /// -1 means nothing is selected, so the placeholder shows and the main button is disabled,
        /// the same state the IsShowComboBox branch sets when the combo appears.
        /// </summary>
        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                if (comboBox.SelectedIndex == -1)
                {
                    comboDefault.Visibility = Visibility.Visible;
                    commonFooter.IsMainButtonEnable = false;
                }
                else
                {
                    comboDefault.Visibility = Visibility.Hidden;
                    commonFooter.IsMainButtonEnable = true;
                }
            }
        }

        // Uspe2202-01 - ins- Start
        /// <summary>
        /// 本Viewが表示可能かを判定する
        /// </summary>
        /// <returns>true:本Viewが表示可能, false:本Viewが表示可能ではない</returns>
        private bool IsControlEnable()
        {
            // Both overlay flags must be other than true, and null counts as not shown. For
            // example, caution null and processing false returns true, while caution false and
            // processing true returns false.
            return ((IsCautionPopupShow != true) && (IsProcessingStatus != true));
        }
        // Uspe2401-01 - Ins- End
    }
}
