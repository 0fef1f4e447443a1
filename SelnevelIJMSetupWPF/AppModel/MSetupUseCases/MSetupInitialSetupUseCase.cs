using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The initial-setup screens' use case over the core's initial setup (the printer's guided setup).
    /// </summary>
    public class MSetupInitialSetupUseCase : AppUseCaseBase, IMSetupInitialSetupUseCase
    {
        private readonly IInitialSetupUseCase initialSetupUseCase;

        /// <summary>
        /// Set while no guided setup runs; StartSmartGS waits for it.
        /// </summary>
        private readonly ManualResetEventSlim smartGSStopped = new ManualResetEventSlim(true);

        /// <summary>
        /// A stop waits for a start under way (the core's start shows the first scene before it follows the printer).
        /// </summary>
        private readonly object smartGSLock = new object();

        public MSetupInitialSetupUseCase(object useCase)
            : base(useCase)
        {
            this.initialSetupUseCase = useCase as IInitialSetupUseCase;
            this.initialSetupUseCase?.Initialize(MSetupCoreHandlers.DLSrcDstMakeHandler, MSetupCoreHandlers.GetApplicationUniqueInfoHandler);
            if (this.initialSetupUseCase != null)
            {
                this.initialSetupUseCase.PropertyChanged += (sender, e) => this.PropertyChanged?.Invoke(this, e);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Starts the guided setup with the printer and waits until it is stopped; Failure when it cannot start.
        /// </summary>
        public ViewProcessResult StartSmartGS()
        {
            lock (this.smartGSLock)
            {
                this.smartGSStopped.Reset();
                if (!this.initialSetupUseCase.StartSmartGS())
                {
                    this.smartGSStopped.Set();
                    return ViewProcessResult.Failure;
                }
            }

            this.smartGSStopped.Wait();
            return ViewProcessResult.Success;
        }

        /// <summary>
        /// The scenes of the state the printer reports while the guided setup runs (null for a state without any).
        /// </summary>
        public IScenesData ScenesDataInfo => this.initialSetupUseCase.ScenesDataInfo;

        /// <summary>
        /// The state the printer reports now while the guided setup runs (its status, support code and processing).
        /// </summary>
        public IParamSmartGsStatus SmartGsStatusInfo => this.initialSetupUseCase.SmartGsStatusInfo.LastOrDefault();

        /// <summary>
        /// Whether the printer stopped answering while the guided setup runs.
        /// </summary>
        public bool IsConnectionError => this.initialSetupUseCase.IsConnectionError;

        public List<IInkColorData> InkColorDataInfo => this.initialSetupUseCase.InkColorDataInfo;

        public List<IInkStatusData> InkStatusDataInfo => this.initialSetupUseCase.InkStatusDataInfo;

        /// <summary>
        /// Whether the guided setup has followed a state of the printer in this setup.
        /// </summary>
        public bool IsSmartGSExecuted => this.initialSetupUseCase.SmartGsStatusInfo.Count > 0;

        /// <summary>
        /// Whether the printer still needs its initial setup; null when it does not tell.
        /// </summary>
        public bool? IsPrinterInitialSetup() => this.initialSetupUseCase.IsPrinterInitialSetup();

        /// <summary>
        /// Reads the printer's capabilities; whether it offers the guided setup.
        /// </summary>
        public bool IsSupportSmartGS() => this.initialSetupUseCase.GetDeviceServiceCapability() && this.initialSetupUseCase.TargetPrinter?.IsSupportAppSmartGS == true;

        /// <summary>
        /// Whether the printer is in a state the guided setup follows.
        /// </summary>
        public bool IsDoSmartGS() => this.initialSetupUseCase.IsDoSmartGS();

        /// <summary>
        /// Downloads and reads the guided setup's contents in the wizard's language.
        /// </summary>
        public ViewProcessResult ExecuteSmartGSDLProcess()
        {
            var lang = CommonAppModelDictionaries.ISOAndLCIDCorrespondenceDictionary.TryGetValue(CommonAppModelSettings.ExeLangID, out var iso) ? iso : AppModelConstants.Constants?.LangDefault ?? "EN";
            return this.initialSetupUseCase.ExecuteSmartGSDLProcess(lang.ToLowerInvariant()) == DownloadSetupResult.Success ? ViewProcessResult.Success : ViewProcessResult.Failure;
        }

        /// <summary>
        /// Ends the guided setup; StartSmartGS returns.
        /// </summary>
        public void StopSmartGS()
        {
            lock (this.smartGSLock)
            {
                this.initialSetupUseCase.StopSmartGS();
                this.smartGSStopped.Set();
            }
        }

        /// <summary>
        /// Sends a button's data to the printer for the state it reports now.
        /// </summary>
        public void ButtonClick(string sendData)
        {
            var status = this.SmartGsStatusInfo;
            this.initialSetupUseCase.ButtonClick(status?.StatusName, status?.CurrentSupportCode, sendData);
        }

        /// <summary>
        /// Sends a scene's property to the printer for the state it reports now.
        /// </summary>
        public void SendProperty(string sendPropertyString)
        {
            var status = this.SmartGsStatusInfo;
            this.initialSetupUseCase.SendProperty(status?.StatusName, status?.CurrentSupportCode, sendPropertyString);
        }

        /// <summary>
        /// Whether the printer reports an error that stops its setup (none is looked for when skipped).
        /// </summary>
        public bool IsNotifyDeviceError(bool isSkipNotifyError) => this.initialSetupUseCase.IsNotifyDeviceError(isSkipNotifyError);

        public string GetCurrentSupportCode() => this.initialSetupUseCase.GetCurrentSupportCode();

        /// <summary>
        /// Whether the printer's automatic firmware update is still to be set; null when it does not tell.
        /// </summary>
        public bool? IsNeedSettingAutoRomUpdate() => this.initialSetupUseCase.IsNeedSettingAutoRomUpdate();

        public void SetAutoRomUpdate(bool isEnable) => this.initialSetupUseCase.SetAutoRomUpdate(isEnable);
    }
}
