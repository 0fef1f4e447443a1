namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// User info string object.
    /// </summary>
    public interface ICnwidssSetupUserInfoStringInfo
    {
        /// <summary>
        /// UserInfo char string.
        /// </summary>
        string UserInfoCharStr { get; set; }

        /// <summary>
        /// StrVersion string.
        /// </summary>
        string StrVersionStr { get; set; }
    }
}
