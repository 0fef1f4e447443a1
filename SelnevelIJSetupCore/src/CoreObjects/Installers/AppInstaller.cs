/*
 * Collects what an app install needs to know about its target device and locale, plus whether the
 * install succeeded and needs a reboot. Every string starts empty, both language numbers start at
 * zero and both flags start false.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    internal class AppInstaller : IAppInstaller
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public string DeviceName { get; set; } = string.Empty;

        public string DeviceID { get; set; } = string.Empty;

        //this is for get the inf file in the driver
        public string Region { get; set; } = string.Empty;

        //this is for save in the register
        public string Residence { get; set; } = string.Empty;

        /// <summary>
        /// The primary and sub language IDs are kept as two separate unsigned values, and both
        /// default to zero.
        /// </summary>
        public uint PrimaryLangID { get; set; } = 0;

        public uint SubLangID { get; set; } = 0;

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;

        /// <summary>
        /// Factory returning a default instance typed as the interface.
        /// </summary>
        internal static IAppInstaller CreateAppInstallerInfo()
        {
            return new AppInstaller();
        }

    }
}
