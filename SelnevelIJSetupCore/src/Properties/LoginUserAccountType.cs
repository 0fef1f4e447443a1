namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// Account type of the logged-in user; Empty means not yet determined.
    /// </summary>
    public enum LoginUserAccountType
    {
        /// <summary>
        /// 空
        /// </summary>
        Empty,
        /// <summary>
        /// 管理者ユーザーアカウント
        /// </summary>
        Admin,
        /// <summary>
        /// 標準ユーザーアカウント
        /// </summary>
        Standard
    }
}
