/*
 * Carries one app run: AppID and ExePath start empty and IsSuccess starts false, so an instance
 * nobody has filled in reads as not successful.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class AppExecuteInfo : IAppExecuteInfo
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsSuccess { get; set; } = false;

        internal static IAppExecuteInfo CreateAppExecuteInfo()
        {
            return new AppExecuteInfo();
        }

    }
}
