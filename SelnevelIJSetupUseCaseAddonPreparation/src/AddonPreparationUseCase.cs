/*
 * Groups the setup steps that prepare add-on applications behind one use-case object. The
 * constructor pulls four services out of the list handed to its base class, passes each through
 * LoggerFactory.CreateAutoLogger, and keeps the results in read-only fields. Most public methods
 * hand their arguments straight to one of those services and return its result unchanged, so
 * installing, launching and registry writing all happen inside the services. The class adds its
 * own logic in three places: it builds .url shortcut paths under the all-users desktop and Start
 * menu programs folders, it decides from two registry values whether the EIR step must run, and it
 * copies registry strings into out parameters only when the read succeeds. The four service fields
 * are the only state, and they are set once in the constructor.
 */
namespace Selnevel.IJ.Setup.UseCase.AddonPreparation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Selnevel.IJ.Common.Core.ModelBase;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
    using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
    using Selnevel.IJ.Setup.Core.IServices;
    using Selnevel.IJ.Setup.Core.IUseCases;
    using Selnevel.IJ.Setup.Core.Properties;

    /// <summary>
    /// UseCase
    /// </summary>
    public class AddonPreparationUseCase : UseCaseBase, IAddonPreparationUseCase
    {
        /// <summary>  AppInstallService </summary>
        private readonly IAppInstallService appInstallService;

        /// <summary> AppExecuteService </summary>
        private readonly IAppExecuteService appExecuteService;

        /// <summary> AppInfoRegisterService </summary>
        private readonly IAppInfoRegisterService registerService;

        /// <summary> WebManualService </summary>
        private readonly IWebManualService webManualService;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceList">serviceList</param>
        public AddonPreparationUseCase(IEnumerable<object> serviceList)
            : base(serviceList)
        {
            // Each service is looked up by its interface type and cast with as, so an object in
            // the list that does not implement the interface becomes null before it reaches
            // CreateAutoLogger. The four lines are independent, and their order does not matter.
            this.appInstallService = LoggerFactory.CreateAutoLogger<IAppInstallService>(this.ExtractService(typeof(IAppInstallService)) as IAppInstallService);
            this.appExecuteService = LoggerFactory.CreateAutoLogger<IAppExecuteService>(this.ExtractService(typeof(IAppExecuteService)) as IAppExecuteService);
            this.registerService = LoggerFactory.CreateAutoLogger<IAppInfoRegisterService>(this.ExtractService(typeof(IAppInfoRegisterService)) as IAppInfoRegisterService);
            this.webManualService = LoggerFactory.CreateAutoLogger<IWebManualService>(this.ExtractService(typeof(IWebManualService)) as IWebManualService);
        }

        /// <summary>
        /// OpenEndWebsite
        /// </summary>
        public void OpenEndWebsite(string url)
        {
            // The URL is passed through without a check here, so any handling of a null or empty
            // value is left to the web manual service.
            this.webManualService.OpenWebManualViaBrowser(url);
        }

        /// <summary>
        /// Create desktop shortcut end-webpage with local file.
        /// </summary>
        /// <param name="urlPath">Web URL.</param>
        /// <param name="fileName">Desktop shortcut name.</param>
        public void CreateDesktopShortcut(string urlPath, string fileName)
        {
            // If either argument is null or empty, the method returns silently: no shortcut is
            // created and nothing is traced.
            if (string.IsNullOrEmpty(urlPath) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // CommonDesktopDirectory is the desktop shared by all users, so the shortcut appears
            // for every account rather than only the one running setup.
            string desktopDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonDesktopDirectory);
 
            // The .url extension is appended to the name, so a fileName of "Manual" gives
            // "Manual.url" on the common desktop. Despite the variable name, it holds the full
            // file name, not only the extension.
            string fileExtension = fileName + ".url";
            string shortcutPath = Path.Combine(desktopDir, fileExtension);          

            // An existing file with that name is left untouched, so running setup again neither
            // overwrites nor duplicates the desktop shortcut; only the trace message records the
            // skip.
            if (!File.Exists(shortcutPath))
            {
                this.registerService.CreateInternetShortcut(shortcutPath, urlPath);
                // The trace is written after the service call returns, so if
                // CreateInternetShortcut throws, no creation line is logged.
                CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", shortcutPath, urlPath));
            }
            else
            {
                CrossModelHandler.TraceLog("DesktopShortcut is already exists.");
            }
        }

        /// <summary>
        /// Create start menu shortcut end-webpage with local file.
        /// </summary>
        /// <param name="urlPath">Shortcut path</param>
        /// <param name="folderName">Folder name</param>
        /// <param name="fileName">Desktop shortcut name.</param>
        public void CreateStartmenuShortcut(string urlPath, string folderName, string fileName)
        {
            // All three arguments must be non-empty; otherwise nothing is created and the call
            // returns without logging.
            if (string.IsNullOrEmpty(urlPath) || string.IsNullOrEmpty(folderName) || string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // CommonPrograms is the all-users Start menu programs folder, and the shortcut goes
            // into a product subfolder beneath it.
            string startmenuDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonPrograms);
            string productDir = Path.Combine(startmenuDir, folderName);

            // The folder is created only when it is missing, so the shortcut written below has a
            // parent directory; an existing folder is reused and only noted in the trace.
            if (!Directory.Exists(productDir))
            {
                this.registerService.CreateDirectory(productDir);
            }
            else
            {
                CrossModelHandler.TraceLog("Directory is already exists.");
            }
            
            // For folderName "Tools" and fileName "Guide", the path becomes
            // CommonPrograms\Tools\Guide.url.
            string fileExtension = fileName + ".url";
            string shortcutPath = Path.Combine(productDir, fileExtension);

            // Unlike the desktop case, there is no existence check here, so the call is made even
            // when the file is already present; what happens to the old file depends on the
            // register service.
            this.registerService.CreateInternetShortcut(shortcutPath, urlPath);
            CrossModelHandler.TraceLog(string.Format(CultureInfo.InvariantCulture, "CreateShortcut path:{0}  url:{1}", shortcutPath, urlPath));
        }
        
        /// <summary>
        /// インストール可能なEIRを実行状態にする
        /// </summary>
        /// <param name="installer">アプリインストーラー情報の格納オブジェクト</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool InstallEIR(IAppInstaller installer)
        {
            // Returns the install service's success flag as it is; this layer adds no checks or
            // logging of its own.
            return this.appInstallService.InstallEIR(installer);
        }

        /// <summary>
        /// EIRの実行必要のチェック
        /// </summary>
        /// <returns>true:必要 false:必要でない</returns>
        public bool IsNeedExecuteEIR()
        {
            // When the install service field is null, the method reports that EIR need not run and
            // does not read the registry.
            if (this.appInstallService == null)
            {
                return false;
            }

            uint setupRunValue;
            uint runTypeValue;
            // Both values are read from the EIR registry key. Because of &&, RunType is not read
            // when MSetupRun cannot be read, and a failed read of either value gives false.
            if (this.appExecuteService.GetOtherAppRegistry(ReadOnlyRegistrySubKey.READREG_EIR, "MSetupRun", out setupRunValue)
                && this.appExecuteService.GetOtherAppRegistry(ReadOnlyRegistrySubKey.READREG_EIR, "RunType", out runTypeValue))
            {
                // Only the pair MSetupRun = 1 and RunType = 1 asks for a run. For example,
                // MSetupRun = 1 with RunType = 0 falls through to false.
                if (setupRunValue == 1u && runTypeValue == 1u)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// execute EIR registry から EIRのEXEのパスを取得
        /// </summary>
        /// <param name="path">EXEのパス</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool GetEIRExecutePath(out string path)
        {
            // path is set to an empty string first, so callers get a defined value even when the
            // registry read fails and false is returned.
            path = string.Empty;
            string appPath;
            if (!this.appExecuteService.GetOtherAppRegistry(ReadOnlyRegistrySubKey.READREG_EIR, "AppPath", out appPath))
            {
                return false;
            }

            // The registry string is handed back exactly as read; nothing here checks that the
            // executable exists at that path.
            path = appPath;
            return true;
        }

        /// <summary>
        /// EIRのサイレントモードを起動する
        /// </summary>
        /// <param name="appInfo">実行情報のオブジェクト</param>
        /// <returns>true:成功 false:失敗</returns>
        /// <exception cref="Exception">起動処理に失敗時にスローする</exception>
        public bool ExecuteEIR_SilentMode(IEIRExecuteInfo appInfo)
        {
            // The silent launch is delegated entirely, so the exception documented for a launch
            // failure comes up from the service unchanged.
            return this.appExecuteService.ExecuteEIR_SilentMode(appInfo);
        }

        /// <summary>
        /// EIRのブラウザ起動を行う
        /// </summary>
        /// <param name="appInfo">実行情報のオブジェクト</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool ExecuteEIR_OpenBrowser(IEIRExecuteInfo appInfo)
        {
            // Forwards the EIR execute info unchanged and returns the service's success flag, the
            // same as the silent-mode launch.
            return this.appExecuteService.ExecuteEIR_OpenBrowser(appInfo);
        }

        /// <summary>
        /// AWIを起動する
        /// </summary>
        /// <param name="appInfo">実行情報のオブジェクト</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool ExecuteAWI(IAppExecuteInfo appInfo)
        {
            // Takes the general IAppExecuteInfo rather than the EIR-specific info; the call and
            // its result are passed through without change.
            return this.appExecuteService.ExecuteAWI(appInfo);
        }

        /// <summary>
        /// ドライバーインストール,レジストリの更新,CNBPからの依頼の処理完了後の通知書をイベントログに記載する
        /// </summary>
        /// <param name="printer">プリンター情報の格納オブジェクト</param>
        public void CreateConnectInfo(IPrinter printer)
        {
            // Delegates to the register service. Since nothing is returned, failures can reach the
            // caller only as exceptions from that service.
            this.registerService.CreateConnectInfo(printer);
        }

        /// <summary>
        /// レジストリInstalledのプリンタ固有の情報（ドライバのバージョン）を設定する
        /// </summary>
        /// <param name="printerCategory">PrinterCategory</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="entry">レジストリキー名</param>
        /// <param name="regType">設定値のレジストリエントリータイプ</param>
        /// <param name="value">インストール予定のドライバ住所バージョン</param>
        /// <exception cref="KeyNotFoundException">
        /// 対象のrootキー配下に対象キーが存在しない場合発生する。<br/>
        /// 対象のrootキー配下にプリンタカテゴリ名のキーが存在しない場合発</br>
        /// 対象のrootキー配下にプリンタカテゴリ名のキー配下にDeviceIDのキーが存在しない場合発生する。
        /// </exception>
        /// <exception cref="SecurityException">レジストリキーに対して必要なレジストリキーのアクセス権がない場合発生する。</exception>
        /// <exception cref="UnauthorizedAccessException">アクセスレジストリキーが読み取り専用の場合に発生する。</exception>
        public void SetRegistryInstalledDevice(string printerCategory, string deviceID, string entry, RegistryEntryType regType, string value)
        {
            // The KeyNotFoundException, SecurityException and UnauthorizedAccessException listed
            // above come from the register service, because this method neither catches nor checks
            // anything.
            this.registerService.SetRegistryInstalledDevice(printerCategory, deviceID, entry, regType, value);
        }

        /// <summary>
        /// レジストリInstalledのプリンタ固有の情報の設定場所のシリアル番号枝にドライバのバージョン情報をレジストリに設定する
        /// </summary>
        /// <param name="printerCategory">PrinterCategory</param>
        /// <param name="deviceID">DeviceID</param>
        /// <param name="serialNumber">登録をしたいプリンタのシリアル番号</param>
        /// <param name="entry">レジストリキー名</param>
        /// <param name="regType">設定値のレジストリエントリータイプ</param>
        /// <param name="value">インストール予定のドライバ住所バージョン</param>
        /// <exception cref="KeyNotFoundException">
        /// 対象のrootキー配下に対象キーが存在しない場合発生する。
        /// 対象のrootキー配下にプリンタカテゴリ名のキーが存在しない場合発生する。
        /// 対象のrootキー配下にプリンタカテゴリ名のキー配下にDeviceIDのキーが存在しない場合発生する。
        /// 対象のrootキー配下にプリンタカテゴリ名のキー配下にDeviceIDのキー配下にシリアル番号枝のキーが存在しない場合発生する。
        /// </exception>
        /// <exception cref="SecurityException">レジストリキーに対して必要なレジストリキーのアクセス権がない場合発生する。</exception>
        /// <exception cref="UnauthorizedAccessException">アクセスレジストリキーが読み取り専用の場合に発生する。</exception>
        public void SetRegistryInstalledSerealDevice(string printerCategory, string deviceID, string serialNumber, string entry, RegistryEntryType regType, string value)
        {
            // Forwarded the same way as the per-device setter; the serial number adds one more key
            // level that the documented KeyNotFoundException covers.
            this.registerService.SetRegistryInstalledSerealDevice(printerCategory, deviceID, serialNumber, entry, regType, value);
        }

        /// <summary>
        /// レジストリLatestDeviceのプリンタ固有の情報（IP）を設定する
        /// </summary>
        /// <param name="entry">レジストリキー名</param>
        /// <param name="regType">設定値のレジストリエントリータイプ</param>
        /// <param name="value">対象のプリンタのシリアル番号</param>
        /// <exception cref="KeyNotFoundException">
        /// 対象のrootキー配下に対象キーが存在しない場合発生する。<br/>
        /// 対象のrootキー配下にプリンタカテゴリ名のキーが存在しない場合発</br>
        /// 対象のrootキー配下にプリンタカテゴリ名のキー配下にDeviceIDのキーが存在しない場合発生する。
        /// </exception>
        /// <exception cref="SecurityException">レジストリキーに対して必要なレジストリキーのアクセス権がない場合発生する。</exception>
        /// <exception cref="UnauthorizedAccessException">アクセスレジストリキーが読み取り専用の場合に発生する。</exception>
        public void SetRegistryLatestDevice(string entry, RegistryEntryType regType, string value)
        {
            // Passes the entry name, entry type and value unchanged to the register service, so
            // its documented exceptions reach the caller directly.
            this.registerService.SetRegistryLatestDevice(entry, regType, value);
        }

        /// <summary>
        /// AppInstallに関するレジストリの消去
        /// </summary>
        public void DeleteAppInstallRegistry()
        {
            // Removal of the install-related registry subkey is left wholly to the install
            // service; no result is reported back.
            this.appInstallService.DeleteAppInstallRegSubkey();
        }

        /// <summary>
        /// アプリ用のセットアッププロセスの起動時間の取得
        /// </summary>
        /// <param name="timeStr">起動時間の文字列</param>
        /// <returns>true:成功 false:失敗 </returns>
        public bool GetSetupStartTimeForApps(out string timeStr)
        {
            // Follows the same pattern as GetEIRExecutePath: timeStr starts empty and receives the
            // service's string only when the read reports success.
            timeStr = string.Empty;
            string timerStr;
            if (!this.registerService.GetSetupStartTimeForApps(out timerStr))
            {
                return false;
            }

            timeStr = timerStr;
            return true;
        }

        /// <summary>
        /// アプリインストーラー情報の格納オブジェクトの生成
        /// </summary>
        /// <returns>アプリインストーラー情報の格納オブジェクト</returns>
        public IAppInstaller CreateAppInstallerInfo()
        {
            // Returns the installer object built by the install service, which is the type that
            // InstallEIR accepts.
            return this.appInstallService.CreateAppInstallerInfo();
        }

        /// <summary>
        /// アプリ用 実行情報のオブジェクトの生成
        /// </summary>
        /// <returns>アプリ用 実行情報のオブジェクト</returns>
        public IAppExecuteInfo CreateAppExecuteInfo()
        {
            // The execute info created here is the type that ExecuteAWI accepts.
            return this.appExecuteService.CreateAppExecuteInfo();
        }

        /// <summary>
        /// EIR 実行情報のオブジェクトの生成
        /// </summary>
        /// <returns>アプリ用 実行情報のオブジェクト</returns>
        public IEIRExecuteInfo CreateEIRAppExecuteInfo()
        {
            // The EIR execute info created here is the type that both ExecuteEIR_SilentMode and
            // ExecuteEIR_OpenBrowser accept.
            return this.appExecuteService.CreateEIRAppExecuteInfo();
        }
    }
}
