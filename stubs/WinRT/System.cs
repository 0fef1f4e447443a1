// Stand-in for WinRT's Windows.System.Launcher. On Windows the URI starts the store app, which is
// not to be had here: the launcher stands in for its side and reports on stdout the URI, the target
// package and every value of the ValueSet it was handed.
using System;
using System.Linq;
using System.Threading.Tasks;
using Windows.Foundation;
using Windows.Foundation.Collections;

namespace Windows.System
{
    public sealed class LauncherOptions
    {
        public string TargetApplicationPackageFamilyName { get; set; }
    }

    public static class Launcher
    {
        public static IAsyncOperation<bool> LaunchUriAsync(Uri uri, LauncherOptions options, ValueSet inputData)
        {
            string values = inputData == null ? "(none)" : string.Join(" ", inputData.Select(v => $"{v.Key}={v.Value}"));
            Console.Out.WriteLine($"LaunchUri {uri} target={options?.TargetApplicationPackageFamilyName} values: {values}");
            return new AsyncOperation<bool>(Task.FromResult(true));
        }
    }
}
