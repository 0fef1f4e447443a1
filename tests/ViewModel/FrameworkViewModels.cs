using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;

namespace Selnevel.Tests.ViewModel
{
    public enum FrameworkMessage { Confirm }

    public enum FrameworkPopup { Error }

    /// <summary>
    /// A screen that starts with a process and goes on by itself.
    /// </summary>
    public class FrameworkStartupViewModel : ViewModelBase<MessageBoxReturnType, FrameworkMessage, FrameworkPopup>
    {
        public FrameworkStartupViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            var result = ExtractAppUseCase<FrameworkUseCase>().Result;
            StartupProcess = () => result;
            PreAutoNavigateProcess = () => true;
        }

        public override async Task OnNavigatedAsync()
        {
            await base.OnNavigatedAsync().ConfigureAwait(false);
            AutoNavigateCommand.Execute();
        }
    }

    /// <summary>
    /// A screen with a command registered without a name, a startup that runs until cancelled and
    /// a message box whose OK closes the window.
    /// </summary>
    public class FrameworkCommandViewModel : ViewModelBase<MessageBoxReturnType, FrameworkMessage, FrameworkPopup>
    {
        public FrameworkCommandViewModel(object[] objectArgs)
            : base(objectArgs, SkipBackState.Normal, ExitButtonState.Visible)
        {
            StartupProcess = () =>
            {
                StartupRunning.Set();
                while (!IsStartupCancelledOrDisposed())
                {
                    Thread.Sleep(10);
                }

                return ViewProcessResult.Cancel;
            };
            ConnectCommand = RegisterCommand(GoToNext, ViewCommandType.Forward);
            CancelCommand = RegisterCommand(() => OnStartupCancelToken?.Cancel(), "CancelCommand", ViewCommandType.Interrupt);
            ShowMessageBoxCommand = RegisterCommand(() => ShowMessageBox(FrameworkMessage.Confirm), "ShowMessageBoxCommand");
            InnerMessageBoxOkCommand = RegisterInnerCommand(CloseWindow, nameof(InnerMessageBoxOkCommand));
        }

        public ManualResetEventSlim StartupRunning { get; } = new ManualResetEventSlim();

        public CommandExecutor ConnectCommand { get; set; }

        public CommandExecutor CancelCommand { get; set; }

        public CommandExecutor ShowMessageBoxCommand { get; set; }
    }

    /// <summary>
    /// The use case a test screen is given: the result its startup returns.
    /// </summary>
    public class FrameworkUseCase
    {
        public object Result { get; set; } = ViewProcessResult.Success;
    }

    /// <summary>
    /// Goes on from the startup screen when it went on by itself after a successful startup.
    /// </summary>
    public class FrameworkStartupRouteNavigator : RouteNavigatorBase
    {
        public override string GetNextViewModelName()
        {
            var startup = Selnevel.IJ.Common.ViewModel.Activity.ActivityHistory.LastProcessListAsClone.Find(process => process.ProcessName == "StartupProcess");
            if (LastCommand?.CommandName == nameof(Selnevel.IJ.Common.ViewModel.Commands.AutoNavigateCommand)
                && LastProcess?.ProcessName == "PreAutoNavigateProcess"
                && ViewProcessResult.Success.Equals(startup?.ProcessResult))
            {
                return nameof(FrameworkCommandViewModel);
            }

            return "FrameworkFailViewModel";
        }
    }

    /// <summary>
    /// Stands where the window is: answers message boxes with a given button and notes requests.
    /// </summary>
    public class FrameworkViewHandler : IPopupHandler<MessageBoxReturnType, FrameworkMessage, FrameworkPopup>, INavigationHandler
    {
        public MessageBoxReturnType Answer { get; set; }

        public TaskCompletionSource<bool> NextRequested { get; } = new TaskCompletionSource<bool>();

        public bool IsClosed { get; private set; }

        public MessageBoxReturnType ShowMessageBox(FrameworkMessage messageBoxType, string message) => Answer;

        public void ShowPopupDialog(FrameworkPopup popupType)
        {
        }

        public void HidePopupDialog()
        {
        }

        public void CloseWindow() => IsClosed = true;

        public void ShowWindow()
        {
        }

        public void HideWindow()
        {
        }

        public void GoToNext() => NextRequested.TrySetResult(true);

        public void GoBack()
        {
        }

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        /// <summary>
        /// The factory over the test screens' table, as the program builds it from its table.
        /// </summary>
        public static ViewModelFactory CreateFactory(FrameworkUseCase useCase)
        {
            return new ViewModelFactory(
                new Dictionary<Type, IEnumerable<Type>>
                {
                    [typeof(FrameworkStartupViewModel)] = new[] { typeof(FrameworkUseCase) },
                    [typeof(FrameworkCommandViewModel)] = new Type[0],
                },
                new Dictionary<Type, Type>
                {
                    [typeof(FrameworkStartupViewModel)] = typeof(FrameworkStartupRouteNavigator),
                    [typeof(FrameworkCommandViewModel)] = null,
                },
                type => useCase);
        }
    }
}
