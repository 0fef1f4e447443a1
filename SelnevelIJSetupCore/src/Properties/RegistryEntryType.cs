namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// レジストリ書き込み時のエントリタイプ
    /// </summary>
    public enum RegistryEntryType
    {
        /// <summary>
        /// String型
        /// </summary>
        REGENTRY_STRING,
        /// <summary>
        /// Dword型
        /// </summary>
        REGENTRY_DWORD,
        /// <summary>
        /// QWord型
        /// </summary>
        REGENTRY_QWORD,
    }
}
