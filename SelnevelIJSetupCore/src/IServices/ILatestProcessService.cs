using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>最新情報取得処理サービスインターフェース</summary>
    public interface ILatestProcessService : INotifyPropertyChanged
    {
        /// <summary>強制終了フラグ</summary>
        bool IsCanceled { get; set; }

        /// <summary>ダウンロードした合計サイズ</summary>
        ulong AlreadyDownloadSize { get; set; }

        /// <summary>ダウンロード合計サイズ決定数</summary>
        int DLSizeDecisionCount { get; set; }

        /// <summary>ダウンロードする合計サイズ</summary>
        ulong DlTotalFilesSize { get; set;  }

        /// <summary>
        /// リソース/SCRごとのGet結果
        /// key:id value:HttpGetのHRESULT
        /// </summary>
        Dictionary<string, uint> LatestDlFailDictionary { get; }

        /// <summary>
        /// InitializeProcessPreparation
        /// </summary>
        void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecasePropertyChanged);

        /// <summary>最新情報ダウンロードフォルダ作成</summary>
        bool CreateLatestDLFolder();

        /// <summary>送信情報詳細ダウンロードフォルダ作成</summary>
        bool CreateSendDetailsDLFolder();

        /// <summary>最新情報のダウンロード元/先パス作成</summary>
        bool GetSrcDstForLatestXML(LatestType latestType, out string src, out string dst);

        /// <summary>最新情報のダウンロード元/先パス作成</summary>
        bool GetSrcDstForLatestXML(out string src, out string dst, string deviceID = null);

        /// <summary>送信情報詳細のダウンロード元/先パス作成</summary>
        bool GetSrcDstForSendDetailsXML(out string src, out string dst);

        /// <summary>最新情報ファイルの解析処理</summary>
        bool LatestXMLParse(string latestFilePath, out LatestXMLInfo latestXMLInfo);

        /// <summary>送信情報詳細ファイルの解析処理</summary>
        bool SendDetailsXMLParse(string sendDetailsFilePath, out SendDetailsXMLInfo sendDetailsXMLInfo);

        /// <summary>アプリケーションダウンロード情報作成</summary>
        List<IAppDownloadInfo> CreateAppDownloadInfo(LatestXMLInfo latestXMLInfo);

        /// <summary>ファイルのダウンロード処理(リトライ込み)</summary>
        DownloadResult ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        /// <summary>
        /// プロキシ認証情報取得
        /// </summary>
        /// <param name="proxyInfo">プロキシ情報</param>
        void GetProxyInfoFromOS(ref IProxyInfo proxyInfo);

        /// <summary>
        /// プロキシ認証情報取得
        /// ※ データ未設定よりOS取得、DL失敗よりUI表示
        /// </summary>
        /// <param name="proxyInfo">プロキシ情報</param>
        /// <param name="isSave">プロキシ情報を保存指定フラグ</param>
        bool GetProxyInfoFromUI(ref IProxyInfo proxyInfo, ref bool isSave);

        /// <summary>
        /// プロキシ設定をするためのプロキシ情報をOSに登録する。
        /// </summary>
        void SetProxyInfoToOS(IProxyInfo proxyInfo);

        /// <summary>ファイルダウンロードのサイズカウント初期化</summary>
        void InitializeFileSizeCount();
    }
}
