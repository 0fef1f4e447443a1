using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.Properties;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IServices
{
    /// <summary>smartGS情報取得処理サービスインターフェース</summary>
    public interface ISmartGSDLProcessService
    {
        /// <summary>
        /// リソース/SCRごとのGet結果
        /// key:id value:HttpGetのHRESULT
        /// </summary>
        Dictionary<string, uint> SmartGsDlFailDictionary { get; }

        /// <summary>
        /// InitializeProcessPreparation
        /// </summary>
        void Initialize(IDLSrcDstMakeHandler dLSrcDstMakeHandler, IGetApplicationUniqueInfoHandler getApplicationUniqueInfoHandler);

        /// <summary>smartGSフォルダー作成</summary>
        bool CreatSmartGSDLFolder();

        /// <summary>smartGSのダウンロード元/先パス作成</summary>
        bool GetSrcDstForSmartGS(out string src, out string dst, string deviceID, string pdr);

        /// <summary>smartGS解析処理</summary>
        ISmartGSContentsXMLInfo SmartGSXMLParse(string unZipSmartGSFolderPath, string langID);

        /// <summary>ファイルのダウンロード処理(リトライ込み)</summary>
        bool ExecuteObtainFile(string url, string path, IProxyInfo proxyInfo);

        /// <summary>smartGSファイル解凍</summary>
        string ExecuteSmartGSUnZip(string smartGSZipFilePath);
    }
}
