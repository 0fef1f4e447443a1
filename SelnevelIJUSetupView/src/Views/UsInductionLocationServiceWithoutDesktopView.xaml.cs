/*
 * Code-behind that, once loaded, widens the location-service setting button to at least 239
 * device-independent pixels and gives it keyboard focus.
 */
using System.Windows;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.View.Properties;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// UsInductionLocationServiceWithoutDesktopView.xaml の相互作用ロジック
    /// </summary>
    public partial class UsInductionLocationServiceWithoutDesktopView : DirectionFocusUserControl
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UsInductionLocationServiceWithoutDesktopView()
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
            // ActualWidth is read at Loaded because it stays 0 until layout has run. A width of
            // 239 or more is not changed.
            if (locationServiceSetting.ActualWidth < 239d)
            {
                locationServiceSetting.Width = 239d;
            }

            Keyboard.Focus(locationServiceSetting);
        }
    }
}
