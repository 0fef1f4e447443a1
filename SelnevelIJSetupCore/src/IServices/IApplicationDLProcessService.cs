using System.Collections.Generic;
using System.ComponentModel;

using Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary> 申込処理サービスインターフェース</summary>
    public interface IApplicationDLProcessService : INotifyPropertyChanged
    {
        /// <summary>強制終了フラグ</summary>
        bool IsCanceled { get; set; }

        /// <summary>ダウンロードした合計サイズ</summary>
        ulong AlreadyDownloadSize { get; set; }

        /// <summary>ダウンロード合計サイズ決定数</summary>
        int DLSizeDecisionCount { get; set; }

        /// <summary>ダウンロードする合計サイズ</summary>
        ulong DlTotalFilesSize { get; set; }

        /// <summary>
        /// アプリケーション リソースごとのGet結果
        /// Key: リソースID, Value: HttpGetのHRESULT
        /// </summary>
        Dictionary<string, uint> AppDlFailDictionary { get; }

        /// <summary>
        /// InitializeProcessPreparation
        /// </summary>
        void Initialize(IXMLCheckHandler xMLCheckHandler, IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler, ref PropertyChangedEventHandler usecasePropertyChanged);

        /// <summary>アプリケーションXMLダウンロードフォルダ作成</summary>
        bool CreateAppXMLDLFolder();

        /// <summary>アプリケーションモジュールダウンロードフォルダ作成</summary>
        bool CreateAppModuleDLFolder();

        /// <summary>アプリケーションXMLのダウンロード元/先パス作成</summary>
        bool GetSrcDstForAppXML(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst);

        /// <summary>アプリケーションモジュールのダウンロード元/先パス作成</summary>
        bool GetSrcDstForAppModule(IAppDownloadInfo appDownloadInfo, LatestType latestType, out string src, out string dst);

        /// <summary>アプリケーションXMLファイルの解析処理</summary>
        bool ApplicationXMLParse(string appXMLFilePath, out ApplicationXMLInfo applicationXMLInfo);

        /// <summary>アプリケーションモジュール情報取得</summary>
        bool GetAppModuleDLInfo(ApplicationXMLInfo applicationXMLInfo, out string url, out string version);

        /// <summary>ファイルのダウンロード処理(リトライ込み)</summary>
        bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        /// <summary>Application Zipファイル解凍</summary>
        string ExecuteApplicationUnZip(string appZipFilePath);

        /// <summary> ファイルダウンロードのサイズカウント初期化 </summary>
        void InitializeFileSizeCount();
    }
}
