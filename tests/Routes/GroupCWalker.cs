using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.UseCase.OnlineProcess;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.AppModel;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The wizard as its window runs it, without the window, as <see cref="RouteWalker"/> walks it but with the
    /// program's own start: its /U mode over a device description (StartChainTests' windowless mode), so that its
    /// settings (the PC's architecture and OS mode, the user's account), its constants and its download handler
    /// (the content server's catalogues) are the program's. It shows a screen by creating the row's view model and
    /// running its navigation, and notes what the screen asks of the window ("Next", "Back", "Popup:X",
    /// "MessageBox:X", "Close"), answering message boxes with <see cref="Answer"/>.
    /// </summary>
    internal sealed class GroupCWalker : IDisposable, INavigationHandler,
        IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>, IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>
    {
        private readonly BlockingCollection<string> requests = new BlockingCollection<string>();

        private readonly WrappersDevices devices;

        private const string Package = "[package]\nfullname=SmartConnect_1.0.0.0_x64__stub\n";

        private readonly string folderName = "routetest-" + Guid.NewGuid().ToString("N");

        private int deviceChanges;

        /// <param name="devices">The devices (sections of the description file) besides the package.</param>
        /// <param name="arch">"x86-x64" or "ARM64".</param>
        /// <param name="mode">"NORMAL" or "SMODE".</param>
        /// <param name="user">"ADMIN" or "STANDARD".</param>
        /// <param name="helperWithAdmAuth">Whether the setup helper runs with administrator rights (null: not known).</param>
        public GroupCWalker(string devices = "", string arch = "x86-x64", string mode = "NORMAL", string user = "ADMIN", bool? helperWithAdmAuth = true)
        {
            this.devices = new WrappersDevices(Package + devices);
            var folder = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "CPtoUS.json"),
                $"{{\"MODE\":\"{mode}\",\"ARCH\":\"{arch}\",\"USER\":\"{user}\",\"ELEVATE\":true,\"LANGID\":1033,\"ISGATARGET\":false," +
                "\"SERVICEAGREE\":false,\"ANALYSISAGREE\":false,\"AGREEVERSION\":\"3\",\"USERLOCALE\":\"US\",\"CLSDEVICEID\":\"Model 300\"," +
                "\"CLSLAST5OFSERIAL\":\"00003\",\"CLSPRINTERTYPE\":\"IJ\",\"LAUNCHFROM\":\"Welcome\",\"VERSION\":\"1.2.3\",\"FAMILYNAME\":\"\",\"GAUSERID\":\"\"}");
            // A fresh wizard downloads anew: nothing is reused from another walk's downloads.
            var reuse = OnlineProcessUseCase.CommonReuseDLInfo;
            (reuse.LatestFullPath, reuse.LatestXMLInfo, reuse.AppDownloadList) = (null, null, null);
            OnlineProcessUseCase.ModelReuseDLInfo.Clear();
            StartChainTests.CreateApp().Run(new[] { "/U", "/INTEGRATIONFOLDERNAME:" + this.folderName });
            this.Factory = StartChainTests.WindowlessNormalMode.ViewModelFactory;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => helperWithAdmAuth;
            ViewModelBase.ViewHandler = this;
        }

        /// <summary>The program's view-model factory (from the screen table).</summary>
        public IViewModelFactory Factory { get; }

        /// <summary>The folder of the device description, for the files a test puts beside it.</summary>
        public string Folder => this.devices.Folder;

        /// <summary>The use case of the given type, as the program's factory gives it to the screens.</summary>
        public T UseCase<T>() => (T)StartChainTests.WindowlessNormalMode.UseCases.GetAppUseCase(typeof(T));

        /// <summary>Changes the devices (a printer plugged in or gone); the stand-ins read them again.</summary>
        public void SetDevices(string devices)
        {
            var file = Path.Combine(this.Folder, "devices.txt");
            File.WriteAllText(file, Package + devices);
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(2 * ++this.deviceChanges));
        }

        /// <summary>The button message boxes are answered with.</summary>
        public MessageBoxReturnType Answer { get; set; } = MessageBoxReturnType.OK;

        /// <summary>The screen shown last.</summary>
        public IViewModelBase Current { get; private set; }

        public string CurrentName { get; private set; }

        /// <summary>The screen the shown screen's navigator names next (null without a navigator or a next screen).</summary>
        public string NextName => this.Factory.CreateRouteNavigator(this.CurrentName)?.GetNextViewModelName();

        /// <summary>
        /// Leaves the screen shown (as the window does) and shows the named one; gives the first request it makes
        /// of the window.
        /// </summary>
        public string Show(string viewModelName)
        {
            this.Start(viewModelName);
            return this.NextRequest();
        }

        /// <summary>
        /// Leaves the screen shown and starts showing the named one, without waiting for its requests.
        /// </summary>
        public void Start(string viewModelName)
        {
            this.Current?.Dispose();
            this.CurrentName = viewModelName;
            this.Current = this.Factory.CreateViewModel(viewModelName);
            var viewModel = this.Current;
            Task.Run(() => viewModel.OnNavigatedAsync());
        }

        /// <summary>
        /// Executes a command of the screen shown, by its property name, as its button does; gives the first
        /// request that follows.
        /// </summary>
        public string Execute(string commandName)
        {
            var property = this.Current.GetType().GetProperty(commandName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ((ICommand)property.GetValue(this.Current)).Execute(null);
            return this.NextRequest();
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

        /// <summary>The next request the screens make of the window ("Timeout" after 20 seconds).</summary>
        public string NextRequest() => this.requests.TryTake(out var request, 20000) ? request : "Timeout";

        public void Dispose()
        {
            this.Current?.Dispose();
            ViewModelBase.ViewHandler = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            StartChainTests.WindowlessNormalMode.UseCases.Cleanup();
            USetupExeModeBase.ResetMutex();
            Directory.Delete(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.folderName), true);
            this.devices.Dispose();
        }

        public void GoToNext() => this.requests.Add("Next");

        public void GoBack() => this.requests.Add("Back");

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message) => this.Answered(messageBoxType);

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => this.Answered(messageBoxType);

        public void ShowPopupDialog(USetupPopupType popupType) => this.requests.Add("Popup:" + popupType);

        public void ShowPopupDialog(PopupType popupType) => this.requests.Add("Popup:" + popupType);

        public void HidePopupDialog()
        {
        }

        public void CloseWindow() => this.requests.Add("Close");

        public void ShowWindow()
        {
        }

        public void HideWindow()
        {
        }

        private MessageBoxReturnType Answered(object messageBoxType)
        {
            this.requests.Add("MessageBox:" + messageBoxType);
            return this.Answer;
        }
    }
}
