using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// USetup用のViewModelConstants
    /// </summary>
    public interface IUSetupViewModelConstants : IViewModelConstants
    {
        /// <summary>
        /// CLS認証画面イベント名:入力文字確認
        /// </summary>
        string Eventname_cls_inputpass { get; }

        /// <summary>
        /// CLS認証画面イベント名:入力文字確認スキップ
        /// </summary>
        string Eventname_cls_inputpassskip { get; }

        /// <summary>
        /// 対象プリンタ検出結果取得画面イベント名
        /// </summary>
        string Eventname_detect_target_cls_printer_result { get; }

        /// <summary>
        /// セットアップ共通規約処理
        /// </summary>
        string Eventname_setup_share_agreement { get; }

        /// <summary>
        /// CLS非対応プリンター検出画面イベント名
        /// </summary>
        string Eventname_unsupport_printer_detect { get; }

        /// <summary>
        /// 接続結果画面イベント名
        /// </summary>
        string Eventname_search_result_list { get; }

        /// <summary>
        /// EPMasterSetup実行結果画面イベント名
        /// </summary>
        string Eventname_epmastersetup_execute_result { get;}

        /// <summary>
        /// EPMasterSetup失敗画面イベント名
        /// </summary>
        string Eventname_epmastersetup_fail { get; }
    }
}
