using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>
    /// プロセス間通信を行うサービスインターフェース
    /// </summary>
    public interface IProcessCommService
    {
        /// <summary>
        /// サーバーの作成
        /// </summary>
        bool CreateServer();

        /// <summary>
        /// クライアントの接続待機
        /// </summary>
        /// <param name="timeoutForConnection">process wait for connection(default is 5 sec)</param>
        /// <returns>処理結果　成功true　失敗false</returns>
        Task<bool> WaitConnectionAsync(int timeoutForConnection);

        /// <summary>
        /// クライアントからの接続待機
        /// </summary>
        /// <param name="pipeName">パイプ名称</param>
        /// <param name="sendDataDictionary">プロセス間通信で送信するデータ情報</param>
        /// <returns>処理結果　成功true　失敗false</returns>
        bool ConnectAndSendData(string pipeName, IReadOnlyDictionary<string, object> sendDataDictionary);

        /// <summary>データの送信</summary>
        /// <param name="sendDataDictionary">プロセス間通信で送信するデータ情報</param>
        /// <returns>処理結果　成功true　失敗false</returns>
        bool SendData(IReadOnlyDictionary<string, object> sendDataDictionary);

        /// <summary>データの受信</summary>
        /// <returns>受信したデータ</returns>
        IReadOnlyDictionary<string, object> ReceiveData();

        /// <summary>終了依頼イベントの取得</summary>
        /// <param name="request">リクエスト情報</param>
        /// <returns>処理結果　依頼ありtrue　依頼なしfalse</returns>
        bool IsCommEndRequest(IReadOnlyDictionary<string, object> request);

        /// <summary>
        /// クローズとサーバーの作成
        /// </summary>
        bool CloseAndCreateServer();
    }
}
