/*
 * Code-behind that, when the control loads, makes the location-service setting button at least 239
 * device-independent pixels wide and moves keyboard focus onto it.
 */
using System.Windows;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.View.Properties;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// UsInductionLocationServiceView.xaml の相互作用ロジック
    /// </summary>
    public partial class UsInductionLocationServiceView : DirectionFocusUserControl
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UsInductionLocationServiceView()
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
                // Fixing Width overrides the measured size. For example, a button measured at 180
                // becomes 239, while one measured at 260 keeps its layout width.
                locationServiceSetting.Width = 239d;
            }

            Keyboard.Focus(locationServiceSetting);
        }
    }
}
