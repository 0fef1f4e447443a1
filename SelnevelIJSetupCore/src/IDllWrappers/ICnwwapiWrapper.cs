using System;
using System.Collections.Generic;

using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// プリンタプロパティページアプリのラッピングするインターフェース
    /// </summary>
    public interface ICnwwapiWrapper
    {
        /// <summary>
        /// プロセスの生成(短時間)
        /// </summary>
        CnwwapiError CnwwapiCreateProcess(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// プロセスの生成(長時間)
        /// </summary>
        CnwwapiError CnwwapiCreateProcessForLongTime(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// プロセスの生成(ユーザー権限)
        /// </summary>
        CnwwapiError CnwwapiCreateProcessUserAuthority(string cmdLine, string currentDir, out uint exitCode, uint waitProcessTimeout);

        /// <summary>
        /// キーを作成する
        /// </summary>
        bool CnwwapiCreateRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        /// <summary>
        /// レジストリキー有無を確認する
        /// </summary>
        bool CnwwapiIsExistsRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        /// <summary>
        /// DWORD or SZ (Unicode string) or QWORDを格納
        /// </summary>
        bool CnwwapiSetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, T setValue) where T : IComparable;

        /// <summary>
        /// MULTI_SZ (Unicode string)を格納
        /// </summary>
        bool CnwwapiSetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, string[] setString);

        /// <summary>
        /// DWORD or SZ (Unicode string) or QWORDを取得
        /// </summary>
        bool CnwwapiGetRegValue<T>(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out T getValue) where T : IComparable;

        /// <summary>
        /// MULTI_SZ (Unicode string)を取得
        /// </summary>
        bool CnwwapiGetRegMultiString(CnwwapiHkeyFlag cnwwapiKey, string subKey, string entry, out string[] getString);

        /// <summary>
        /// レジストリキーを削除する
        /// </summary>
        bool CnwwapiDeleteRegKey(CnwwapiHkeyFlag cnwwapiKey, string subKey);

        /// <summary>
        /// 指定したサブキーのエントリ削除
        /// </summary>
        bool CnwwapiSHDeleteValue(CnwwapiHkeyFlag cnwwapiKey, string subKey, string value);

        /// <summary>
        /// プロキシ認証情報取得
        /// </summary>
        bool CnwwapiReadProxy(string target, out string userName, out string password);

        /// <summary>
        /// プロキシ認証情報を資格情報として登録
        /// </summary>
        bool CnwwapiWriteProxy(string target, string userName, string password);

        /// <summary>
        /// プロキシ設定ダイアログ表示
        /// </summary>
        bool CnwwapiShowUIInputProxy(IntPtr hWnd, string caption, string message, out string userName, out string password, ref bool isSave);

        /// <summary>
        /// プロキシ資格情報を削除する
        /// </summary>
        bool CnwwapiDeleteProxy(string targetName);

        /// <summary>
        /// ファイアーウォールに例外設定登録する
        /// </summary>
        bool CnwwapiAddFirewallSetting(string path, string name, CnwwapiFirewallProfile fwProfile, string description);

        /// <summary>
        /// ファイアーウォールから例外設定削除する
        /// </summary>
        bool CnwwapiRemoveFirewallSetting(string path, string name);

        /// <summary>
        /// デフォルトプリンタ名取得
        /// </summary>
        bool CnwwapiGetDefaultPrinter(out string printerName);

        /// <summary>
        /// デフォルトプリンタ設定
        /// </summary>
        bool CnwwapiSetDefaultPrinter(string setPrinterName);

        /// <summary>
        /// プリンタ テスト印刷
        /// </summary>
        bool CnwwapiTestPrint(string printerName);

        /// <summary>
        /// フォルダの作成
        /// </summary>
        void CreateDirectory(string folderPath);

        /// <summary>
        /// Windows10の既定のプリンター機能の動作設定を確認する
        /// </summary>
        bool CnwwapiIsEnableOSDefaultPrinterFuncStatus();

        /// <summary>
        /// 指定INIファイルより文字列を取得する
        /// </summary>
        bool CnwwapiGetStringFromINI(string iniPath, string section, string key, out string retString);

        /// <summary>
        /// 接続している存在するNICの情報取得
        /// </summary>
        bool CnwwapiGetAdaptersInfo(out List<ICnwwapiNicInfo> nicInfo);

        /// <summary>
        /// デフォルトブラウザの場所を取得
        /// </summary>
        bool CnwwapiGetDefaultBrowserPath(out string path);

        /// <summary>
        /// リンクファイルを作成
        /// </summary>
        bool CnwwapiCreateLink(
            string destPath,
            string linkURL,
            bool isNeedUpdate,
            bool isCreateDesktop);

        /// <summary>
        /// 現在のシステムの日付と時刻を、値が協定世界時 (UTC) で表される FILETIME 構造体として取得します。
        /// </summary>
        bool CnwwapiGetSystemTimeAsFileTime(out string timeStr);

        /// <summary>
        /// 使用可能なすべてのポート名を一覧表示するために使用されます。
        /// メモ　ポートをカンマ区切りで返します。
        /// </summary>
        bool CnwwapiEnumPorts(out List<string> portName);

        /// <summary>
        /// インターネット ショートカット作成
        /// </summary>
        void CreateInternetShortcut(string fullPath, string url);

        /// <summary>
        /// インターネットにアクセスする許可があるかどうかを確認。
        /// </summary>
        bool CnwwapiIsInternetEnabled();

        /// <summary>
        ///  位置情報サービスの設定を取得
        /// </summary>
        bool CnwwapiIsDeniedLocationService();

        /// <summary>
        ///  位置情報サービスの設定を取得
        /// </summary>
        bool CnwwapiIsDeniedLocationServiceForOtherProcess();
    }
}
