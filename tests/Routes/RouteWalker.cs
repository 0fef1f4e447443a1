using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.AppModel;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// Stands where the wizard's window is and walks its screens as the window does: creates the row's view model,
    /// runs its navigation, notes what the screen asks of the window ("Next", "Back", "Popup:X", "MessageBox:X",
    /// "Close"; message boxes answered with <see cref="Answer"/>) and asks the row's navigator for the next screen.
    /// Made over the program's view-model and use-case factories (<c>new RouteWalker()</c>: English, x86/x64,
    /// normal OS mode, no setup helper unless a test sets it), or by the program's own start (<see cref="StartWizard"/>:
    /// its /U mode over a device description, so that its settings, constants and download handler are the program's).
    /// </summary>
    internal sealed class RouteWalker : IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>,
        IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>, INavigationHandler, IDisposable
    {
        private const string Package = "[package]\nfullname=SmartConnect_1.0.0.0_x64__stub\n";

        /// <summary>This PC's Windows in the device description: Windows 10, whose applications the catalogues list for "Windows10".</summary>
        internal const string Windows10 = "[os]\nversion=10.0\nbuild=19045\n";

        private readonly BlockingCollection<string> requests = new BlockingCollection<string>();

        private readonly string folder = Path.Combine(Path.GetTempPath(), "selnevel-routes-" + Guid.NewGuid().ToString("N"));

        private readonly string integrationFolderName;

        private WrappersDevices devices;

        /// <summary>The sections of a started wizard's description besides the devices: the package and the system.</summary>
        private string pc;

        private int deviceChanges;

        private Task navigated = Task.CompletedTask;

        /// <param name="isAdminAuth">Whether the user has an administrator's rights, as the core's DLL calls see it.</param>
        public RouteWalker(bool isAdminAuth = false)
        {
            this.UseCases = ServicesWiring.CreateUSetupFactory(isAdminAuth);
            CommonAppModelSettings.Settings = new English();
            USetupViewModelSettings.Settings = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            USetupViewModelDictionaries.Dictionaries = new ScreenIds();
            MSetupCoreHandlers.DLSrcDstMakeHandler = new MSetupDLSrcDstMakeHandler(this.folder, "LATEST_XML", "SendDetails", "APP_XML",
                "APP_MODULE", "SmartGS", null, null, null, new AppConstants().SMARTGS_CONTENTS_URL_STR, "EN", "america");
            MSetupCoreHandlers.GetApplicationUniqueInfoHandler = new MSetupGetApplicationUniqueInfoHandler("RouteTests", null, null, null);
            this.Factory = new ViewModelFactory(AppDictionaries.ViewModelUSetupUseCaseTypeDictionary, AppDictionaries.ViewModelRouteNavigatorTypeDictionary,
                this.UseCases.GetAppUseCase);
            ViewModelBase.ViewHandler = this;
        }

        private RouteWalker(string integrationFolderName)
        {
            this.integrationFolderName = integrationFolderName;
            this.UseCases = StartChainTests.WindowlessNormalMode.UseCases;
            this.Factory = StartChainTests.WindowlessNormalMode.ViewModelFactory;
            ViewModelBase.ViewHandler = this;
        }

        /// <summary>The program's view-model factory (from the screen table).</summary>
        public IViewModelFactory Factory { get; }

        public USetupUseCaseFactory UseCases { get; }

        public MessageBoxReturnType Answer { get; set; } = MessageBoxReturnType.OK;

        /// <summary>The message box and popup types shown, in order.</summary>
        public List<object> Shown { get; } = new List<object>();

        public IViewModelBase Current { get; private set; }

        public string CurrentName { get; private set; }

        /// <summary>The screen the shown screen's navigator names next (null without a navigator or a next screen).</summary>
        public string NextName => this.Factory.CreateRouteNavigator(this.CurrentName)?.GetNextViewModelName();

        public bool HasAskedForNext => this.requests.Contains("Next");

        /// <summary>Whether a screen closed the window.</summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Starts the wizard as the companion app does (its /U mode, the integration file's values) over the devices
        /// (sections of the description file besides the package and the system).
        /// </summary>
        /// <param name="arch">"x86-x64" or "ARM64".</param>
        /// <param name="mode">"NORMAL" or "SMODE".</param>
        /// <param name="user">"ADMIN" or "STANDARD".</param>
        /// <param name="helperWithAdmAuth">Whether the setup helper runs with administrator rights (null: not known), until its launch screen tells.</param>
        /// <param name="clsDeviceId">The model of the printer the companion app found in cableless setup mode ("" for none).</param>
        /// <param name="os">This PC's Windows (the section [os]).</param>
        public static RouteWalker StartWizard(string devices = "", string arch = "x86-x64", string mode = "NORMAL", string user = "ADMIN",
            bool? helperWithAdmAuth = true, string clsDeviceId = "Model 300", string os = Windows10)
        {
            var wrappersDevices = new WrappersDevices(Package + os + devices);
            var name = "routetest-" + Guid.NewGuid().ToString("N");
            var folder = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "CPtoUS.json"),
                $"{{\"MODE\":\"{mode}\",\"ARCH\":\"{arch}\",\"USER\":\"{user}\",\"ELEVATE\":true,\"LANGID\":1033,\"ISGATARGET\":false," +
                $"\"SERVICEAGREE\":false,\"ANALYSISAGREE\":false,\"AGREEVERSION\":\"3\",\"USERLOCALE\":\"US\",\"CLSDEVICEID\":\"{clsDeviceId}\"," +
                "\"CLSLAST5OFSERIAL\":\"00003\",\"CLSPRINTERTYPE\":\"IJ\",\"LAUNCHFROM\":\"Welcome\",\"VERSION\":\"1.2.3\",\"FAMILYNAME\":\"\",\"GAUSERID\":\"\"}");
            // A fresh wizard downloads anew: nothing is reused from another walk's or test's downloads or printers.
            Selnevel.IJ.Common.Core.Storage.StorageFactory.Cleanup();
            var reuse = OnlineProcessUseCase.CommonReuseDLInfo;
            (reuse.LatestFullPath, reuse.LatestXMLInfo, reuse.AppDownloadList) = (null, null, null);
            OnlineProcessUseCase.ModelReuseDLInfo.Clear();
            StartChainTests.CreateApp().Run(new[] { "/U", "/INTEGRATIONFOLDERNAME:" + name });
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => helperWithAdmAuth;
            return new RouteWalker(name) { devices = wrappersDevices, pc = Package + os };
        }

        /// <summary>The use case of the type, as the screens get it.</summary>
        public T UseCase<T>() => (T)this.UseCases.GetAppUseCase(typeof(T));

        /// <summary>Runs the close steps of a started wizard, as its end does; gives the RESULT it hands back (UStoCP.json).</summary>
        public string HandBack() =>
            StartChainTests.Close(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.integrationFolderName)).HandBack.RESULT;

        /// <summary>Changes the devices of a started wizard (a printer plugged in or gone); the stand-ins read them again.</summary>
        public void SetDevices(string devices)
        {
            this.devices.Change(this.pc + devices, 2 * ++this.deviceChanges);
        }

        /// <summary>
        /// Leaves the current screen and starts showing the named one (its startup on a worker thread, as the
        /// window's Navigate does), without waiting.
        /// </summary>
        public void Start(string viewModelName)
        {
            this.Current?.Dispose();
            this.CurrentName = viewModelName;
            var viewModel = this.Current = this.Factory.CreateViewModel(viewModelName);
            this.navigated = Task.Run(() => viewModel.OnNavigatedAsync());
        }

        /// <summary>Leaves the screen shown and shows the named one; gives the first request it makes of the window.</summary>
        public string Show(string viewModelName)
        {
            this.Start(viewModelName);
            return this.NextRequest();
        }

        /// <summary>Leaves the current screen, opens the named one and runs its startup, as the window's Navigate does.</summary>
        public async Task<T> OpenAsync<T>(string viewModelName) where T : class, IViewModelBase
        {
            this.Start(viewModelName);
            await this.navigated;
            return (T)this.Current;
        }

        /// <summary>
        /// Executes a command of the screen shown, by its property name, as its button does; gives the first
        /// request that follows.
        /// </summary>
        public string Execute(string commandName)
        {
            this.Invoke(commandName);
            return this.NextRequest();
        }

        /// <summary>Waits until the screen has shown (its startup done), as the user does before using it.</summary>
        public void WaitUntilShown() => Assert.True(this.navigated.Wait(20000), this.CurrentName + " did not show");

        /// <summary>Executes the command by its property name as the user does, once the screen has shown.</summary>
        public void Press(string commandName)
        {
            this.WaitUntilShown();
            this.Invoke(commandName);
        }

        /// <summary>The next request the screens make of the window ("Timeout" after 20 seconds).</summary>
        public string NextRequest() => this.requests.TryTake(out var request, 20000) ? request : "Timeout";

        /// <summary>Waits until the screen asks for the next one (at most 20 s), then gives the name its row's navigator names.</summary>
        public Task<string> NextAsync() => Task.Run(() =>
        {
            string request;
            while ((request = this.NextRequest()) != "Next")
            {
                Assert.True(request != "Timeout", this.CurrentName + " did not go on");
            }

            return this.NextName;
        });

        /// <summary>One step of a walk: opens the screen, does what the user does on it, and gives the next screen's name.</summary>
        public async Task<string> StepAsync(string viewModelName, Action<IViewModelBase> userAction = null)
        {
            var viewModel = await this.OpenAsync<IViewModelBase>(viewModelName);
            userAction?.Invoke(viewModel);
            return await this.NextAsync();
        }

        /// <summary>
        /// Shows each screen in turn and checks that it goes on to the next one its navigator names: the last
        /// name is only checked as named.
        /// </summary>
        public void Walk(params string[] route)
        {
            for (var i = 0; i < route.Length - 1; i++)
            {
                Assert.Equal((route[i], "Next"), (route[i], this.Show(route[i])));
                Assert.Equal(route[i + 1], this.NextName);
            }
        }

        /// <summary>
        /// Walks a whole route as the window does from the named screen: shows each screen, does on it what the user
        /// does (the action given for its name; else the screen goes on by itself), notes the popups and message boxes
        /// it shows, and goes on to the screen its navigator names after Next, until the window closes (a screen
        /// closes it, or Next on a screen without a navigator). Gives the screens and requests, "Close" last (or
        /// where the walk stopped: the request that did not come, "Timeout"; no next screen named, "NoNext").
        /// </summary>
        public List<string> WalkRoute(string first, IDictionary<string, Action<RouteWalker>> userActions = null)
        {
            var walked = new List<string>();
            for (var name = first; ;)
            {
                walked.Add(name);
                this.Start(name);
                if (userActions != null && userActions.TryGetValue(name, out var userAction))
                {
                    userAction(this);
                }

                string request;
                while ((request = this.NextRequest()).StartsWith("Popup:") || request.StartsWith("MessageBox:"))
                {
                    walked.Add(request);
                }

                var navigator = request == "Next" ? this.Factory.CreateRouteNavigator(name) : null;
                name = navigator?.GetNextViewModelName();
                if (name == null)
                {
                    walked.Add(request != "Next" ? request : navigator == null ? "Close" : "NoNext");
                    return walked;
                }
            }
        }

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => this.Note(messageBoxType, "MessageBox:");

        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message) => this.Note(messageBoxType, "MessageBox:");

        public void ShowPopupDialog(PopupType popupType) => this.Note(popupType, "Popup:");

        public void ShowPopupDialog(USetupPopupType popupType) => this.Note(popupType, "Popup:");

        public void HidePopupDialog()
        {
        }

        public void CloseWindow()
        {
            this.IsClosed = true;
            this.requests.Add("Close");
        }

        public void ShowWindow()
        {
        }

        public void HideWindow()
        {
        }

        public void GoToNext() => this.requests.Add("Next");

        public void GoBack() => this.requests.Add("Back");

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        public void Dispose()
        {
            this.Current?.Dispose();

            // The screen left ends its startup first: what it asks of the window then comes here, not to the next walk.
            Task.WhenAny(this.navigated, Task.Delay(20000)).Wait();
            ViewModelBase.ViewHandler = null;

            // The settings a test gave the screens go with it (the close of the wizard reads the helper's run).
            USetupViewModelSettings.Settings = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            this.UseCases.Cleanup();
            if (this.integrationFolderName != null)
            {
                USetupExeModeBase.ResetMutex();
                Directory.Delete(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.integrationFolderName), true);
                this.devices.Dispose();
            }
            else if (Directory.Exists(this.folder))
            {
                Directory.Delete(this.folder, true);
            }
        }

        private void Invoke(string commandName) =>
            ((ICommand)this.Current.GetType().GetProperty(commandName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(this.Current)).Execute(null);

        private MessageBoxReturnType Note(object shown, string kind)
        {
            lock (this.Shown)
            {
                this.Shown.Add(shown);
            }

            this.requests.Add(kind + shown);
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
