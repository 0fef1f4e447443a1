namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Which latest download to run: the common set or the set for one model.
    /// </summary>
    public enum LatestType
    {
        /// <summary>
        /// 共通
        /// </summary>
        New,
        /// <summary>
        /// 機種別
        /// </summary>
        Difference
    }
}
