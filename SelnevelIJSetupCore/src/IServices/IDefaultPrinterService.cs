namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// デフォルトプリンタの取得設定を行うサービスインターフェース
    /// </summary>
    public interface IDefaultPrinterService
    {
        /// <summary>
        /// Legacyデフォルトプリンタ設定がONかどうか
        /// </summary>
        /// <returns> ON：true、OFF：false </returns>
        bool IsLegacyDefaultPrinterMode();

        /// <summary>対象プリンタに設定する</summary>
        void SetAsDefaultPrinter(string printerName);

        /// <summary>現在の設定値取得</summary>
        string GetDefaultPrinter();
    }
}
