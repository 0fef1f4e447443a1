using System.Diagnostics;
using System.IO;
using System.Threading;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.UseCase.AddonPreparation;
using Selnevel.IJ.Setup.UseCase.Connection;
using Selnevel.IJ.Setup.UseCase.MyPreparation;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.Tests.Core;
using Xunit;

namespace Selnevel.Tests.Services
{
    /// <summary>Preparation and add-on steps, and the web manual, through the stand-ins of the PC.</summary>
    public class PreparationTests
    {
        /// <summary>An installer (or browser) script that writes the arguments it was given to a file beside it.</summary>
        private static string Script(string folder, string name)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            // The script rewrites args.txt beside itself on every run, so the file holds only the
            // last call's arguments.
            File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > \"$(dirname \"$0\")/args.txt\"\n");
            // Without the execute bit the script could not be started as a program. The wait makes
            // sure the bit is set before the path is used.
            Process.Start("chmod", $"+x \"{path}\"").WaitForExit();
            return path;
        }

        /// <summary>
        /// Waits until no setup helper of this process listens on its pipe (under Mono a socket file in the temporary
        /// folder): a helper another test closed removes that file when it ends, even after a new helper made it anew.
        /// </summary>
        private static void WaitUntilNoHelperListens() =>
            SpinWait.SpinUntil(() => !File.Exists(Path.Combine(Path.GetTempPath(), "CoreFxPipe_" + CoreConstants.PipeBaseName + CoreConstants.AppProcessID)), 10000);

        /// <summary>
        /// A standard user's preparation: the setup helper started once, the consents and the ESP install made
        /// through it (its pipe), then the helper ended.
        /// </summary>
        [Fact]
        public void StandardUserPreparation_SavesTheConsentsAndInstallsEspThroughTheSetupHelper()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                // No isAdminAuth: a standard user, whose consent and install steps go through the
                // setup helper.
                var useCase = (IMyPreparationUseCase)ServicesWiring.CreateFactory().CreateUseCase(typeof(MyPreparationUseCase));
                var installer = useCase.CreateAppInstallerInfo();
                installer.ExePath = Script(Path.Combine(devices.Folder, "esp"), "setup.sh");
                installer.DeviceName = "Model 100";

                // An earlier helper's socket file must be gone first, or that helper's exit could
                // delete the file of the one launched here.
                WaitUntilNoHelperListens();
                Assert.True(useCase.LaunchSetupHelper());
                // The finally closes the helper even when an assert fails. Otherwise the next
                // test's wait would run out its full 10000 ms.
                try
                {
                    // The device folder is new, so no consent exists before the saves below.
                    Assert.False(useCase.IsExistSendInfoAgree());
                    useCase.SaveSendingInformationAgreement(true, false);
                    useCase.SaveSendInfoAgreeAskAgeResult(true);
                    useCase.SetRegistrySendInfoAgree();

                    Assert.True(useCase.IsExistSendInfoAgree());
                    // "KR" needs no age question once the age result has been saved.
                    Assert.False(useCase.IsNeedAskAgeForSendingInformation("KR"));
                    Assert.True(useCase.InstallESP(installer));
                    // StartsWith is used because more arguments follow the device name.
                    Assert.StartsWith("/DEVICENAME:Model 100 ", File.ReadAllText(Path.Combine(devices.Folder, "esp", "args.txt")));
                }
                finally
                {
                    useCase.CloseSetupHelper();
                    WaitUntilNoHelperListens();
                }
            }
        }

        [Fact]
        public void AddonPreparation_InstallsEir_ThenFindsTheEirRunItsInstallerAskedFor()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var useCase = (IAddonPreparationUseCase)ServicesWiring.CreateFactory(isAdminAuth: true).CreateUseCase(typeof(AddonPreparationUseCase));
                var installer = useCase.CreateAppInstallerInfo();
                installer.ExePath = Script(Path.Combine(devices.Folder, "eir"), "setup.sh");

                Assert.True(useCase.InstallEIR(installer));
                // What the EIR installer leaves for the setup.
                var eirKey = new AppDictionaries().RegistrySubKeyDictionary_64[RegistrySubKey.INSTALL_APP] + @"\EIR";
                var cnwwapi = new CnwwapiWrapper();
                // The script writes no registry values, so the test sets the values the EIR
                // installer would leave.
                cnwwapi.CnwwapiSetRegValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, eirKey, "MSetupRun", 1u);
                cnwwapi.CnwwapiSetRegValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, eirKey, "RunType", 1u);
                cnwwapi.CnwwapiSetRegValue(CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, eirKey, "AppPath", "/opt/eir/eir.sh");

                Assert.True(useCase.IsNeedExecuteEIR());
                Assert.True(useCase.GetEIRExecutePath(out var path));
                Assert.Equal("/opt/eir/eir.sh", path);
            }
        }

        [Fact]
        public void ExecuteEirSilentMode_FromAFolderNamedWithBraces_RunsTheRegistration()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var useCase = (IAddonPreparationUseCase)ServicesWiring.CreateFactory(isAdminAuth: true).CreateUseCase(typeof(AddonPreparationUseCase));
                var eir = AppExecuteInfoFactory.CreateEIRExecuteInfo();
                // The script sits in a folder named with braces, and the registration still has to
                // run from there.
                eir.ExePath = Script(Path.Combine(devices.Folder, "{4D36E979-E325-11CE-BFC1-08002BE10318}"), "eir.sh");
                eir.DeviceID = "Model 100";
                eir.ExecuteTimeout = 10000;

                Assert.True(useCase.ExecuteEIR_SilentMode(eir));
                // args.txt is written beside the script, inside the braced folder.
                Assert.StartsWith("/EIS -REG2 Model 100 ", File.ReadAllText(Path.Combine(Path.GetDirectoryName(eir.ExePath), "args.txt")));
            }
        }

        [Fact]
        public void OpenWebManual_OpensTheUrlInTheDefaultBrowser()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var browser = Script(Path.Combine(devices.Folder, "browser"), "browser.sh");
                File.AppendAllText(Path.Combine(devices.Folder, "devices.txt"), $"[pc]\nbrowser={browser}\n");
                var url = "https://manual.example/?FNC=CISC_USB&LNG=EN";

                ((IConnectionUseCase)ServicesWiring.CreateFactory().CreateUseCase(typeof(ConnectionUseCase))).OpenWebManual(url);

                var args = Path.Combine(devices.Folder, "browser", "args.txt");
                // The browser is not waited for, so the test polls for its output for up to 500 ×
                // 10 ms = 5 s.
                for (var i = 0; i < 500 && !File.Exists(args); i++)
                {
                    System.Threading.Thread.Sleep(10);
                }

                // Trim drops the newline that echo adds after the URL.
                Assert.Equal(url, File.ReadAllText(args).Trim());
            }
        }
    }
}
