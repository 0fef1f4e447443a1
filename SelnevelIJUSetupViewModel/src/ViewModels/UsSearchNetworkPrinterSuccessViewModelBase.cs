/*
 * Shared base for the network search result screen that lists the printers found. At startup it
 * recomputes the IJ and EP counts of the listed printers as usage info and sends a GA event.
 * Choosing next stores the selected printer as the connection target and marks every other listed
 * printer as ignored. It then advances directly, takes the EP path when EP master setup is
 * supported, or shows an unsupported-setup message. The manual command picks a web page based on
 * which printer types appear in the list.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Utility.ICrossModel;
    using ICrossModel = Selnevel.IJ.Common.Utility.ICrossModel;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels.Common;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.USetup.ViewModel.Properties;

    /// <summary>
    /// ネットワークプリンター検索結果画面で使用するViewModelの基底クラス
    /// </summary>
    public abstract class UsSearchNetworkPrinterSuccessViewModelBase : USetupViewModelBase<SearchNetworkPrinterSuccessViewModelBase>
    {
        /// <summary>
        /// USetup専用プリンター接続ユースケース
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;

        /// <summary>
        /// USetup用のMyPreparation機能に関するロジック
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// 検索結果一覧のIJプリンター数
        /// </summary>
        public ICrossModel.IUsageInfo NetworkSearchResultsListCountIJ { get; } = new UsageInfo(
            arg =>
            {
                // Counts the listed printers whose type is IJ. If the argument is not this base
                // type or the list is null, the null-conditionals fall through to 0. Example: a
                // list of IJ, EP, IJ gives 2 here and 1 for the EP counter.
                return (arg as UsSearchNetworkPrinterSuccessViewModelBase)?.ListedPrinters?.Cast<IUSetupPrinter>()?.Where(p => p.PrinterType == PrinterType.IJ)?.Count() ?? default;
            },
            "NetworkSearchResultsListCountIJ");

        /// <summary>
        /// 検索結果一覧のEPプリンター数
        /// </summary>
        public ICrossModel.IUsageInfo NetworkSearchResultsListCountEP { get; } = new UsageInfo(
            arg =>
            {
                return (arg as UsSearchNetworkPrinterSuccessViewModelBase)?.ListedPrinters?.Cast<IUSetupPrinter>()?.Where(p => p.PrinterType == PrinterType.EP)?.Count() ?? default;
            },
            "NetworkSearchResultsListCountEP");

        /// <summary>
        /// Initializes a new instance of the <see cref="UsSearchNetworkPrinterSuccessViewModelBase" /> class.
        /// ネットワークプリンター検索結果画面で使用するViewModelの基底クラスを初期化します
        /// </summary>
        /// <param name="objectArgs"> ViewModelインスタンス生成時に引数が渡される場合、第2引数以降に値を設定してください </param>
        public UsSearchNetworkPrinterSuccessViewModelBase(params object[] objectArgs) : base(objectArgs, ExitButtonState.Visible)
        {
            this.usConnectionUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            // 起動時処理
            this.StartupProcess = () =>
            {
                // Both counters are evaluated against this instance's current list, so they
                // reflect the printers present at startup.
                this.NetworkSearchResultsListCountIJ.UpdateByFunc(this);
                this.NetworkSearchResultsListCountEP.UpdateByFunc(this);

                // GA送信 - 検出プリンター一覧
                CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_search_result_list);

                // Returns null, because this startup step produces no result value.
                return null;
            };

            // 次へコマンド
            this.NextButtonCommand = this.RegisterCommand(
                () =>
                {
                    // The target is assigned before the EP check, so it is set even on the
                    // unsupported-EP path.
                    this.usConnectionUseCase.TargetPrinter = this.SelectedPrinter;

                    // 検索画面へ戻る際には未接続プリンターを削除する
                    this.IgnorePrinters(false);

                    // EP printers always return inside this block, so GoToNext below is reached
                    // only for other types.
                    if ((this.SelectedPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
                    {
                        // GA送信 - EPプリンター検出
                        CrossModelHandler.CollectAndSendGaEvent(MSetup.WPF.ViewModel.Properties.ViewModelConstants.Eventname_ep_printer_detect);
                        if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                        {
                            // This inner command's handler only calls GoToNext.
                            this.InnerEPDetectNextCommand.Execute();
                            return;
                        }
                        else
                        {
                            this.InnerShowUnSupportedEPSetupMessageBoxCommand.Execute();
                            return;
                        }
                    }

                    this.GoToNext();
                },
                ViewCommandType.Forward);

            this.InnerEPDetectNextCommand = this.RegisterInnerCommand(() => this.GoToNext(), ViewCommandType.Forward);

            this.InnerShowUnSupportedEPSetupMessageBoxCommand = this.RegisterInnerCommand(
                () =>
                {
                    // The returned choice is not read in this handler.
                    this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup);
                },
                ViewCommandType.Show,
                false);

            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(
                () =>
                {
                    // Opens the unsupported-OS web page and then closes the window.
                    this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                    this.CloseWindow();
                },
                ViewCommandType.Special);

            // Openマニュアルコマンド
            this.OpenWebManualCommand = this.RegisterCommand(
                () =>
                {
                    // Each check scans the list with Any, which stops at the first printer of that
                    // type.
                    var findIJ = this.ListedPrinters.Cast<IUSetupPrinter>().Any(p => p.PrinterType == PrinterType.IJ);
                    var findEP = this.ListedPrinters.Cast<IUSetupPrinter>().Any(p => p.PrinterType == PrinterType.EP);

                    // Example: IJ only opens the IJ-only serial number page and EP only opens the
                    // EP-only page. Both types, or an empty list, fall through to the combined IJ
                    // and EP page.
                    if (findIJ && !findEP)
                    {
                        // This case uses the MS manual type with an extra true argument, unlike
                        // the two USetup manual types below.
                        this.usConnectionUseCase.OpenWebViaBrowser(MSetup.WPF.ViewModel.Properties.WebManualType.WEB_SerialNumberIJOnly, true);
                    }
                    else if (findEP && !findIJ)
                    {
                        this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_SerialNumberEPOnly);
                    }
                    else
                    {
                        this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_SerialNumberIJEP);
                    }
                },
                ViewCommandType.Un_requisite);
        }

        /// <summary>
        /// Gets or sets 検出されたプリンター一覧
        /// </summary>
        public ObservableCollection<IMSetupPrinter> ListedPrinters
        {
            get => this.SyncPropertyGet<ObservableCollection<IMSetupPrinter>>();
            // Set internally, and read by the counters, the manual command and IgnorePrinters.
            internal set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 選択されたプリンター
        /// </summary>
        public IMSetupPrinter SelectedPrinter
        {
            get => this.SyncPropertyGet<IMSetupPrinter>();
            // Read by the next command as the connection target, and excluded from ignoring when
            // IgnorePrinters is passed false.
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 次へコマンド
        /// </summary>
        public CommandExecutor NextButtonCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets 他のプリンター検索コマンド
        /// </summary>
        public CommandExecutor OtherPrinterCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets マニュアルを開くコマンド
        /// </summary>
        /// <value>Webマニュアルコマンド</value>
        public CommandExecutor OpenWebManualCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// Gets or sets EPプリンター検出時の次画面遷移コマンド
        /// </summary>
        public CommandExecutor InnerEPDetectNextCommand { get; set; }

        /// <summary>
        /// Gets or sets EPマスターセットアップ非対応メッセージ表示コマンド
        /// </summary>
        public CommandExecutor InnerShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// 検索結果一覧画面から戻った際に、未選択の対象プリンターを削除
        /// </summary>
        /// <param name="isContainedSelectedPrinter">選択したプリンターもIgnore対象に含めるか</param>
        protected void IgnorePrinters(bool isContainedSelectedPrinter)
        {
            // Each listed printer is passed to SetIgnorePrinters one at a time, and an empty list
            // does nothing.
            foreach (var printer in this.ListedPrinters)
            {
                // With false, every printer except the selected one is ignored. The comparison is
                // by reference because both values are interface-typed, so a null selection
                // ignores all of them. With true, all are ignored.
                if (isContainedSelectedPrinter || printer != this.SelectedPrinter)
                {
                    this.usConnectionUseCase.SetIgnorePrinters(printer);
                }
            }
        }
    }
}
