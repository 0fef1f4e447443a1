using System.IO;
using System.Threading;
using Xunit;

namespace Selnevel.Tests.FullTrust
{
    public class ProcessLauncherTests
    {
        [Theory]
        [InlineData(new object[] { new string[0] })]
        [InlineData(new object[] { new[] { "runas" } })]
        public void Main_StartsTheGivenProgramWithItsArguments(string[] verb)
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var args = new System.Collections.Generic.List<string> { "/bin/sh", $"-c 'echo started > {file}'" };
            args.AddRange(verb);

            var (code, _) = ProgramRunner.Run("ProcessLauncher", args.ToArray());

            Assert.Equal(0, code);
            // The launcher exits before the started shell writes, so this waits up to 100 × 50 ms
            // = 5 s for the file to appear.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            // The file can exist before echo has written its text, so one more pause comes before
            // the read.
            Thread.Sleep(50);
            Assert.Equal("started", File.ReadAllText(file).Trim());
            File.Delete(file);
        }

        [Fact]
        public void Main_WithoutArguments_Fails()
        {
            var (code, _) = ProgramRunner.Run("ProcessLauncher");

            Assert.Equal(1, code);
        }
    }
}
