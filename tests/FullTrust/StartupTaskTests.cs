using System;
using Microsoft.Win32;
using Xunit;

namespace Selnevel.Tests.FullTrust
{
    public class StartupTaskTests : IDisposable
    {
        private const string KeyPath = @"SOFTWARE\SELNEVEL\SmartConnect";

        /// <summary>
        /// Each test starts and ends with no such key under the current user, so one test's values
        /// never reach another; false lets a missing key pass without throwing.
        /// </summary>
        public StartupTaskTests() => Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);

        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);

        [Fact]
        public void Main_WithStartUpSet_HandsTheRegistryValuesToTheStoreApp()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("StartUp", "1");
                key.SetValue("PRTNAME", "Printer One");
                key.SetValue("SERIAL", "AB12345");
            }

            var (code, output) = ProgramRunner.Run("SmartConnect.StartupTask");

            Assert.Equal(0, code);
            Assert.Contains("LaunchUri selnevel-winportalapp:/U target=SmartConnect_stub", output);
            Assert.Contains("/PRTNAME=Printer One", output);
            Assert.Contains("/SERIAL=AB12345", output);
            Assert.Contains("/SKIPSETUP=", output);
        }

        /// <summary>
        /// Both an absent StartUp and "0" must launch nothing, even with PRTNAME set; only "1"
        /// leads to the launch.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("0")]
        public void Main_WithoutStartUp_LaunchesNothing(string startUp)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(KeyPath))
            {
                key.SetValue("PRTNAME", "Printer One");
                if (startUp != null)
                {
                    key.SetValue("StartUp", startUp);
                }
            }

            var (code, output) = ProgramRunner.Run("SmartConnect.StartupTask");

            Assert.Equal(0, code);
            Assert.DoesNotContain("LaunchUri", output);
        }
    }
}
