/*
 * Code-behind for a control whose add-printer button, once the control has loaded, is widened to
 * at least 239 device-independent pixels and given keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Selnevel.IJ.Common.View.Views;

namespace Selnevel.IJ.USetup.View.Views
{
    /// <summary>
    /// AddPrinterView.xaml の相互作用ロジック
    /// </summary>
    public partial class AddPrinterView : UserControl
    {
        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public AddPrinterView()
        {
            InitializeComponent();
            // The handler is hooked after InitializeComponent and runs at Loaded, when ActualWidth
            // has been measured. A button already 239 or wider is left at its layout width.
            Loaded += AddPrinterView_Loaded;
        }

        /// <summary>
        /// 読み込み後処理
        /// 「プリンターを追加」ボタンのサイズを調整し、フォーカスさせます
        /// </summary>
        /// <param name="sender">イベント発行者</param>
        /// <param name="e">イベント情報</param>
        private void AddPrinterView_Loaded(object sender, RoutedEventArgs e)
        {
            //  「プリンターを追加」ボタンのサイズを取得し、幅最小値に満たない場合は、最小値を設定します
            if (addPrinter.ActualWidth < 239d)
            {
                addPrinter.Width = 239d;
            }

            //  「プリンターを追加」ボタンにフォーカスを当てます
            Keyboard.Focus(addPrinter);
        }
    }
}
