using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Common.ViewModel;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.Common.ViewModel.ViewInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.App;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.AppModel;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// Walks the wizard's screens as its window does: the program's own start (/U, the window left out) over a device
    /// description and a content server, then each screen's view model made by the program's factory from the table, its
    /// startup run, its commands executed, and the screen's route navigator asked for the next screen once the screen
    /// asks to go on. Stands where the window is: notes the popups and message boxes shown (these answered with
    /// <see cref="Answer"/>).
    /// </summary>
    internal sealed class RouteWalker : IDisposable, INavigationHandler,
        IPopupHandler<MessageBoxReturnType, MessageBoxType, PopupType>,
        IPopupHandler<MessageBoxReturnType, USetupMessageBoxType, USetupPopupType>
    {
        /// <summary>The wizard started for no printer in particular.</summary>
        internal const string NotForAPrinter = "\"CLSDEVICEID\":\"\",\"CLSLAST5OFSERIAL\":\"\",\"CLSPRINTERTYPE\":\"IJ\",\"LAUNCHFROM\":\"Welcome\"";

        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        private readonly WrappersDevices devices;

        private readonly string folderName = "routes-" + Guid.NewGuid().ToString("N");

        private TaskCompletionSource<bool> nextRequested = new TaskCompletionSource<bool>();

        private int devicesVersion;

        /// <param name="description">The device description (stubs/native/devices.h).</param>
        /// <param name="isAdmin">Whether the user is an administrator and the setup helper runs with the rights of one.</param>
        /// <param name="launch">The fields of the companion app's integration file on what the wizard was started for.</param>
        public RouteWalker(string description, bool isAdmin, string launch = NotForAPrinter)
        {
            this.devices = new WrappersDevices("[package]\nfullname=SmartConnect_1.0.0.0_x64__stub\n" + description);
            this.Server = new ContentServer();
            StorageFactory.Cleanup();

            var folder = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.folderName);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "CPtoUS.json"), "{\"MODE\":\"NORMAL\",\"ARCH\":\"x86-x64\",\"USER\":\"" + (isAdmin ? "ADMIN" : "STANDARD") +
                "\",\"ELEVATE\":" + (isAdmin ? "true" : "false") + ",\"LANGID\":1033,\"ISGATARGET\":false,\"SERVICEAGREE\":false,\"ANALYSISAGREE\":false," +
                "\"AGREEVERSION\":\"3\",\"USERLOCALE\":\"US\",\"VERSION\":\"1.2.3\",\"FAMILYNAME\":\"\",\"GAUSERID\":\"\"," + launch + "}");
            try
            {
                new CommonApp<ExeMode, ExeParamName>(
                    AppDictionaries.ExeModeDictionary,
                    AppDictionaries.ExeModeTypeDictionary.ToDictionary(p => p.Key, p => p.Key == ExeMode.Normal ? typeof(StartChainTests.WindowlessNormalMode) : p.Value),
                    AppDictionaries.ExeParamDictionary,
                    AppDictionaries.ExeParamNameValueConditionDictionary).Run(new[] { "/U", "/INTEGRATIONFOLDERNAME:" + this.folderName, "/GA:NONE" });
            }
            finally
            {
                // The start's one-wizard mutex is let go on the thread that took it; the walk may end on another.
                USetupExeModeBase.ResetMutex();
            }

            this.Factory = StartChainTests.WindowlessNormalMode.ViewModelFactory;
            USetupViewModelDictionaries.Dictionaries = new ViewModelScreenIds();

            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => isAdmin;
            ViewModelBase.ViewHandler = this;
        }

        public IViewModelFactory Factory { get; }

        public ContentServer Server { get; }

        /// <summary>The screen shown, and its view model's name.</summary>
        public IViewModelBase Current { get; private set; }

        public string CurrentName { get; private set; }

        /// <summary>The popups and message boxes the screen shown has shown, in order.</summary>
        public List<object> Shown { get; } = new List<object>();

        public MessageBoxReturnType Answer { get; set; } = MessageBoxReturnType.OK;

        /// <summary>
        /// Leaves the screen shown and shows the named one: its view model made, its startup started; the task ends
        /// with its startup and what follows it.
        /// </summary>
        public Task Open(string viewModelName)
        {
            this.Current?.Dispose();
            this.nextRequested = new TaskCompletionSource<bool>();
            this.Shown.Clear();
            this.CurrentName = viewModelName;
            this.Current = this.Factory.CreateViewModel(viewModelName);
            return this.Current.OnNavigatedAsync();
        }

        /// <summary>
        /// Shows the named screen and waits for its startup and what follows it.
        /// </summary>
        public Task OpenAsync(string viewModelName) => Within(this.Open(viewModelName));

        /// <summary>
        /// Waits for the screen shown to ask to go on, and names the screen its route navigator gives.
        /// </summary>
        public async Task<string> NextAsync()
        {
            await Within(this.nextRequested.Task);
            return this.Factory.CreateRouteNavigator(this.CurrentName).GetNextViewModelName();
        }

        /// <summary>
        /// Shows the named screen and names the one it goes on to.
        /// </summary>
        public async Task<string> PassAsync(string viewModelName)
        {
            await this.OpenAsync(viewModelName);
            return await this.NextAsync();
        }

        /// <summary>Executes the named command of the screen shown, as its view does.</summary>
        public void Execute(string commandName) => ((CommandExecutor)this.Current.GetType().GetProperty(commandName).GetValue(this.Current)).Execute(null);

        public void Set(string propertyName, object value) => this.Current.GetType().GetProperty(propertyName).SetValue(this.Current, value);

        public T Get<T>(string propertyName) => (T)this.Current.GetType().GetProperty(propertyName).GetValue(this.Current);

        /// <summary>
        /// Changes the devices (their description), as happens while the wizard waits.
        /// </summary>
        public void ChangeDevices(string description)
        {
            var file = Path.Combine(this.devices.Folder, "devices.txt");
            File.WriteAllText(file, "[package]\nfullname=SmartConnect_1.0.0.0_x64__stub\n" + description);
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddSeconds(++this.devicesVersion));
        }

        public void Dispose()
        {
            this.Current?.Dispose();
            ViewModelBase.ViewHandler = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
            Directory.Delete(Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.folderName), true);
            this.Server.Dispose();
            this.devices.Dispose();
        }

        public void GoToNext() => this.nextRequested.TrySetResult(true);

        public void GoBack()
        {
        }

        public Task NotifyProcessingAsync(Task processTask) => processTask;

        public MessageBoxReturnType ShowMessageBox(MessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public MessageBoxReturnType ShowMessageBox(USetupMessageBoxType messageBoxType, string message) => this.Note(messageBoxType);

        public void ShowPopupDialog(PopupType popupType) => this.Note(popupType);

        public void ShowPopupDialog(USetupPopupType popupType) => this.Note(popupType);

        public void HidePopupDialog()
        {
        }

        public void CloseWindow()
        {
        }

        public void ShowWindow()
        {
        }

        public void HideWindow()
        {
        }

        private static async Task Within(Task task)
        {
            if (await Task.WhenAny(task, Task.Delay(Timeout)).ConfigureAwait(false) != task)
            {
                throw new TimeoutException("The screen did not go on");
            }

            await task.ConfigureAwait(false);
        }

        /// <summary>
        /// The screen IDs of the view models alone: the app's tables of popups and message boxes hold WPF types, which
        /// do not load under Mono.
        /// </summary>
        private sealed class ViewModelScreenIds : IUSetupViewModelDictionaries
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
