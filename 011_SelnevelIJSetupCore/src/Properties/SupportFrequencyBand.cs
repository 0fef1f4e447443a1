namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// プリンターのサポート周波数帯
    /// この順番が現在サポートしているtaget機種のデータシートに則っています
    /// </summary>
    public enum SupportFrequencyBand
    {
        /// <summary>
        /// 定義なし
        /// </summary>
        Empty = 1,
        
        /// <summary>
        /// 2.4GHz
        /// </summary>
        _24GHz = 2,

        /// <summary>
        /// 5GHz
        /// </summary>
        _5GHz = 4,

        /// <summary>
        /// 2.4GHz及び5GHz
        /// </summary>
        _24_5GHz = 6,
    }
}
