namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// テストプリントを行うサービスインターフェース
    /// </summary>
    public interface ITestPrintService
    {
        /// <summary>テストプリントデータの送信を行う</summary>
        bool SendTestPrintData(string printerName);
    }
}
