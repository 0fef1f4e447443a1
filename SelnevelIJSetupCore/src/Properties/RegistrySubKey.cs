namespace Selnevel.IJ.Setup.Core.Properties
{
    /// <summary>
    /// レジストリ書き込み時のサブキー
    /// </summary>
    public enum RegistrySubKey
    {
        /// <summary>
        /// サブキー：最新デバイス
        /// </summary>
        LATEST_DEVICE,
        /// <summary>
        /// サブキー：インストールデバイス
        /// </summary>
        INSTALLED_DEVICE,
        /// <summary>
        /// サブキー：インストールデバイスSerial
        /// </summary>
        INSTALLED_DEVICE_SERIAL,
        /// <summary>
        /// サブキー：実行履歴
        /// </summary>
        EXECUTIONLOG,
        /// <summary>
        /// サブキー：インストールアプリ
        /// </summary>
        INSTALL_APP,
        /// <summary>
        /// サブキー：インストールアプリのルートパス
        /// </summary>
        INSTALL_APPROOT
    }
}
