namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// EPMasterSetupからUSetupに連携するデータ用インターフェース
    /// </summary>
    public interface IIntegartionDataFromEPMasterSetupToUSetup
    {
        /// <summary>
        /// 処理結果
        /// </summary>
        string RESULT { get; set; }

        /// <summary>
        /// エラー内容のメッセージ
        /// </summary>
        string FAILDETAIL { get; set; }

        /// <summary>
        /// 再起動要否フラグ
        /// </summary>
        int RESTART { get; set; }

        /// <summary>
        /// プリンタ名
        /// </summary>
        string PRTNAME { get; set; }

        /// <summary>
        /// シリアル番号
        /// </summary>
        string SERIAL { get; set; }

        /// <summary>
        /// USB接続フラグ
        /// </summary>
        int USB { get; set; }

        /// <summary>
        /// プリンタアイコンファイル名
        /// </summary>
        string PRTICONNAME { get; set; }

        /// <summary>
        /// テストページ印刷フラグ
        /// </summary>
        bool TESTPRINT { get; set; }
    }
}
