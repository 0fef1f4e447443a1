using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base.Keys;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Base of every screen's view model. A view model records into the activity that was opened for
    /// its screen before it was created (see <see cref="Factories.ViewModelFactory"/>): each executed
    /// command by name and each finished process by name with its result. It reaches the window
    /// through <see cref="ViewHandler"/>.
    /// </summary>
    public abstract class ViewModelBase : IViewModelBase
    {
        /// <summary>
        /// Number of navigation processes running; clicks are ignored meanwhile.
        /// </summary>
        private static int busyCount;

        /// <summary>
        /// The cancel token of the startup process last started. One screen is shown at a time, so a
        /// view model and the view model it wraps share it.
        /// </summary>
        private static CancellationTokenSource startupCancelTokenSource;

        private readonly object[] objectArgs;

        /// <summary>
        /// Processes running now, with the action that cancels each.
        /// </summary>
        private readonly Dictionary<string, Func<Action>> runningProcesses = new Dictionary<string, Func<Action>>();

        private bool isPopupShow;

        private bool isDisposed;

        protected ViewModelBase(object[] objectArgs, SkipBackState skipBackState, ExitButtonState exitButtonState)
        {
            this.objectArgs = objectArgs ?? new object[0];
            SkipBackState = skipBackState;
            ExitButtonState = exitButtonState;

            // The activity opened for this screen; a view model made outside navigation opens its own.
            Activity = ActivityHistory.LastOrDefault() ?? ActivityHistory.Add(GetType().Name);

            DefaultNextButtonCommand = RegisterCommand(() => RunNavigationProcess(ViewProcessKeys.PreNextProcess, PreNextProcess, GoToNext), nameof(DefaultNextButtonCommand), ViewCommandType.Next);
            DefaultBackButtonCommand = RegisterCommand(() => RunNavigationProcess(ViewProcessKeys.PreBackProcess, PreBackProcess, GoBack), nameof(DefaultBackButtonCommand), ViewCommandType.BackOff);
            AutoNavigateCommand = RegisterCommand(() => RunNavigationProcess(ViewProcessKeys.PreAutoNavigateProcess, PreAutoNavigateProcess, GoToNext), nameof(AutoNavigateCommand), ViewCommandType.AutoNavigate);
            InnerGotoNextCommand = RegisterInnerCommand(GoToNext, nameof(InnerGotoNextCommand));
            InnerMessageBoxOkCommand = RegisterInnerCommand(() => { }, nameof(InnerMessageBoxOkCommand));
            InnerMessageBoxCancelCommand = RegisterInnerCommand(() => { }, nameof(InnerMessageBoxCancelCommand));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The window (or a stand-in for it) that view models ask to navigate and to show popups,
        /// message boxes and itself. It implements <see cref="IPopupHandler"/>, the generic
        /// <c>IPopupHandler</c> of the view models' message box and popup types, and
        /// <see cref="INavigationHandler"/>.
        /// </summary>
        public static IPopupHandler ViewHandler { get; set; }

        /// <summary>
        /// Whether a navigation process (a Pre*Process before leaving the screen) runs now.
        /// </summary>
        public static bool IsBusy => Volatile.Read(ref busyCount) > 0;

        public SkipBackState SkipBackState { get; }

        public ExitButtonState ExitButtonState { get; }

        /// <summary>
        /// Whether a popup is shown over the screen.
        /// </summary>
        public virtual bool IsPopupShow
        {
            get => isPopupShow;
            set => SetViewStateProperty(ref isPopupShow, value);
        }

        /// <summary>
        /// Runs <see cref="PreNextProcess"/>, then goes to the next screen.
        /// </summary>
        public virtual CommandExecutor DefaultNextButtonCommand { get; set; }

        /// <summary>
        /// Runs <see cref="PreBackProcess"/>, then goes back.
        /// </summary>
        public virtual CommandExecutor DefaultBackButtonCommand { get; set; }

        /// <summary>
        /// Runs <see cref="PreAutoNavigateProcess"/>, then goes to the next screen.
        /// </summary>
        public virtual CommandExecutor AutoNavigateCommand { get; set; }

        /// <summary>
        /// Goes to the next screen.
        /// </summary>
        public virtual CommandExecutor InnerGotoNextCommand { get; set; }

        /// <summary>
        /// Executed when a message box is answered with OK, Yes or the right button.
        /// </summary>
        public CommandExecutor InnerMessageBoxOkCommand { get; set; }

        /// <summary>
        /// Executed when a message box is answered otherwise.
        /// </summary>
        public CommandExecutor InnerMessageBoxCancelCommand { get; set; }

        /// <summary>
        /// Runs when the screen is shown; its result is recorded as "StartupProcess".
        /// </summary>
        public virtual Func<object> StartupProcess { get; set; }

        /// <summary>
        /// Runs before going to the next screen; its result is recorded as "PreNextProcess".
        /// </summary>
        public virtual Func<object> PreNextProcess { get; set; }

        /// <summary>
        /// Runs before going back; its result is recorded as "PreBackProcess".
        /// </summary>
        public virtual Func<object> PreBackProcess { get; set; }

        /// <summary>
        /// Runs before going on by itself; its result is recorded as "PreAutoNavigateProcess".
        /// </summary>
        public virtual Func<object> PreAutoNavigateProcess { get; set; }

        /// <summary>
        /// Stops the startup process when the screen is left while it runs.
        /// </summary>
        protected virtual Action CancelStartupProcess { get; set; }

        protected virtual Action CancelPreNextProcess { get; set; }

        protected virtual Action CancelPreBackProcess { get; set; }

        protected virtual Action CancelPreAutoNavigateProcess { get; set; }

        /// <summary>
        /// The cancel token of the screen's startup process; cancelled when the screen is left.
        /// </summary>
        protected CancellationTokenSource OnStartupCancelToken => Volatile.Read(ref startupCancelTokenSource);

        /// <summary>
        /// The activity this view model records into.
        /// </summary>
        internal ViewActivity Activity { get; }

        /// <summary>
        /// Waits for a startup process, as navigation to a screen does.
        /// </summary>
        public static async Task WaitForOnNavigatedAsync(Task startupTask)
        {
            if (startupTask != null)
            {
                await startupTask.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Runs the startup process and waits for it.
        /// </summary>
        public virtual async Task OnNavigatedAsync()
        {
            await WaitForOnNavigatedAsync(RunStartupProcessAsync()).ConfigureAwait(false);
        }

        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }

            isDisposed = true;
            DisposeManagedResources();
        }

        /// <summary>
        /// Runs the startup process on a worker thread with a new cancel token and records its result.
        /// </summary>
        protected async Task RunStartupProcessAsync()
        {
            var tokenSource = new CancellationTokenSource();
            Interlocked.Exchange(ref startupCancelTokenSource, tokenSource);
            await RunProcessAsync(ViewProcessKeys.StartupProcess, StartupProcess, () => CancelStartupProcess).ConfigureAwait(false);
        }

        /// <summary>
        /// Whether the startup process was cancelled or the screen was left.
        /// </summary>
        protected bool IsStartupCancelledOrDisposed()
        {
            return isDisposed || OnStartupCancelToken?.IsCancellationRequested == true;
        }

        /// <summary>
        /// Registers a command the view can execute; a click is ignored while a navigation process runs.
        /// </summary>
        /// <param name="commandName">The recorded name; without one, the name of the property the command is put in.</param>
        protected CommandExecutor RegisterCommand(Action action, string commandName, ViewCommandType commandType = ViewCommandType.Other)
        {
            return new CommandExecutor(this, action, commandName, commandType, true, true);
        }

        /// <summary>
        /// Registers a command recorded under the name of the property it is put in.
        /// </summary>
        protected CommandExecutor RegisterCommand(Action action, ViewCommandType commandType)
        {
            return RegisterCommand(action, null, commandType);
        }

        /// <summary>
        /// Registers a command the view model executes itself; it runs at any time.
        /// </summary>
        /// <param name="isRecorded">Whether the command is recorded in the activity history.</param>
        protected CommandExecutor RegisterInnerCommand(Action action, string commandName, ViewCommandType commandType = ViewCommandType.ViewModelInternalCommand, bool isRecorded = true)
        {
            return new CommandExecutor(this, action, commandName, commandType, false, isRecorded);
        }

        /// <summary>
        /// Registers an inner command recorded under the name of the property it is put in.
        /// </summary>
        protected CommandExecutor RegisterInnerCommand(Action action, ViewCommandType commandType, bool isRecorded = true)
        {
            return RegisterInnerCommand(action, null, commandType, isRecorded);
        }

        /// <summary>
        /// The first use case given to the view model that is a T, or default.
        /// </summary>
        protected T ExtractAppUseCase<T>()
        {
            return objectArgs.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Asks the window for the screen that this screen's route navigator names.
        /// </summary>
        protected void GoToNext()
        {
            (ViewHandler as INavigationHandler)?.GoToNext();
        }

        /// <summary>
        /// Asks the window to go back.
        /// </summary>
        protected void GoBack()
        {
            (ViewHandler as INavigationHandler)?.GoBack();
        }

        protected void HidePopupDialog()
        {
            ViewHandler?.HidePopupDialog();
        }

        protected void CloseWindow()
        {
            ViewHandler?.CloseWindow();
        }

        protected void ShowWindow()
        {
            ViewHandler?.ShowWindow();
        }

        protected void HideWindow()
        {
            ViewHandler?.HideWindow();
        }

        /// <summary>
        /// Cancels the startup process and stops the processes still running.
        /// </summary>
        protected virtual void DisposeManagedResources()
        {
            OnStartupCancelToken?.Cancel();
            List<Func<Action>> cancelActions;
            lock (runningProcesses)
            {
                cancelActions = runningProcesses.Values.ToList();
            }

            foreach (var cancelAction in cancelActions)
            {
                cancelAction()?.Invoke();
            }
        }

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Sets a property's field and tells the view when the value changed.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return BindingHelper.SetProperty(ref field, value, PropertyChanged, this, propertyName);
        }

        /// <summary>
        /// Sets a property that drives the view's state (enabled, shown) and tells the view.
        /// </summary>
        protected bool SetViewStateProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, value, propertyName);
        }

        /// <summary>
        /// Runs a navigation process on a worker thread while the window may show its processing
        /// notice, records its result, then goes on.
        /// </summary>
        private async void RunNavigationProcess(string processName, Func<object> process, Action goOn)
        {
            if (process == null)
            {
                goOn();
                return;
            }

            Interlocked.Increment(ref busyCount);
            try
            {
                var processTask = RunProcessAsync(processName, process, () => GetCancelAction(processName));
                var handler = ViewHandler as INavigationHandler;
                await (handler?.NotifyProcessingAsync(processTask) ?? processTask).ConfigureAwait(false);
                await processTask.ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog($"{GetType().Name} {processName} failed: {ex}");
                return;
            }
            finally
            {
                Interlocked.Decrement(ref busyCount);
            }

            goOn();
        }

        private Action GetCancelAction(string processName)
        {
            switch (processName)
            {
                case ViewProcessKeys.PreNextProcess:
                    return CancelPreNextProcess;
                case ViewProcessKeys.PreBackProcess:
                    return CancelPreBackProcess;
                case ViewProcessKeys.PreAutoNavigateProcess:
                    return CancelPreAutoNavigateProcess;
                default:
                    return CancelStartupProcess;
            }
        }

        /// <summary>
        /// Runs a process on a worker thread and records its name and result in the screen's activity.
        /// </summary>
        private async Task RunProcessAsync(string processName, Func<object> process, Func<Action> cancelAction)
        {
            if (process == null)
            {
                return;
            }

            lock (runningProcesses)
            {
                runningProcesses[processName] = cancelAction;
            }

            try
            {
                var result = await Task.Run(process).ConfigureAwait(false);
                ActivityHistory.AddProcess(new ViewProcess(processName, result), Activity);
            }
            finally
            {
                lock (runningProcesses)
                {
                    runningProcesses.Remove(processName);
                }
            }
        }
    }

    /// <summary>
    /// Base of the view models that show message boxes of type TMsg, answered with TRet, and popups
    /// of type TPopup.
    /// </summary>
    public abstract class ViewModelBase<TRet, TMsg, TPopup> : ViewModelBase
    {
        protected ViewModelBase(object[] objectArgs, SkipBackState skipBackState, ExitButtonState exitButtonState)
            : base(objectArgs, skipBackState, exitButtonState)
        {
        }

        /// <summary>
        /// Shows a message box and executes <see cref="ViewModelBase.InnerMessageBoxOkCommand"/> or
        /// <see cref="ViewModelBase.InnerMessageBoxCancelCommand"/> by the answer, which it returns.
        /// </summary>
        protected virtual TRet ShowMessageBox(TMsg messageBoxType)
        {
            return ShowMessageBoxCore(messageBoxType, null);
        }

        /// <summary>
        /// Shows a message box with a text put into its message; otherwise as the overload without one.
        /// </summary>
        protected virtual TRet ShowMessageBox(TMsg messageBoxType, string message)
        {
            return ShowMessageBoxCore(messageBoxType, message);
        }

        /// <summary>
        /// Shows a popup over the screen.
        /// </summary>
        protected virtual void ShowPopupDialog(TPopup popupType)
        {
            (ViewHandler as IPopupHandler<TPopup>)?.ShowPopupDialog(popupType);
        }

        private TRet ShowMessageBoxCore(TMsg messageBoxType, string message)
        {
            var handler = ViewHandler as IPopupHandler<TRet, TMsg>;
            var answer = handler != null ? handler.ShowMessageBox(messageBoxType, message) : default(TRet);
            switch (answer as MessageBoxReturnType?)
            {
                case MessageBoxReturnType.OK:
                case MessageBoxReturnType.Yes:
                case MessageBoxReturnType.RightButton:
                    InnerMessageBoxOkCommand?.Execute();
                    break;
                default:
                    InnerMessageBoxCancelCommand?.Execute();
                    break;
            }

            return answer;
        }
    }
}
