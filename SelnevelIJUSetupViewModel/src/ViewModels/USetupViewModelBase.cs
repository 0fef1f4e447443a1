/*
 * Wraps a view model from the MSetup library so that a USetup screen can reuse its logic while
 * adding analytics tracking. The generic class builds an instance of T by reflection and forwards
 * the overridden navigation and process properties, by name, to same-named properties on that
 * instance. It also copies values back whenever the inner model raises PropertyChanged. The
 * non-generic base looks up a screen ID by class or enum name in USetupViewModelDictionaries,
 * stores it in the UsageInfo fields before each page, message box or popup, and sends GA events
 * through CrossModelHandler. USetupViewModelDictionaries.Dictionaries must be assigned before any
 * of these constructors run, since its lookup result is dereferenced directly.
 */
using Selnevel.IJ.Common.Utility;
using ICrossModel = Selnevel.IJ.Common.Utility.ICrossModel;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.AppModelInterfaces;
using Selnevel.IJ.USetup.ViewModel.Properties;
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Selnevel.IJ.USetup.ViewModel.ViewModels
{
    /// <summary>
    /// T is the inner model. A derived class exposes extra properties of T by declaring same-named
    /// properties whose accessors call SyncPropertyGet and SyncPropertySet.
    /// </summary>
    public abstract class USetupViewModelBase<T> : USetupViewModelBase where T : ViewModelBase
    {
        /// <summary>
        /// Used for the reflection lookups in the Sync helpers, so forwarded properties may be
        /// non-public or static on T. The PropertyChanged handler uses the default lookup instead.
        /// </summary>
        private readonly BindingFlags bindingFlag = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        protected USetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack, ExitButtonState exitButtonState)
            : base(objectArgs, skipOnBack, exitButtonState)
        {
            // objectArgs is wrapped in a one-element array, so T needs a constructor, public or
            // not, that takes a single object[]. The wrapper and the inner model thus receive the
            // same arguments.
            BaseMsViewModel = Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                                                       null, new object[] { objectArgs }, null) as T;
            // When the result is null, the subscription and history steps below are skipped, and
            // every forwarded property then reads as default and ignores writes.
            if (BaseMsViewModel == null)
            {
                CrossModelHandler.TraceLog($"Failed to Create {typeof(T).Name} Instance");
                return;
            }

            // From here on, changes raised by the inner model reach MsViewModel_PropertyChanged.
            // ActivityHistory must already hold an entry on the next line, because the result of
            // LastOrDefault is dereferenced without a check.
            BaseMsViewModel.PropertyChanged += MsViewModel_PropertyChanged;

            // set data for DataGatheringProcess
            ActivityHistory.LastOrDefault().BaseViewModelName = typeof(T).Name;
            // save ScreenId and call GaEvent:pageview
            USetupViewModelDictionaries.AllScreenIdDictionary.TryGetValue(GetType().Name, out string ViewScreenId);

            // The base constructor already stored the same lookup result, so this writes the same
            // ID again after the history entry has been updated.
            ShowScreenId.UpdateByValue(ViewScreenId);
            ShowViewContentsId.UpdateByValue(ViewScreenId);

        }
        /// <summary>
        /// The convenience constructors fill the missing state with ExitButtonState.Visible or
        /// SkipBackState.Normal and chain to the full constructor.
        /// </summary>
        protected USetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack)
            : this(objectArgs, skipOnBack, ExitButtonState.Visible)
        {
        }

        protected USetupViewModelBase(object[] objectArgs, ExitButtonState exitButtonState)
            : this(objectArgs, SkipBackState.Normal, exitButtonState)
        {
        }
        protected USetupViewModelBase(object[] objectArgs)
            : this(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        /// <summary>
        /// popup表示状態
        /// </summary>
        public override bool IsPopupShow
        {
            // CallerMemberName makes the caller "IsPopupShow", so this reads and writes T's
            // IsPopupShow. Every override below follows the same pattern, so setting
            // DefaultNextButtonCommand or StartupProcess here replaces the inner model's value.
            get => SyncPropertyGet<bool>();
            set => SyncPropertySet(value);
        }

        public override CommandExecutor DefaultNextButtonCommand
        {
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        public override CommandExecutor DefaultBackButtonCommand
        {
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        public override CommandExecutor AutoNavigateCommand
        {
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        public override CommandExecutor InnerGotoNextCommand
        {
            get => SyncPropertyGet<CommandExecutor>();
            set => SyncPropertySet(value);
        }

        public override Func<object> StartupProcess
        {
            get => SyncPropertyGet<Func<object>>();
            set => SyncPropertySet(value);
        }

        public override Func<object> PreNextProcess
        {
            get => SyncPropertyGet<Func<object>>();
            set => SyncPropertySet(value);
        }

        public override Func<object> PreBackProcess
        {
            get => SyncPropertyGet<Func<object>>();
            set => SyncPropertySet(value);
        }

        public override Func<object> PreAutoNavigateProcess
        {
            get => SyncPropertyGet<Func<object>>();
            set => SyncPropertySet(value);
        }
        protected override Action CancelPreNextProcess
        {
            get => SyncPropertyGet<Action>();
            set => SyncPropertySet(value);
        }

        protected override Action CancelPreBackProcess
        {
            get => SyncPropertyGet<Action>();
            set => SyncPropertySet(value);
        }

        protected override Action CancelPreAutoNavigateProcess
        {
            get => SyncPropertyGet<Action>();
            set => SyncPropertySet(value);
        }
        
        protected override Action CancelStartupProcess
        {
            get => SyncPropertyGet<Action>();
            set => SyncPropertySet(value);
        }

        /// <summary>
        /// Null only when the constructor's creation result was null. Derived classes dereference
        /// it directly, for example to capture StartupProcess.
        /// </summary>
        protected T BaseMsViewModel { get; }

        /// <summary>
        /// BaseMsViewModelのPropertyを文字列でGetします
        /// T1はGet側でSetするFunc<>内で利用するCommonUseCaseが返します
        /// </summary>
        protected T1 SyncPropertyGet<T1>([CallerMemberName] string caller = null)
        {
            // Returns default(T1) rather than throwing, so forwarded properties stay readable when
            // T could not be created.
            if (BaseMsViewModel == null)
            {
                return default(T1);
            }
            // caller is the property name supplied by CallerMemberName, for example
            // "CurrentProcessCount" in a derived getter. If T has no property of that name, the
            // lookup yields null, which the cast turns into null for a reference-type T1.
            return (T1)typeof(T).GetProperty(caller, bindingFlag)?.GetValue(BaseMsViewModel);
        }

        /// <summary>
        /// BaseMsViewModelのPropertyを文字列でSetします
        /// T1はGet側でSetするFunc<>内で利用するCommonUseCaseが返します
        /// </summary>
        protected void SyncPropertySet<T1>(T1 value, [CallerMemberName] string caller = null)
        {
            if (BaseMsViewModel == null)
            {
                return;
            }
            // If T has no property of that name, the ?. skips the write, so the value is dropped
            // without error.
            typeof(T).GetProperty(caller, bindingFlag)?.SetValue(BaseMsViewModel, value);
        }

        /// <summary>
        /// Disposes the inner model before the base, so it is released along with this wrapper.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            BaseMsViewModel?.Dispose();
            base.DisposeManagedResources();
        }

        private void MsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender.Equals(BaseMsViewModel))
            {
                // Reads the new value from T using the default lookup, which finds public
                // properties only.
                var value = typeof(T).GetProperty(e.PropertyName)?.GetValue(BaseMsViewModel);
                var debug = GetType().GetProperty(e.PropertyName);
                // Only properties that also exist publicly on this wrapper's runtime type are
                // mirrored; others are dropped.
                if (debug == null)
                    return;
                // For a forwarded property, this setter writes the same value back into the inner
                // model.
                debug.SetValue(this, value);
                NotifyPropertyChanged(e.PropertyName);
            }
        }
    }

    /// <summary>
    /// Carries the analytics IDs and the message box and popup overrides shared by every USetup
    /// screen.
    /// </summary>
    public abstract class USetupViewModelBase : ViewModelBase<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>
    {
        /// <summary>
        /// 画面ID
        /// GAイベントのpageviewイベントで使用する
        /// </summary>
        public ICrossModel.IUsageInfo ShowScreenId { get; } = new UsageInfo("ShowScreenId");

        /// <summary>
        /// ポップアップID
        /// GAイベントのpopupviewイベントで使用する
        /// </summary>
        public ICrossModel.IUsageInfo ShowPopupType { get; } = new UsageInfo("ShowPopupType");

        /// <summary>
        ///  メッセージID
        ///  GAイベントのpageviewイベントで使用する
        /// </summary>
        public ICrossModel.IUsageInfo ShowMessageBoxType { get; } = new UsageInfo("ShowMessageBoxType");

        /// <summary>
        /// 画面遷移ごとに設定されているフローエラーのコンテンツ情報を取得するカウンター用Id
        ///	GAイベントのerror_logイベントにて使用する
        /// </summary>
        public ICrossModel.IUsageInfo ShowViewContentsId { get; } = new UsageInfo("ShowViewContentsId");

        /// <summary>
        /// Keyed by the runtime class name, so a derived UsCommonProductsDLViewModel looks up
        /// "UsCommonProductsDLViewModel". A name with no entry leaves ViewScreenId null.
        /// </summary>
        protected USetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack,
                                      ExitButtonState exitButtonState)
            : base(objectArgs, skipOnBack, exitButtonState)
        {
            // save ScreenId and call GaEvent:pageview
            USetupViewModelDictionaries.AllScreenIdDictionary.TryGetValue(GetType().Name, out var ViewScreenId);

            ShowScreenId.UpdateByValue(ViewScreenId);
            ShowViewContentsId.UpdateByValue(ViewScreenId);
        }

        protected USetupViewModelBase(object[] objectArgs, SkipBackState skipOnBack)
            : this(objectArgs, skipOnBack, ExitButtonState.Visible)
        {
        }

        protected USetupViewModelBase(object[] objectArgs, ExitButtonState exitButtonState)
            : this(objectArgs, SkipBackState.Normal, exitButtonState)
        {
        }

        protected USetupViewModelBase(object[] objectArgs)
                : this(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
        }

        #region 2016/3/8 DataGathering

        /// <summary>
        /// USetupPopupTypeの列挙値とMSetupPopupTypeの列挙値は一致しているという前提での実装
        /// メッセージ表示の前にGaEventを送る
        /// </summary>
        /// <returns></returns>
        protected override MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType)
        {
            // Keyed by the enum member's name, taken from ToString.
            USetupViewModelDictionaries.AllScreenIdDictionary.TryGetValue(messageBoxType.ToString(), out var ViewScreenId);

            ShowMessageBoxType.UpdateByValue(ViewScreenId);
            ShowViewContentsId.UpdateByValue(ViewScreenId);

            // The dialog_view event below is sent only after this call returns.
            var dialogReturnType = base.ShowMessageBox(messageBoxType);

            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_dialogview);

            return dialogReturnType;
        }

        protected override MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message)
        {
            USetupViewModelDictionaries.AllScreenIdDictionary.TryGetValue(messageBoxType.ToString(), out var ViewScreenId);

            ShowMessageBoxType.UpdateByValue(ViewScreenId);
            ShowViewContentsId.UpdateByValue(ViewScreenId);

            // This overload also sends a page_view event from the MSetup constants before showing
            // the box; the overload without a message does not.
            CrossModelHandler.CollectAndSendGaEvent(MSetup.WPF.ViewModel.Properties.ViewModelConstants.Eventname_pageview);

            var dialogReturnType = base.ShowMessageBox(messageBoxType, message);

            CrossModelHandler.CollectAndSendGaEvent(USetupViewModelConstants.Eventname_dialogview);

            return dialogReturnType;
        }

        /// <summary>
        /// USetupPopupTypeの列挙値とMSetupPopupTypeの列挙値は一致しているという前提での実装
        /// ポップアップダイアログをタイプで表示する
        /// ポップアップ表示の前にGaEventを送る
        /// </summary>
        /// <param name="popupType">表示するポップアップのタイプ</param>
        protected override void ShowPopupDialog(USetupPopupType popupType)
        {
            // Updates ShowPopupType rather than ShowMessageBoxType, so popups and message boxes
            // keep separate last IDs.
            USetupViewModelDictionaries.AllScreenIdDictionary.TryGetValue(popupType.ToString(), out var ViewScreenId);
            ShowPopupType.UpdateByValue(ViewScreenId);
            ShowViewContentsId.UpdateByValue(ViewScreenId);

            // Sent before the popup is shown, and no dialog_view event follows here.
            CrossModelHandler.CollectAndSendGaEvent(MSetup.WPF.ViewModel.Properties.ViewModelConstants.Eventname_pageview);

            base.ShowPopupDialog(popupType);
        }

        /// <summary>
        /// Closing the window is the whole interrupt; derived screens bind this method to
        /// InterruptSetupCommand.
        /// </summary>
        protected void InterruptSetup()
        {
            CloseWindow();
        }

        #endregion 2016/3/8 DataGathering
    }
}
