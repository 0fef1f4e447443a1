/*
 * Declares read-only configuration values for the setup core: launch argument strings, a named
 * pipe server name, file paths, a device query timeout, an admin flag, and lists of CLS SSID
 * strings and infrastructure device type numbers.
 */
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.Properties
{
    public interface ICoreConstants
    {
        /// <summary>
        ///　EIS起動引数の第1引数用文字列
        /// </summary>
        string EisFirstExeParam { get; }
        /// <summary>
        /// 名前付きパイプサーバ名
        /// </summary>
        string PipeServerName { get; }
        /// <summary>
        /// DLログ出力先
        /// </summary>
        string LogOutPath { get; }
        /// <summary>
        /// ByPassWordフラグファイルパス
        /// </summary>
        string CommunityNameStoreLocationIndicateFilePath { get; }
        /// <summary>
        /// 探索待ちタイムアウト時間
        /// </summary>
        int TimeoutForQueryDeviceList { get; }
        /// <summary>
        /// 管理者権限があると検出できているか
        /// </summary>
        bool IsAdminAuth { get; }

        /// <summary>
        /// These lists are get-only, but callers can still modify the returned List objects
        /// themselves.
        /// </summary>
        List<string> ClsSsid { get; }
        /// <summary>
        /// ConnectionInfoUnit.SSIDの文字列が対象のCLSSSIDで終わっているかを判定するためのStr
        /// </summary>
        List<string> CidEnd { get; }
        List<int> InfraDeviceType { get; }

        #region EPMaster/MasterCodeDL用のApp専用値
        string EPMasterSetupAppIDForOtherLayer { get; }
        string EPMFirstExeParam { get; }
        string EPMUserNameParam { get; }
        string EPMIntegrationFolderParam { get; }
        #endregion
    }
}
