using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// Stands where the wizard's window is and walks its screens as the window does: the program's view-model
    /// factory over the table of AppDictionaries and its use-case factory (English, x86/x64, normal OS mode, no
    /// setup helper unless a test sets it). Message boxes are answered with <see cref="Answer"/>; message boxes and
    /// popups shown are noted in <see cref="Shown"/>.
    /// </summary>
    internal sealed class RouteWalker : IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>,
        IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>, INavigationHandler, IDisposable
    {
        private readonly SemaphoreSlim nextRequested = new SemaphoreSlim(0);

        private readonly string downloadFolder = Path.Combine(Path.GetTempPath(), "selnevel-routes-" + Guid.NewGuid().ToString("N"));

        /// <param name="isAdminAuth">Whether the user has an administrator's rights, as the core's DLL calls see it.</param>
        public RouteWalker(bool isAdminAuth = false)
        {
            ServicesWiring.CreateFactory(isAdminAuth);
            CommonAppModelSettings.Settings = new English();
            USetupViewModelSettings.Settings = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            USetupViewModelDictionaries.Dictionaries = new ScreenIds();
            MSetupCoreHandlers.DLSrcDstMakeHandler = new MSetupDLSrcDstMakeHandler(this.downloadFolder, "LATEST_XML", "SendDetails", "APP_XML",
                "APP_MODULE", "SmartGS", null, null, null, new AppConstants().SMARTGS_CONTENTS_URL_STR, "EN", "america");
            MSetupCoreHandlers.GetApplicationUniqueInfoHandler = new MSetupGetApplicationUniqueInfoHandler("RouteTests", null, null, null);
            this.UseCases = new USetupUseCaseFactory(AppDictionaries.USetupUseCaseTypeDictionary, AppDictionaries.BaseMsUseCaseTypeDictionary,
                AppDictionaries.UseCaseServiceTypeDictionary, AppDictionaries.ServiceDllWrapperTypeDictionary, AppDictionaries.DllWrapperArgsDictionary);
            this.Factory = new ViewModelFactory(AppDictionaries.ViewModelUSetupUseCaseTypeDictionary, AppDictionaries.ViewModelRouteNavigatorTypeDictionary,
                this.UseCases.GetAppUseCase);
            ViewModelBase.ViewHandler = this;
        }

        public USetupUseCaseFactory UseCases { get; }

        public ViewModelFactory Factory { get; }

        public MessageBoxReturnType Answer { get; set; } = MessageBoxReturnType.OK;

        /// <summary>The message box and popup types shown, in order.</summary>
        public List<object> Shown { get; } = new List<object>();

        public IViewModelBase Current { get; private set; }

        public string CurrentName { get; private set; }

        /// <summary>The use case of the type, as the screens get it.</summary>
        public T UseCase<T>() => (T)this.UseCases.GetAppUseCase(typeof(T));

        /// <summary>
        /// Leaves the current screen, opens the named one and runs its startup, as the window's Navigate does.
        /// </summary>
        public async Task<T> OpenAsync<T>(string viewModelName) where T : class, IViewModelBase
        {
            this.Current?.Dispose();
            this.CurrentName = viewModelName;
            this.Current = this.Factory.CreateViewModel(viewModelName);
            await this.Current.OnNavigatedAsync();
            return (T)this.Current;
        }

        /// <summary>
        /// Waits until the screen asks for the next one (at most 20 s), then gives the name its row's navigator names.
        /// </summary>
        public async Task<string> NextAsync()
        {
            Assert.True(await this.nextRequested.WaitAsync(20000), this.CurrentName + " did not go on");
            return this.Factory.CreateRouteNavigator(this.CurrentName).GetNextViewModelName();
        }

        /// <summary>
        /// One step of a walk: opens the screen, does what the user does on it, and gives the next screen's name.
        /// </summary>
        public async Task<string> StepAsync(string viewModelName, Action<IViewModelBase> userAction = null)
        {
            var viewModel = await this.OpenAsync<IViewModelBase>(viewModelName);
            userAction?.Invoke(viewModel);
            return await this.NextAsync();
        }

        public bool HasAskedForNext => this.nextRequested.CurrentCount > 0;

        /// <summary>Whether a screen closed the window.</summary>
        public bool IsClosed { get; private set; }

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public void ShowPopupDialog(PopupType popupType) => this.Note(popupType);

        public void ShowPopupDialog(USetupPopupType popupType) => this.Note(popupType);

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

        public void GoToNext() => this.nextRequested.Release();

        public void GoBack()
        {
        }

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        public void Dispose()
        {
            this.Current?.Dispose();
            ViewModelBase.ViewHandler = null;

            // The settings a test gave the screens go with it (the close of the wizard reads the helper's run).
            USetupViewModelSettings.Settings = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            this.UseCases.Cleanup();
            if (Directory.Exists(this.downloadFolder))
            {
                Directory.Delete(this.downloadFolder, true);
            }
        }

        private MessageBoxReturnType Note(object shown)
        {
            lock (this.Shown)
            {
                this.Shown.Add(shown);
            }

            return this.Answer;
        }

        private sealed class English : ICommonAppModelSettings
        {
            public string ExeLangID => "1033";
        }

        /// <summary>
        /// The screen ID table of the USetup view models, empty: the program's (AppDictionaries) names the popup
        /// views, WPF types that do not load here.
        /// </summary>
        private sealed class ScreenIds : IUSetupViewModelDictionaries
        {
            public IReadOnlyDictionary<string, string> AllScreenIdDictionary { get; } = new Dictionary<string, string>();
        }
    }
}
