using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.AppModel.Base;
using Selnevel.IJ.Common.AppModel.Properties;
using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.FactoryInterfaces;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.USetup.App;
using Selnevel.IJ.USetup.App.Launch;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.AppModel.USetupAppModels;
using Selnevel.IJ.USetup.AppModel.USetupObject;
using Selnevel.IJ.USetup.AppModel.USetupObject.JsonFile;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.AppModel
{
    /// <summary>
    /// The wizard's start as App_Startup runs it (CommonApp over the tables of AppDictionaries), with a /U mode
    /// whose window is not opened, and its close.
    /// </summary>
    public sealed class StartChainTests : IDisposable
    {
        /// <summary>The package the wizard runs in (the stand-in's package identity).</summary>
        private const string Package = "[package]\nfullname=SmartConnect_1.0.0.0_x64__stub\n";

        private readonly WrappersDevices devices = new WrappersDevices(Package);

        /// <summary>
        /// A fresh folder name per test instance, so tests never read or delete each other's
        /// integration files.
        /// </summary>
        private readonly string folderName = "starttest-" + Guid.NewGuid().ToString("N");

        private string IntegrationFolder => Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, this.folderName);

        public void Dispose()
        {
            // Without this reset every later test's Run would be refused, as the first run counts
            // as running until ResetMutex is called (see SecondWizard_IsRefusedWhileTheFirstRuns).
            USetupExeModeBase.ResetMutex();
            if (Directory.Exists(this.IntegrationFolder))
            {
                Directory.Delete(this.IntegrationFolder, true);
            }

            this.devices.Dispose();
        }

        /// <summary>The /U mode with the window part replaced: it keeps the view-model factory it would open the window with.</summary>
        internal sealed class WindowlessNormalMode : NormalMode
        {
            /// <summary>
            /// Static because the mode is created by CommonApp, not by the test; each Run
            /// overwrites both values.
            /// </summary>
            internal static IViewModelFactory ViewModelFactory { get; private set; }

            internal static USetupUseCaseFactory UseCases { get; private set; }

            /// <summary>
            /// Only records the factories the real mode would open its window with, so the run
            /// returns without showing a window.
            /// </summary>
            protected override void OpenMainWindow(IViewModelFactory viewModelFactory)
            {
                ViewModelFactory = viewModelFactory;
                UseCases = this.UseCaseFactory;
            }
        }

        /// <summary>
        /// Every table is the program's own; only the Normal mode's type is swapped for the
        /// windowless one.
        /// </summary>
        internal static CommonApp<ExeMode, ExeParamName> CreateApp() => new CommonApp<ExeMode, ExeParamName>(
            AppDictionaries.ExeModeDictionary,
            AppDictionaries.ExeModeTypeDictionary.ToDictionary(p => p.Key, p => p.Key == ExeMode.Normal ? typeof(WindowlessNormalMode) : p.Value),
            AppDictionaries.ExeParamDictionary,
            AppDictionaries.ExeParamNameValueConditionDictionary);

        private void WriteIntegrationFile(string json)
        {
            Directory.CreateDirectory(this.IntegrationFolder);
            // The wizard reads CPtoUS.json from the folder named by /INTEGRATIONFOLDERNAME and
            // deletes it after taking it in (the normal run asserts it is gone).
            File.WriteAllText(Path.Combine(this.IntegrationFolder, "CPtoUS.json"), json);
        }

        /// <summary>
        /// Passing an empty string leaves both consent keys out of the file, which is the
        /// unanswered case.
        /// </summary>
        private void RunWizard(string consents = "\"SERVICEAGREE\":false,\"ANALYSISAGREE\":false,")
        {
            // These values map to the asserted settings: SMODE to Smode, ARM64 to Arm64, ADMIN to
            // Admin, ELEVATE true to Elevated, LANGID 1036 to "1036".
            this.WriteIntegrationFile("{\"MODE\":\"SMODE\",\"ARCH\":\"ARM64\",\"USER\":\"ADMIN\",\"ELEVATE\":true,\"LANGID\":1036,\"ISGATARGET\":false," +
                consents + "\"AGREEVERSION\":\"3\",\"USERLOCALE\":\"FR\",\"CLSDEVICEID\":\"Model 300\",\"CLSLAST5OFSERIAL\":\"00003\",\"CLSPRINTERTYPE\":\"IJ\",\"LAUNCHFROM\":\"Welcome\",\"VERSION\":\"1.2.3\",\"FAMILYNAME\":\"\",\"GAUSERID\":\"\"}");
            CreateApp().Run(new[] { "/U", "/INTEGRATIONFOLDERNAME:" + this.folderName });
        }

        [Fact]
        public void NormalRun_TakesTheIntegrationFileIntoTheSettingsAndBuildsTheFactories()
        {
            this.RunWizard();

            Assert.Equal((OsMode.Smode, CpuArchitecture.Arm64, USetupAccountType.Admin), (USetupViewModelSettings.CurrentOsMode, USetupViewModelSettings.CurrentArc, USetupViewModelSettings.USetupLoginUserAccount));
            Assert.Equal(("1036", USetupPromotionState.Elevated, LaunchFromType.Welcome), (CommonAppModelSettings.ExeLangID, USetupAppModelSettings.CurrentUSetupPromotionState, USetupAppModelSettings.LaunchFromType));
            Assert.Equal((this.folderName, "Model 300"), (USetupAppModelSettings.IntegrationFolderName, USetupViewModelSettings.CLSDeviceID));
            Assert.Equal(Windows.Storage.ApplicationData.Current.LocalFolder.Path, USetupAppModelConstants.LocalStateFolder);
            Assert.False(File.Exists(Path.Combine(this.IntegrationFolder, "CPtoUS.json")));
            Assert.NotNull(WindowlessNormalMode.ViewModelFactory);
        }

        [Fact]
        public void NormalRun_WithTheConsentsUnanswered_KeepsTheStoredConsents()
        {
            var stored = StorageFactory.GetSharedInstance<ISendDataInfo>();
            // The storage is shared across the process, so it is emptied before and after to keep
            // other tests' consents out.
            stored.RemoveAll();
            stored.Add(new USetupSendDataInfo { Version = "2", IsAgreeService = true, IsAgreeAnalysis = true });
            try
            {
                this.RunWizard(string.Empty);

                var consents = Assert.Single(stored.ListAllAsReadOnly());
                Assert.Equal(("2", true, true), (consents.Version, consents.IsAgreeService, consents.IsAgreeAnalysis));
            }
            finally
            {
                stored.RemoveAll();
            }
        }

        [Theory]
        [InlineData("/X")]
        [InlineData("/U", "/NOSUCHPARAM:1")]
        [InlineData("/U", "/GA:BOGUS")]
        [InlineData("/U", "/OFFLINEMODE:maybe")]
        [InlineData("/U", "/INTEGRATIONFOLDERNAME: ")]
        public void Run_RefusesAnUnknownSwitchOrAValueItsConditionRefuses(params string[] args)
        {
            // Each case either names an unknown mode or switch, or gives a value its condition
            // refuses, such as a folder name of one space.
            Assert.Throws<ArgumentException>(() => CreateApp().Run(args));
        }

        [Fact]
        public void SecondWizard_IsRefusedWhileTheFirstRuns()
        {
            this.RunWizard();

            Assert.Throws<InvalidOperationException>(() => CreateApp().Run(new[] { "/U", "/INTEGRATIONFOLDERNAME:" + this.folderName }));
        }

        /// <summary>Runs the wizard's close steps as its end does; gives the file it hands back and what it printed.</summary>
        internal static (IntegrationDataFromUSetupToUluru HandBack, string Output) Close(string integrationFolder)
        {
            var output = new StringWriter();
            var console = Console.Out;
            // The companion app's launch is printed to the console; the old writer is restored in
            // finally so a failing close never leaves the console redirected for later tests.
            Console.SetOut(output);
            try
            {
                new USetupCloseProcesses(new LaunchUriHandler()).RegisterCloseProcess();
                AppCloseProcessor.Execute();
            }
            finally
            {
                Console.SetOut(console);
            }

            // UStoCP.json is the file the close hands back through the same integration folder.
            using (var stream = File.OpenRead(Path.Combine(integrationFolder, "UStoCP.json")))
            {
                return ((IntegrationDataFromUSetupToUluru)new DataContractJsonSerializer(typeof(IntegrationDataFromUSetupToUluru)).ReadObject(stream), output.ToString());
            }
        }

        [Fact]
        public void Close_WritesTheHandBackFileAndCallsTheCompanionApp()
        {
            this.RunWizard();
            // The window closed on its first screen (the history is the process's: another test's screens came before).
            ActivityHistory.Add("UsCommonProductsDLViewModel");
            var (handBack, output) = Close(this.IntegrationFolder);

            // The close reports FAIL because the window was closed on its first screen.
            Assert.Equal(("FAIL", true), (handBack.RESULT, handBack.ISLIMITED));
            Assert.Contains("LaunchUri selnevel-winportalapp:/U", output);
            Assert.Contains("/INTEGRATIONFOLDERNAME=" + this.folderName, output);
        }
    }
}
