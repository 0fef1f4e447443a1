using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.App;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// Walks the wizard's screens as its window does, over the device stand-ins: the view-model factory built as the
    /// /U mode builds it (the tables of AppDictionaries, the use cases over the core), and a stand-in for the window
    /// that answers message boxes with <see cref="Answer"/> and notes what it is asked.
    /// </summary>
    internal sealed class RouteWalker : IDisposable,
        IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>,
        IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>,
        INavigationHandler
    {
        private readonly WrappersDevices devices;

        private readonly USetupUseCaseFactory useCaseFactory;

        private TaskCompletionSource<bool> nextRequested = new TaskCompletionSource<bool>();

        /// <param name="deviceDescription">The device description file's text (stubs/native/devices.h).</param>
        /// <param name="configure">Changes to the settings the integration file would give (architecture, OS mode, user, CLS target).</param>
        public RouteWalker(string deviceDescription, Action<AppSettings> configure = null)
        {
            this.devices = new WrappersDevices(deviceDescription);
            ServicesWiring.CreateFactory();
            var settings = new AppSettings(new List<USetupExeParam>());
            configure?.Invoke(settings);
            AppSettingHandler.SetConstants(new AppConstants());
            AppSettingHandler.SetSettings(settings);
            AppSettingHandler.SetDictionaries(new AppDictionaries());
            USetupViewModelDictionaries.Dictionaries = new ScreenIds();
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => this.IsSetupHelperExecutedWithAdmAuth;
            this.useCaseFactory = new USetupUseCaseFactory(AppDictionaries.USetupUseCaseTypeDictionary, AppDictionaries.BaseMsUseCaseTypeDictionary,
                AppDictionaries.UseCaseServiceTypeDictionary, AppDictionaries.ServiceDllWrapperTypeDictionary, AppDictionaries.DllWrapperArgsDictionary);
            this.Factory = new ViewModelFactory(AppDictionaries.ViewModelUSetupUseCaseTypeDictionary,
                AppDictionaries.ViewModelRouteNavigatorTypeDictionary, this.useCaseFactory.GetAppUseCase);
            ViewModelBase.ViewHandler = this;
        }

        public ViewModelFactory Factory { get; }

        /// <summary>The setup helper's run with administrator rights, as the navigators read it.</summary>
        public bool? IsSetupHelperExecutedWithAdmAuth { get; set; }

        /// <summary>The button every message box is answered with.</summary>
        public MessageBoxReturnType Answer { get; set; } = MessageBoxReturnType.OK;

        /// <summary>The popups and message boxes shown, in order.</summary>
        public List<object> Shown { get; } = new List<object>();

        public bool IsClosed { get; private set; }

        /// <summary>The use case of the given type, as the screens get it.</summary>
        public T UseCase<T>(Type useCaseType) => (T)this.useCaseFactory.GetAppUseCase(useCaseType);

        /// <summary>
        /// Shows a screen: creates its view model from the table and runs its navigation (startup, and what it does
        /// by itself); then runs <paramref name="act"/> on it, as the user would.
        /// </summary>
        public async Task<T> ShowAsync<T>(string viewModelName, Action<T> act = null)
            where T : class, IViewModelBase
        {
            this.nextRequested = new TaskCompletionSource<bool>();
            var viewModel = (T)this.Factory.CreateViewModel(viewModelName);
            await viewModel.OnNavigatedAsync();
            act?.Invoke(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Waits for the screen to ask for the next one, then asks the screen's route navigator for its name.
        /// </summary>
        public async Task<string> NextAsync(string viewModelName)
        {
            var asked = this.nextRequested.Task;
            if (await Task.WhenAny(asked, Task.Delay(30000)) != asked)
            {
                throw new TimeoutException(viewModelName + " did not go on");
            }

            return this.Factory.CreateRouteNavigator(viewModelName).GetNextViewModelName();
        }

        /// <summary>
        /// Shows a screen, executes the named commands on it (none: it goes on by itself) and gives the name of the
        /// screen it goes on to.
        /// </summary>
        public async Task<string> WalkAsync(string viewModelName, params string[] commandNames)
        {
            using (await this.ShowAsync<IViewModelBase>(viewModelName, vm => Array.ForEach(commandNames, name => Command(vm, name).Execute())))
            {
                return await this.NextAsync(viewModelName);
            }
        }

        /// <summary>The command a view model holds under the name.</summary>
        public static CommandExecutor Command(object viewModel, string name) =>
            (CommandExecutor)viewModel.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(viewModel);

        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public void ShowPopupDialog(USetupPopupType popupType) => this.Note(popupType);

        public void ShowPopupDialog(PopupType popupType) => this.Note(popupType);

        public void HidePopupDialog()
        {
        }

        public void CloseWindow() => this.IsClosed = true;

        public void ShowWindow()
        {
        }

        public void HideWindow()
        {
        }

        public void GoToNext() => this.nextRequested.TrySetResult(true);

        public void GoBack()
        {
        }

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        public void Dispose()
        {
            ViewModelBase.ViewHandler = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            this.useCaseFactory.Cleanup();
            this.devices.Dispose();
        }

        /// <summary>
        /// The screen IDs of the screens only: those of the popups come with their WPF views, which do not load here.
        /// </summary>
        private sealed class ScreenIds : IUSetupViewModelDictionaries
        {
            public IReadOnlyDictionary<string, string> AllScreenIdDictionary { get; } = AppDictionaries.ViewModelNameScreenIdDictionary;
        }

        private MessageBoxReturnType Note(object shown)
        {
            lock (this.Shown)
            {
                this.Shown.Add(shown);
            }

            return this.Answer;
        }
    }
}
