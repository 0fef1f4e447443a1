using System.Collections.Generic;
using System.ComponentModel;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases
{
    /// <summary>
    /// The download screens' use case over the core's online process: the common and the model's catalogue
    /// with the applications they list, and the progress of the downloads.
    /// </summary>
    public class MSetupOnlineProcessUseCase : MSetupUseCaseBase, IMSetupOnlineProcessUseCase
    {
        private readonly IOnlineProcessUseCase onlineProcessUseCase;

        private int totalProcessCount;

        private int currentProcessCount;

        private ulong totalDownloadSize;

        private ulong alreadyDownloadedSize;

        private bool isProcessing;

        public MSetupOnlineProcessUseCase(object useCase)
            : base(useCase)
        {
            // Initialize and the subscription happen only when the object implements
            // IOnlineProcessUseCase. The other members use the field unchecked.
            this.onlineProcessUseCase = useCase as IOnlineProcessUseCase;
            if (this.onlineProcessUseCase != null)
            {
                // The handlers are handed over before the subscription, so progress events come
                // after initialization.
                this.onlineProcessUseCase.Initialize(MSetupCoreHandlers.XMLCheckHandler, MSetupCoreHandlers.DLSrcDstMakeHandler, MSetupCoreHandlers.GetApplicationUniqueInfoHandler);
                this.onlineProcessUseCase.PropertyChanged += this.OnlineProcessUseCase_PropertyChanged;
            }
        }

        public int TotalProcessCount
        {
            get => this.totalProcessCount;
            set => this.SetProperty(ref this.totalProcessCount, value);
        }

        public int CurrentProcessCount
        {
            get => this.currentProcessCount;
            set => this.SetProperty(ref this.currentProcessCount, value);
        }

        public ulong TotalDownloadSize
        {
            get => this.totalDownloadSize;
            set => this.SetProperty(ref this.totalDownloadSize, value);
        }

        public ulong AlreadyDownloadedSize
        {
            get => this.alreadyDownloadedSize;
            set => this.SetProperty(ref this.alreadyDownloadedSize, value);
        }

        public bool IsProcessing
        {
            get => this.isProcessing;
            set => this.SetProperty(ref this.isProcessing, value);
        }

        /// <summary>
        /// This reads through to the core on each access, giving whatever dictionary it currently
        /// exposes.
        /// </summary>
        public Dictionary<string, uint> LatestDlFailDictionary => this.onlineProcessUseCase.LatestDlFailDictionary;

        public Dictionary<string, uint> AppDlFailDictionary => this.onlineProcessUseCase.AppDlFailDictionary;

        /// <summary>
        /// The return value is the core's IsCanceled after the request. False means the run did not
        /// count as canceled.
        /// </summary>
        public bool CancelProcess()
        {
            this.onlineProcessUseCase.CancelProcess();
            return this.onlineProcessUseCase.IsCanceled;
        }

        /// <summary>
        /// Downloads the common catalogue and its applications anew.
        /// </summary>
        public ViewProcessResult ExecuteCommonLatestDLProcess() => ToResult(this.onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.New));

        /// <summary>
        /// Downloads what the model's catalogue adds to the common one.
        /// </summary>
        public ViewProcessResult ExecuteModelLatestDLProcess() => ToResult(this.onlineProcessUseCase.ExecuteLatestDLProcess(LatestType.Difference));

        /// <summary>
        /// Downloads and reads the catalogue of the target printer's model.
        /// </summary>
        public ViewProcessResult ExecuteOnlyModelLatestDLAndParse() =>
            ToResult(this.onlineProcessUseCase.ExecuteOnlyModelLatestDLAndParse(StoredPrinter?.DeviceID ?? string.Empty));

        /// <summary>
        /// Only Success and Canceled keep their meaning. Every other core result becomes Failure.
        /// </summary>
        private static ViewProcessResult ToResult(DownloadSetupResult result)
        {
            return result == DownloadSetupResult.Success ? ViewProcessResult.Success
                : result == DownloadSetupResult.Canceled ? ViewProcessResult.Cancel
                : ViewProcessResult.Failure;
        }

        /// <summary>
        /// Whatever property name the core reports, all five values are copied together.
        /// IsProcessing is set last, so a listener on it already sees the updated counts and sizes.
        /// </summary>
        private void OnlineProcessUseCase_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.TotalProcessCount = this.onlineProcessUseCase.TotalProcessCount;
            this.CurrentProcessCount = this.onlineProcessUseCase.CurrentProcessCount;
            this.TotalDownloadSize = this.onlineProcessUseCase.DlTotalFilesSize;
            this.AlreadyDownloadedSize = this.onlineProcessUseCase.AlreadyDownloadSize;
            this.IsProcessing = this.onlineProcessUseCase.IsProcessing;
        }
    }
}
