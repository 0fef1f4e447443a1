namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// Web取扱説明書の表示を行うサービスインターフェース
    /// </summary>
    public interface IWebManualService
    {
        /// <summary>指定URLをブラウザで開く</summary>
        void OpenWebManualViaBrowser(string url);
    }
}
