/*
 * Declares an online download use case that receives its XML-check, download source and
 * destination, and application-info handlers through Initialize, then runs one of four Execute
 * methods, each reporting a DownloadSetupResult. CancelProcess is the stop request, and progress
 * is exposed as process counts, byte sizes and the IsProcessing and IsCanceled flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IUseCases
{
    /// <summary>
    /// Extends INotifyPropertyChanged, so an implementation can raise PropertyChanged for the
    /// progress members below.
    /// </summary>
    public interface IOnlineProcessUseCase :INotifyPropertyChanged
    {
        int TotalProcessCount { get; }
        int CurrentProcessCount { get; }
        bool IsProcessing { get; }
        bool IsCanceled { get; }
        /// <summary>
        /// Unlike the other progress members, both byte sizes have setters, and ulong keeps them
        /// non-negative and lets them go past 4 GB.
        /// </summary>
        ulong AlreadyDownloadSize { get;set; }
        ulong DlTotalFilesSize { get; set; }

        /// <summary>
        /// UseCase初期化
        /// </summary>
        /// <param name="xMLCheckHandler">XMLCheckHandler</param>
        /// <param name="dLSrcDstMakeHandler">DLSrcDstMakeHandler</param>
        /// <param name="getApplicationUniqueInfoHandler">getApplicationUniqueInfoHandler</param>
        void Initialize(
            IXMLCheckHandler xMLCheckHandler,
            IDLSrcDstMakeHandler dLSrcDstMakeHandler,
            IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        /// <summary>
        /// 処理の中断を実施する
        /// </summary>
        void CancelProcess();

        /// <summary>
        /// オンラインDLのExecuteメソッド(最新化モード)
        /// </summary>
        /// <param name="latestType">最新化タイプ</param>
        /// <returns>DL結果</returns>
        DownloadSetupResult ExecuteLatestDLProcess(LatestType latestType);
        /// <summary>
        /// 「撤去被害軽減ドライバ」DL→Parseのみ
        /// </summary>
        /// <param name="latestType"></param>
        /// <returns></returns>
        DownloadSetupResult ExecuteOnlyLatestDLAndParse(LatestType latestType);
        /// <summary>
        /// 「機種専用ドライバ」DL→Parseのみ
        /// </summary>
        /// <param name="deviceID"></param>
        /// <returns></returns>
        DownloadSetupResult ExecuteOnlyModelLatestDLAndParse(string deviceID);
        /// <summary>
        /// EPMasterSetupDLとXML取得とParse
        /// </summary>
        /// <returns></returns>
        DownloadSetupResult ExecuteEPMasterSetupDLAndParse();
        /// <summary>
        /// LatestDLUI上書きDLリトライDictionary取得
        /// </summary>
        Dictionary<string, uint> LatestDlFailDictionary { get; }
        /// <summary>
        /// EIRUI上書きDLリトライDictionary取得
        /// </summary>
        Dictionary<string, uint> AppDlFailDictionary { get; }
    }
}
