using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Properties;
using Xunit;

namespace Selnevel.Tests.ViewModel
{
    public class FrameworkTests
    {
        private readonly FrameworkViewHandler handler = new FrameworkViewHandler();

        public FrameworkTests()
        {
            // xUnit builds a new class instance for every test, so each test installs a fresh
            // handler in the static ViewHandler slot.
            ViewModelBase.ViewHandler = handler;
        }

        [Theory]
        [InlineData(ViewProcessResult.Success, nameof(FrameworkCommandViewModel))]
        [InlineData(ViewProcessResult.Failure, "FrameworkFailViewModel")]
        public async Task Startup_ResultAndAutoNavigateAreRecorded_AndTheNavigatorReadsThem(ViewProcessResult startupResult, string expectedNext)
        {
            var factory = FrameworkViewHandler.CreateFactory(new FrameworkUseCase { Result = startupResult });

            using (var viewModel = factory.CreateViewModel(nameof(FrameworkStartupViewModel)))
            {
                await viewModel.OnNavigatedAsync();
                // Racing against a 5 second delay turns a navigation request that never comes into
                // a failed assertion rather than a hung test.
                Assert.True(await Task.WhenAny(handler.NextRequested.Task, Task.Delay(5000)) == handler.NextRequested.Task);
            }

            var activity = ActivityHistory.LastAsClone;
            Assert.Equal(nameof(FrameworkStartupViewModel), activity.ViewModelName);
            Assert.Equal(new[] { "StartupProcess", "PreAutoNavigateProcess" }, activity.ExecutedProcessList.Select(p => p.ProcessName));
            // The object array is needed because one entry is the startup enum and the other is
            // the boolean from PreAutoNavigateProcess.
            Assert.Equal(new object[] { startupResult, true }, activity.ExecutedProcessList.Select(p => p.ProcessResult));
            // The navigator's choice rests only on the recorded startup result: Success leads to
            // FrameworkCommandViewModel and Failure to FrameworkFailViewModel.
            Assert.Equal(expectedNext, factory.CreateRouteNavigator(nameof(FrameworkStartupViewModel)).GetNextViewModelName());
        }

        [Fact]
        public void Command_RegisteredWithoutName_IsRecordedUnderItsPropertyName()
        {
            var factory = FrameworkViewHandler.CreateFactory(new FrameworkUseCase());
            var viewModel = (FrameworkCommandViewModel)factory.CreateViewModel(nameof(FrameworkCommandViewModel));

            ((System.Windows.Input.ICommand)viewModel.ConnectCommand).Execute(null);

            // No await here: executing the command must request the next view synchronously.
            Assert.True(handler.NextRequested.Task.IsCompleted);
            Assert.Equal("ConnectCommand", RouteNavigatorBase.LastCommand.CommandName);
            Assert.Equal(ViewCommandType.Forward, RouteNavigatorBase.LastCommand.CommandType);
            Assert.Null(factory.CreateRouteNavigator(nameof(FrameworkCommandViewModel)));
        }

        [Fact]
        public async Task CancelClickedDuringStartup_EndsTheStartupWithItsCancelResult()
        {
            var factory = FrameworkViewHandler.CreateFactory(new FrameworkUseCase());
            var viewModel = (FrameworkCommandViewModel)factory.CreateViewModel(nameof(FrameworkCommandViewModel));

            var navigated = viewModel.OnNavigatedAsync();
            // Cancel is clicked only once the startup is running, so it interrupts that startup.
            Assert.True(viewModel.StartupRunning.Wait(5000));
            ((System.Windows.Input.ICommand)viewModel.CancelCommand).Execute(null);

            Assert.True(await Task.WhenAny(navigated, Task.Delay(5000)) == navigated);
            Assert.Equal("CancelCommand", RouteNavigatorBase.LastCommand.CommandName);
            Assert.Equal("StartupProcess", RouteNavigatorBase.LastProcess.ProcessName);
            Assert.Equal(ViewProcessResult.Cancel, RouteNavigatorBase.LastProcess.ProcessResult);
        }

        [Theory]
        [InlineData(MessageBoxReturnType.OK, "InnerMessageBoxOkCommand", true)]
        [InlineData(MessageBoxReturnType.Cancel, "InnerMessageBoxCancelCommand", false)]
        public void MessageBoxAnswer_TakesItsBranch(MessageBoxReturnType answer, string expectedCommand, bool expectedClosed)
        {
            // The answer is set before the command runs, so the message box returns it.
            handler.Answer = answer;
            var factory = FrameworkViewHandler.CreateFactory(new FrameworkUseCase());
            var viewModel = (FrameworkCommandViewModel)factory.CreateViewModel(nameof(FrameworkCommandViewModel));

            viewModel.ShowMessageBoxCommand.Execute();

            Assert.Equal(expectedCommand, RouteNavigatorBase.LastCommand.CommandName);
            Assert.Equal(expectedClosed, handler.IsClosed);
        }
    }
}
