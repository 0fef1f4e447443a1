namespace Selnevel.IJ.USetup.ViewModel.Properties
{
    /// <summary>
    /// USetupで開くWEBページの用途
    /// </summary>
    public enum USetupWebManualType
    {
        /// <summary>
        /// 案内動画
        /// </summary>
        WEB_AddPrinter,

        /// <summary>
        /// 非対応OS
        /// </summary>
        WEB_UnsupportedOS,

        /// <summary>
        /// シリアル番号を表示できないEPシリーズ対象
        /// </summary>
        WEB_SerialNumberEPOnly,

        /// <summary>
        /// シリアル番号を表示可能なIJ・EPシリーズ対象
        /// </summary>
        WEB_SerialNumberIJEP
    }
}
