/*
 * Copies another installer's AppID and ExePath into a new object with its own IsSuccess and
 * IsNeedReboot, both starting false. Results recorded here therefore leave the source object
 * untouched.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    internal class Installer : IInstaller
    {
        public Installer(IInstaller installer)
        {
            AppID = installer.AppID;
            ExePath = installer.ExePath;
        }

        public string AppID { get; set; }

        public string ExePath { get; set; }

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;

        internal static IInstaller CreateInstallerInfo(IInstaller installer)
        {
            return new Installer(installer);
        }

    }
}
