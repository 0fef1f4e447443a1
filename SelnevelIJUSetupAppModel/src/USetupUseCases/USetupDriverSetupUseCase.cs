using System.Diagnostics;
using System.Globalization;
using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.USetup.AppModel.ALM;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using System;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core;

namespace Selnevel.IJ.USetup.AppModel.USetupUseCases
{

    /// <summary>
    /// This class forwards the wizard's driver-install actions to the shared setup use case. Its
    /// own work is limited to timing the continuous install and writing the installed device's
    /// serial details to the registry.
    /// </summary>
    public sealed class USetupDriverSetupUseCase : USetupUseCaseBase, IUSetupDriverSetupUseCase, IMSetupDriverSetupUseCase
    {
        /// <summary>
        /// インストール開始時間ALM
        /// </summary>
        public IAlmUsageInfo DriverInstallTime { get; } =
            USetupAlmUsageInfo.CreateInstance(WPF.AppModel.ALM.USetupAlmTags.DriverInstallTime);

        readonly IMSetupDriverSetupUseCase msUseCase;

        readonly IDriverSetupUseCase drvUseCase;

        public USetupDriverSetupUseCase(object useCase, object baseMsUseCase)
            : base(useCase, baseMsUseCase)
        {
            // Both inner use cases are wrapped for logging. Either field can be null when the
            // object passed in does not implement the interface, which is why every call below
            // goes through "?.".
            this.msUseCase = LoggerFactory.CreateAutoLogger(this.BaseMsUseCase as IMSetupDriverSetupUseCase);
            this.drvUseCase = LoggerFactory.CreateAutoLogger(base.UseCase as IDriverSetupUseCase);
            this.InstallModeType = CnwiimmModeType.InstallType;
            // The registry write runs through this action after the driver install. Because the
            // property has a setter, the action can be replaced.
            this.CreateRegistryAfterInstallDriver = () =>
            {
                //索引シリアルの登録
                this.CreateInstalledDeviceSerialInfo();
            };
        }

        #region IUSetupDriverSetupUseCase メンバ

        /// <summary>
        /// プリンタインターフェイス
        /// </summary>
        public string PrinterInterface
        {
            get { return this.SyncPropertyGet(nameof(PrinterInterface)) as string; }
        }
        /// <summary>
        /// ドライバーインストール中処理ステップ(MSetupにてドライバーインストール前ならUSB,NET)
        /// </summary>
        public DriverInstallProcessStep DriverInstallProcessStep
        {
            get
            {
                // A missing or wrongly typed stored value falls back to the enum's default value
                // instead of throwing.
                return (this.SyncPropertyGet(nameof(DriverInstallProcessStep)) as DriverInstallProcessStep?).GetValueOrDefault();
            }
            set
            {
                this.SyncPropertySet(value, nameof(DriverInstallProcessStep));
            }
        }
        public PrinterCategory PrinterCategory
        {
            get
            {
                return (this.SyncPropertyGet(nameof(PrinterCategory)) as PrinterCategory?).GetValueOrDefault();
            }
        }
        /// <summary>
        /// CNWIIMM実行タイプ
        /// </summary>
        public CnwiimmModeType InstallModeType
        {
            get
            {
                return (this.SyncPropertyGet(nameof(InstallModeType)) as CnwiimmModeType?).GetValueOrDefault();
            }
            set
            {
                this.SyncPropertySet(value, nameof(InstallModeType));
            }
        }

        /// <summary>
        ///continuous install
        /// </summary>
        public void ContinuousDriverInstall()
        {
            // The timer covers only the continuous install call. The elapsed milliseconds are
            // recorded even when there is no inner use case to run.
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            this.msUseCase?.ContinuousDriverInstall();

            (this.DriverInstallTime as IUsageInfo).UpdateByValue(stopWatch.ElapsedMilliseconds);
        }

        /// <summary>
        ///Install driver part of Step3 in Technical Specification 1.3.
        /// </summary>
        public ViewProcessResult InstallDriver()
        {
            // Without an inner use case the step reports Cancel, so the wizard does not proceed as
            // if the install had succeeded.
            return this.msUseCase?.InstallDriver() ?? ViewProcessResult.Cancel;
        }

        /// <summary>
        ///Check the printer connection are Step6 in Technical Specification 1.3.
        /// </summary>
        public ViewProcessResult CheckPrinterConnection()
        {
            // As with the install step, a missing inner use case is reported as Cancel.
            return this.msUseCase?.CheckPrinterConnection() ?? ViewProcessResult.Cancel;
        }
        
        /// <summary>
        ///CheckPrinterConnection処理後に
        ///ドライバインストールの「後処理」を実施.
        /// </summary>
        public ViewProcessResult AfterInstallDriver()
        {
            return this.msUseCase?.AfterInstallDriver() ?? ViewProcessResult.Cancel;
        }


        #region ご購入後の初期設定画面からの呼び出し

        /// <summary>
        /// Whether default printer settings can be set in the target OS.
        /// </summary>
        public bool IsAvailableDefaultPrinterSetting()
        {
            // The availability checks answer false when there is no inner use case, so the
            // matching options stay off.
            return this.msUseCase?.IsAvailableDefaultPrinterSetting() ?? false;
        }

        /// <summary>
        /// Whether test printing can be performed on the target printer.
        /// </summary>
        public bool IsAvailableTestPrint()
        {
            return this.msUseCase?.IsAvailableTestPrint() ?? false;
        }

        public bool IsCheckedDefaultPrinterSetting()
        {
            return this.msUseCase?.IsCheckedDefaultPrinterSetting() ?? false;
        }

        /// <summary>
        /// Whether or not the determination result of target model existence is valid/
        ///  (In the case of NET, it is necessary to search for the existence of target printers after the check boxes are checked.
        ///   For demonstration or update model setup, search for existence is not required because printers with the model names
        ///   already selected are Display Names displayed in printer selection list.
        ///   In the case of USB connection, the flag is always FALSE (determination result is always invalid).
        ///   It is necessary to confirm the printer presence on the next screen.)
        /// </summary>
        public bool IsNeedSearchForExistenceCheck()
        {
            return this.msUseCase?.IsNeedSearchForExistenceCheck() ?? false;
        }

        /// <summary>
        /// Test print.
        /// </summary>
        public void SendTestPrint()
        {
            this.msUseCase?.SendTestPrint();
        }

        /// <summary>
        /// Set default setting.
        /// </summary>
        public void SetPrinterIconAsDefault(bool isSetInstalledIconAsDefault)
        {
            this.msUseCase?.SetPrinterIconAsDefault(isSetInstalledIconAsDefault);
        }

        /// <summary>
        /// The target printer driver installer started from USB or NET is forced to finish.
        /// </summary>
        public void TerminateInstaller()
        {
            this.msUseCase?.TerminateInstaller();
        }

        /// <summary>
        /// OpenAddPrintersAndScanners
        /// </summary>
        public void OpenAddPrintersAndScannersAndWebManual()
        {
            // The setup web manual URL is built here and passed to the driver use case. This call
            // goes to the driver use case, not to the shared setup logic.
            this.drvUseCase?.OpenAddPrintersAndScannersAndWebManual(USetupWebManualProcessor.CreateWebManualUrl(USetupWebManualType.WEB_AddPrinter));
        }

        #endregion

        /// <summary>
        /// ドライバ終了後の初期化処理
        /// </summary>
        public Action CreateRegistryAfterInstallDriver
        {
            get { return this.SyncPropertyGet(nameof(CreateRegistryAfterInstallDriver)) as Action; }
            set { this.SyncPropertySet(value, nameof(CreateRegistryAfterInstallDriver)); }
        }
        #endregion

        /// <summary>
        /// レジストリ：インストールされたデバイスシリアルデータ情報を作成する
        /// </summary>
        private void CreateInstalledDeviceSerialInfo()
        {
            // Only the first stored printer is used. With several printers in storage, the others
            // get no registry entry.
            var deviceInfo = StorageFactory.GetSharedInstanceAsReadOnly<IPrinter>().
                ListAllAsReadOnly().FirstOrDefault();

            // Nothing is written when storage holds no printer or the category is Other, so the
            // registry then gets neither the consent value nor the date.
            if (deviceInfo is null || this.PrinterCategory == PrinterCategory.Other)
            {
                return;
            }

            // The switch covers only MFP and SFP. Any other category would leave the port type
            // empty, but Other has already returned above.
            string portType = string.Empty;
            switch (this.PrinterCategory)
            {
                case PrinterCategory.MFP:
                    portType = "MFP";
                    break;
                case PrinterCategory.SFP:
                    portType = "SFP";
                    break;
                default:
                    break;
            }

            // The send-data record may be absent, so it is read with FirstOrDefault and checked
            // for null further down.
            var sendDataInfo = StorageFactory.GetSharedInstanceAsReadOnly<ISendDataInfo>().
                ListAllAsReadOnly().FirstOrDefault();

            string regValSerialnumber = SetSerialnumberToRegkey(deviceInfo.SerialNumber);
            // Only an explicit true for the analysis consent is stored as "1". A missing send-data
            // record or a false value is stored as "0".
            this.drvUseCase.SetRegistryInstalledSerealDevice(
                portType,
                deviceInfo.DeviceID,
                regValSerialnumber,
                "SEND_INFO_AGREE",
                RegistryEntryType.REGENTRY_STRING,
                sendDataInfo?.IsAgreeServiceAndAnalysis == true ? "1" : "0"
                );

            // The invariant culture and fixed pattern keep the stored text independent of the
            // user's locale, e.g. "2024-03-05_14:07:09", with a 24-hour clock.
            string regValDate = DateTime.Now.ToString("yyyy-MM-dd_HH:mm:ss", CultureInfo.InvariantCulture);
            this.drvUseCase.SetRegistryInstalledSerealDevice(
                portType,
                deviceInfo.DeviceID,
                regValSerialnumber,
                "DATE",
                RegistryEntryType.REGENTRY_STRING,
                regValDate);
        }

        /// <summary>
        /// レジストリに設定するシリアル番号を取得する。
        /// </summary>
        /// <param name="serialStr">シリアル番号</param>
        /// <returns>シリアル番号(未設定時は既定値)</returns>
        private static string SetSerialnumberToRegkey(string serialStr)
        {
            // A null or empty serial is replaced with a default, so the serial argument passed to
            // the registry writes is never empty.
            string regValSerialnumber = string.IsNullOrEmpty(serialStr)
                ? USetupAppModelConstants.REG_SERIAL_DEFAULT
                : serialStr;

            return regValSerialnumber;
        }
    }
}
