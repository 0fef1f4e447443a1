/*
 * Code-behind that, once the control has loaded, gives the location-service setting button a
 * minimum width of 239 device-independent pixels and keyboard focus.
 */
using System.Windows;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;
using Selnevel.IJ.USetup.View.Properties;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// UsInductionLocationServiceWithoutSubButtonView.xaml の相互作用ロジック
    /// </summary>
    public partial class UsInductionLocationServiceWithoutSubButtonView : DirectionFocusUserControl
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public UsInductionLocationServiceWithoutSubButtonView()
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

            // Focus follows the width change, so the button already has its final size when it
            // becomes the keyboard target.
            Keyboard.Focus(locationServiceSetting);
        }
    }
}
