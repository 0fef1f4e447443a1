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
        Unknown = 1,
        
        /// <summary>
        /// 2.4GHz
        /// </summary>
        Frequency2400 = 2,

        /// <summary>
        /// 5GHz
        /// </summary>
        Frequency5000 = 4,

        /// <summary>
        /// 2.4GHz及び5GHz
        /// </summary>
        FrequencyAll = 6,
    }
}
