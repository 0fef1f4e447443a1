/*
 * Code-behind whose Loaded handler, hooked after InitializeComponent so the named button exists,
 * sets a 239-unit minimum width on the location-service setting button and then focuses it.
 */
using System.Windows;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.View.Properties;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// UsInductionLocationServiceWithoutDesktopAndSubButtonView.xaml の相互作用ロジック
    /// </summary>
    public partial class UsInductionLocationServiceWithoutDesktopAndSubButtonView : DirectionFocusUserControl
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UsInductionLocationServiceWithoutDesktopAndSubButtonView()
        {
            InitializeComponent();
            Loaded += InductionLocationServiceView_Loaded;
        }

        /// <summary>
        /// 位置情報設定ボタンにフォーカスを当てます
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント情報</param>
        private void InductionLocationServiceView_Loaded(object sender, RoutedEventArgs e)
        {
            if (locationServiceSetting.ActualWidth < 239d)
            {
                locationServiceSetting.Width = 239d;
            }

            // Keyboard focus, not just logical focus, is given here, so key presses reach the
            // button as soon as the control has loaded.
            Keyboard.Focus(locationServiceSetting);
        }
    }
}
