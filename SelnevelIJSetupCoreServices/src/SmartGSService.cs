using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// SmartGS: follows the printer's setup state over IVEC while it runs, shows the scenes of the
    /// downloaded contents for that state and sends the user's answers to the printer.
    /// </summary>
    public class SmartGSService : ServiceBase, ISmartGSService
    {
        private readonly ICnmpu2Wrapper cnmpu2Wrapper;
        private readonly ICnmpu3Wrapper cnmpu3Wrapper;
        private readonly ICnclxmlWrapper cnclxmlWrapper;
        private readonly object stateLock = new object();
        private IScenesData scenesData;
        private Thread pollingThread;
        private volatile bool isRunning;
        private bool isConnectionError;
        private string mainStatus;
        private string currentSupportCode;
        private (bool, int, int) processing;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dllWrapperList">DLLラッパーリスト</param>
        public SmartGSService(IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            this.cnmpu2Wrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu2Wrapper) as ICnmpu2Wrapper);
            this.cnmpu3Wrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnmpu3Wrapper) as ICnmpu3Wrapper);
            this.cnclxmlWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnclxmlWrapper) as ICnclxmlWrapper);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>表示対象のプリンタ</summary>
        public IPrinter SmartGSTargetPrinter { get; set; }

        /// <summary>Contents.xmlの展開情報</summary>
        public ISmartGSContentsXMLInfo ContentsXMLInfo { get; set; }

        /// <summary>The scenes of the printer's current state.</summary>
        public IScenesData ScenesDataInfo
        {
            get { return this.scenesData; }
            set { BindingHelper.SetProperty(ref this.scenesData, value, this.PropertyChanged, this, nameof(this.ScenesDataInfo)); }
        }

        /// <summary>Printerから受信したEDL情報の格納場所</summary>
        public ObservableCollection<IParamSmartGsStatus> ParamReciveFromPrinterInfoList { get; } = new ObservableCollection<IParamSmartGsStatus>();

        /// <summary>Whether the printer's state could not be read the last time (it stopped answering).</summary>
        public bool IsConnectionError
        {
            get { return this.isConnectionError; }
            private set { BindingHelper.SetProperty(ref this.isConnectionError, value, this.PropertyChanged, this, nameof(this.IsConnectionError)); }
        }

        /// <summary>
        /// Whether an IVEC reply of the printer setup carries its main status (PrinterCommunicationService's
        /// filter: a reply without it is asked again).
        /// </summary>
        public static bool IsSmartGSReceiveProcessSuccess(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            return readDataListWithIvecTag != null
                && readDataListWithIvecTag.TryGetValue(CoreConstants.IvecTagMainStatus, out var values)
                && !string.IsNullOrEmpty(values?.FirstOrDefault());
        }

        /// <summary>
        /// SmartGS runs when the printer reports a printer setup main status.
        /// </summary>
        public bool IsDoSmartGS(Dictionary<string, List<string>> readDataListWithIvecTag)
        {
            return IsSmartGSReceiveProcessSuccess(readDataListWithIvecTag);
        }

        /// <summary>
        /// Reads the printer's state once, shows its scenes, then follows the state until StopSmartGS.
        /// </summary>
        public bool StartSmartGS()
        {
            if (this.ContentsXMLInfo == null || this.SmartGSTargetPrinter == null)
            {
                return false;
            }

            this.StopSmartGS();
            if (!this.ReadPrinterState())
            {
                return false;
            }

            this.isRunning = true;
            this.pollingThread = new Thread(() =>
            {
                while (this.isRunning)
                {
                    Thread.Sleep(CoreConstants.IvecRetryWaitTimeForSGS);
                    if (this.isRunning)
                    {
                        this.ReadPrinterState();
                    }
                }
            }) { IsBackground = true };
            this.pollingThread.Start();
            return true;
        }

        /// <summary>smartGSの終了</summary>
        public void StopSmartGS()
        {
            this.isRunning = false;
            if (this.pollingThread != null && this.pollingThread != Thread.CurrentThread)
            {
                this.pollingThread.Join();
            }

            this.pollingThread = null;
        }

        /// <summary>
        /// Sends a property of the shown scene to the printer, while the printer is still in that state.
        /// </summary>
        public void SendProperty(string printerStatusName, string currentSupportCode, string sendPropertyString)
        {
            this.SendToPrinter(printerStatusName, currentSupportCode, sendPropertyString);
        }

        /// <summary>
        /// Sends the button's data to the printer, while the printer is still in the scene's state.
        /// </summary>
        public void ButtonClick(string pritnerStatusName, string currentSupportCode, string sendData)
        {
            this.SendToPrinter(pritnerStatusName, currentSupportCode, sendData);
        }

        public override void Terminate()
        {
            this.StopSmartGS();
            base.Terminate();
        }

        private void SendToPrinter(string printerStatusName, string supportCode, string data)
        {
            lock (this.stateLock)
            {
                if (string.IsNullOrEmpty(data) || printerStatusName != this.mainStatus || (supportCode ?? string.Empty) != (this.currentSupportCode ?? string.Empty))
                {
                    CrossModelHandler.TraceLog($"SmartGS: not sent, the printer is in {this.mainStatus}/{this.currentSupportCode}");
                    return;
                }
            }

            // The answer goes in the printer setup's support_param (the last step of its IVEC tag).
            var supportParam = CoreConstants.IvecTagSupportParam.Substring(CoreConstants.IvecTagSupportParam.LastIndexOf(':') + 1);
            if (!this.GetIvecHandler().SetDeviceServiceConfiguration(supportParam, data))
            {
                CrossModelHandler.TraceLog("SmartGS: sending to the printer failed");
            }
        }

        /// <summary>
        /// Reads the printer's main status, support code and processing (its total and remaining); a new state is
        /// added to the received list, and a new status or support code shows its scenes. Notes whether the
        /// printer answered.
        /// </summary>
        private bool ReadPrinterState()
        {
            var tags = new List<string>
            {
                CoreConstants.IvecTagMainStatus, CoreConstants.IvecTagCurrentSupportCode,
                CoreConstants.IvecTagProcessingStatus, CoreConstants.IvecTagProcessingTotal, CoreConstants.IvecTagProcessingRemain,
            };
            this.IsConnectionError = !this.GetIvecHandler().GetDeviceServiceStatus(tags, out var readData, IsSmartGSReceiveProcessSuccess);
            if (this.IsConnectionError)
            {
                return false;
            }

            string Value(string tag) => readData.TryGetValue(tag, out var values) ? values.FirstOrDefault() : null;
            int Number(string tag) => int.TryParse(Value(tag), out var number) ? number : 0;
            var status = Value(CoreConstants.IvecTagMainStatus);
            var code = Value(CoreConstants.IvecTagCurrentSupportCode) ?? string.Empty;
            var processing = (readData.ContainsKey(CoreConstants.IvecTagProcessingStatus), Number(CoreConstants.IvecTagProcessingTotal), Number(CoreConstants.IvecTagProcessingRemain));
            bool isNewStatus;
            lock (this.stateLock)
            {
                isNewStatus = status != this.mainStatus || code != this.currentSupportCode;
                if (!isNewStatus && processing == this.processing)
                {
                    return true;
                }

                this.mainStatus = status;
                this.currentSupportCode = code;
                this.processing = processing;
            }

            // The state first: its scenes are shown (and answered) for it.
            this.ParamReciveFromPrinterInfoList.Add(new ParamSmartGsStatus(status, code, processing));
            if (isNewStatus)
            {
                var scenes = this.ContentsXMLInfo?.ScenesDataList?.FirstOrDefault(s => s.StatusName == status);
                scenes?.ResetIndex();
                this.ScenesDataInfo = scenes;
            }

            return true;
        }

        private IIvecHandler GetIvecHandler()
        {
            var settingInfo = PrinterCommunicationService.GetIvecSettingInfoSGS();

            // USB printers go through cnmpu3 with their port, network printers through cnmpu2 with their address.
            if (this.SmartGSTargetPrinter is IUsbPrinter usbPrinter)
            {
                return new IvecHandler<ICnmpu3Wrapper>(this.cnclxmlWrapper, this.cnmpu3Wrapper, new List<string> { usbPrinter.PortName }, settingInfo);
            }

            if (this.SmartGSTargetPrinter is IInfraPrinter infraPrinter)
            {
                return new IvecHandler<ICnmpu2Wrapper>(this.cnclxmlWrapper, this.cnmpu2Wrapper, new List<string> { infraPrinter.IPAddressStr }, settingInfo);
            }

            throw new InvalidOperationException(nameof(this.SmartGSTargetPrinter));
        }

        /// <summary>
        /// A printer setup state received while SmartGS runs.
        /// </summary>
        private sealed class ParamSmartGsStatus : IParamSmartGsStatus
        {
            public ParamSmartGsStatus(string statusName, string currentSupportCode, (bool, int, int) processing)
            {
                this.StatusName = statusName;
                this.CurrentSupportCode = currentSupportCode;
                (this.IsProcessing, this.ProcessingTotal, this.ProcessingRemain) = processing;
            }

            public string StatusName { get; }

            public string CurrentSupportCode { get; }

            public bool IsProcessing { get; }

            public int ProcessingTotal { get; }

            public int ProcessingRemain { get; }
        }
    }
}
