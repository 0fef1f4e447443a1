/*
 * Shows the printer list from a full search and moves on from the user's choice. At startup it
 * counts IJ and EP printers in ListedPrinters, updates both usage counters and sends a
 * search-result event. The Next command stores the selection as the connection target, marks every
 * other listed printer as ignored, and then routes by type. EP printers go to the next screen or
 * to an unsupported-setup message box, depending on master-setup support. Other printers get the
 * CLS confirmation popup or the regular next command. The web-manual command picks a manual from
 * the mix of printer types in the list.
 */
namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    using Selnevel.IJ.Common.Utility;
    using Selnevel.IJ.Common.Utility.ICrossModel;
    using Selnevel.IJ.Common.ViewModel.Base;
    using Selnevel.IJ.Common.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
    using Selnevel.IJ.MSetup.WPF.ViewModel.ViewModels;
    using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
    using Selnevel.IJ.USetup.ViewModel.Properties;
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// USの全プリンタ検索一覧を表示するViewModel
    /// </summary>
    public class UsSearchFullPrinterSuccessViewModel : USetupViewModelBase<SearchFullPrinterSuccessViewModel>
    {
        /// <summary>
        /// ユースケース
        /// </summary>
        private readonly IUSetupConnectionUseCase usConnectionUseCase;

        /// <summary>
        /// My端末準備のユースケース
        /// </summary>
        private readonly IUSetupMyPreparationUseCase usMyPreparationUseCase;

        /// <summary>
        /// Gets IJ機種が何件検索されたか カウントした件数を渡す。
        /// </summary>
        public IUsageInfo SearchResultsListCountIJ { get; } = new UsageInfo(arg => (arg as UsSearchFullPrinterSuccessViewModel)?.ListedPrinters?.Cast<IUSetupPrinter>()?.Where(p => p.PrinterType == PrinterType.IJ)?.Count() ?? 0, nameof(SearchResultsListCountIJ));

        /// <summary>
        /// Gets ePrint機種が何件検索されたか カウントした件数を渡す。
        /// </summary>
        public IUsageInfo SearchResultsListCountEP { get; } = new UsageInfo(arg => (arg as UsSearchFullPrinterSuccessViewModel)?.ListedPrinters?.Cast<IUSetupPrinter>()?.Where(p => p.PrinterType == PrinterType.EP)?.Count() ?? 0, nameof(SearchResultsListCountEP));

        /// <summary>
        /// プロパティ初期化
        /// </summary>
        /// <param name="objectArgs">objectArgs</param>
        public UsSearchFullPrinterSuccessViewModel(object[] objectArgs)
            : base(objectArgs, ExitButtonState.Disabled)
        {
            // Both use cases are resolved once here; the commands below use the connection use
            // case for the target printer, ignore marking, CLS checks and the browser, and the
            // preparation use case for the EP master-setup check.
            this.usConnectionUseCase = this.ExtractAppUseCase<IUSetupConnectionUseCase>();
            this.usMyPreparationUseCase = this.ExtractAppUseCase<IUSetupMyPreparationUseCase>();

            this.StartupProcess = () =>
            {
                // Each UpdateByFunc call passes this view model, and its counting function casts
                // it back and counts ListedPrinters by type, falling back to 0 when the list is
                // null; for a list of three IJ printers and one EP printer, the counts are 3 and
                // 1.
                this.SearchResultsListCountIJ.UpdateByFunc(this);
                this.SearchResultsListCountEP.UpdateByFunc(this);
                // The event is sent after both counters are refreshed, so it follows the current
                // list contents.
                CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_search_result_list);

                return null;
            };

            // Like the message-box command below, it is run from NextButtonCommand's EP branch
            // instead of being bound to a button here.
            this.InnerEPDetectNextCommand = this.RegisterInnerCommand(() =>
            {
                this.GoToNext();
            }, nameof(this.InnerEPDetectNextCommand), ViewCommandType.Next);

            this.InnerShowUnSupportedEPSetupMessageBoxCommand = this.RegisterInnerCommand(() =>
            {
                this.ShowMessageBox(USetupMessageBoxType.UnsupportedEPMaseterSetup);
            }, nameof(this.InnerShowUnSupportedEPSetupMessageBoxCommand), ViewCommandType.ShowPopup);

            // Confirming the unsupported-setup message opens the unsupported-OS web manual and
            // then closes the window, ending the setup at this point.
            this.InnerMessageBoxOkCommand = this.RegisterInnerCommand(() =>
            {
                this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_UnsupportedOS);
                this.CloseWindow();
            }, nameof(this.InnerMessageBoxOkCommand), ViewCommandType.Interrupt);

            this.NextButtonCommand = this.RegisterCommand(() =>
            {
                // The target is set before ignoring, and IgnorePrinters(false) skips only the
                // selected printer; with A, B and C listed and B selected, only A and C are passed
                // to SetIgnorePrinters.
                this.usConnectionUseCase.TargetPrinter = this.SelectedPrinter;
                this.IgnorePrinters(false);
                CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_printer_search_result);

                // A selected printer that implements IUSetupPrinter is required here, because a
                // null or other type makes the as-cast null and the PrinterType access throws.
                if ((this.SelectedPrinter as IUSetupPrinter).PrinterType == PrinterType.EP)
                {
                    CrossModelHandler.CollectAndSendGaEvent(ViewModelConstants.Eventname_ep_printer_detect);

                    // Whether an EP printer can go on depends only on master-setup support
                    // reported by the preparation use case.
                    if (this.usMyPreparationUseCase.IsSupportEPMasterSetup())
                    {
                        this.InnerEPDetectNextCommand.Execute();
                    }
                    else
                    {
                        this.InnerShowUnSupportedEPSetupMessageBoxCommand.Execute();
                    }
                }
                else
                {
                    // Because of short-circuit evaluation, the CLS induction check runs only for
                    // printers detected as CLS; the confirmation popup appears only when that
                    // check returns Success.
                    if (this.SelectedPrinter.IsDetectedAsClsPrinter
                        && this.usConnectionUseCase.IsInductionToCLSBeforeSelectIF() == AppCLSInductionResult.Success)
                    {
                        this.ShowCofirmPopupCommand.Execute();
                    }
                    else
                    {
                        this.InnerGotoNextCommand.Execute();
                    }
                }
            }, nameof(this.NextButtonCommand), ViewCommandType.Next);

            this.OpenWebManualCommand = this.RegisterCommand(() =>
            {
                // Unlike the usage counters, this code reads ListedPrinters without a null check,
                // and Cast throws InvalidCastException for any element that is not an
                // IUSetupPrinter.
                bool hasIJ = this.ListedPrinters
                    .Cast<IUSetupPrinter>()
                    .Any(p => p.PrinterType == PrinterType.IJ);

                bool hasEP = this.ListedPrinters
                    .Cast<IUSetupPrinter>()
                    .Any(p => p.PrinterType == PrinterType.EP);

                // Only IJ printers open the exception-search-results manual; only EP printers open
                // the EP-only serial-number manual; both types, or an empty list where both flags
                // are false, fall through to the IJ-and-EP manual.
                if (hasIJ && !hasEP)
                {
                    this.usConnectionUseCase.OpenWebViaBrowser(WebManualType.ExceptionSearchResults, true);
                }
                else if (hasEP && !hasIJ)
                {
                    this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_SerialNumberEPOnly);
                }
                else
                {
                    this.usConnectionUseCase.OpenWebViaBrowser(USetupWebManualType.WEB_SerialNumberIJEP);
                }
            }, nameof(this.OpenWebManualCommand), ViewCommandType.OpenWebManual);
        }

        /// <summary>
        /// Gets or sets <c>EP機種が選択された場合に次の画面へ遷移するコマンド</c>
        /// </summary>
        public CommandExecutor InnerEPDetectNextCommand { get; set; }

        /// <summary>
        /// Gets or sets <c>Masterが非対応OSの場合用のMessageBoxを出すコマンド</c>
        /// </summary>
        public CommandExecutor InnerShowUnSupportedEPSetupMessageBoxCommand { get; set; }

        /// <summary>
        /// Gets or sets <c>準備の機種を押した際に次の画面へ遷移するコマンド</c>
        /// </summary>
        public CommandExecutor ConnectCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets <c>一覧に表示されていない場合に他の機器から接続するポップアップを表示するコマンド</c>
        /// </summary>
        public CommandExecutor OtherConnectIFInPopupCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets シリアル番号文字列 nullまたは空白の場合はポップアップの<c>機種リストには表示されていない場合</c>表示を検索する対象の文字列
        /// </summary>
        public string TargetClsSerialNum
        {
            get { return this.SyncPropertyGet<string>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets 対象の無線LAN SSID
        /// </summary>
        public string TargetSsidName
        {
            get { return this.SyncPropertyGet<string>(); }
        }

        #pragma warning disable SA1305
        #pragma warning disable SA1310
        #pragma warning disable SA1649

        /// <summary>
        /// Gets or sets WEBマニュアルを起動するコマンド
        /// </summary>
        public CommandExecutor OpenWebManualInPopupCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets 自動検索で検索されたプリンターの一覧
        /// </summary>
        public ObservableCollection<IMSetupPrinter> ListedPrinters
        {
            get { return this.SyncPropertyGet<ObservableCollection<IMSetupPrinter>>(); }
            internal set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets 自動検索の一覧から選択されたプリンター
        /// </summary>
        public IMSetupPrinter SelectedPrinter
        {
            get { return this.SyncPropertyGet<IMSetupPrinter>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets <c>「次へ」ボタンを押した際に次の画面へ遷移するコマンド</c>
        /// </summary>
        public CommandExecutor NextButtonCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets <c>他の機種を押した際に他の機種から接続ポップアップを表示するコマンド</c>
        /// </summary>
        public CommandExecutor OtherPrinterCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets <c>USのIJ専用画面の「プリンタが見つからない場合」リンク押下時 WEBマニュアルを表示するCommand</c>
        /// </summary>
        public CommandExecutor OpenWebManualCommand
        {
            get { return this.SyncPropertyGet<CommandExecutor>(); }
            set { this.SyncPropertySet(value); }
        }

        /// <summary>
        /// Gets or sets <c>CLSプリンタなのでポップアップを表示するコマンド</c>
        /// </summary>
        public CommandExecutor ShowCofirmPopupCommand
        {
            get => this.SyncPropertyGet<CommandExecutor>();
            protected set => this.SyncPropertySet(value);
        }

        /// <summary>
        /// ユーザーが選択していないプリンターがユーザーによって無視されたものとしてマークする
        /// </summary>
        /// <param name="isContainedSelectedPrinter">選択したプリンターを含めるかどうかのフラグ</param>
        protected void IgnorePrinters(bool isContainedSelectedPrinter)
        {
            // Every listed printer is visited; with true, even the selected one is marked, and
            // with false, a printer is skipped only if it is the same reference as
            // SelectedPrinter, since != on an interface type compares references.
            foreach (IMSetupPrinter p in this.ListedPrinters)
            {
                if (isContainedSelectedPrinter || p != this.SelectedPrinter)
                {
                    this.usConnectionUseCase.SetIgnorePrinters(p);
                }
            }
        }
    }
}
