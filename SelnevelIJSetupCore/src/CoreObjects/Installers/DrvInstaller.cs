/*
 * Holds the settings and outcome of a driver install, including a language ID, a printer name and
 * a connection mode. Unlike the sibling types it has no factory, and PrinterName starts null
 * rather than empty.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers;
using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Installers
{
    internal class DrvInstaller : IDrvInstaller
    {
        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public bool IsSuccess { get; set; } = false;

        public bool IsNeedReboot { get; set; } = false;

        public bool IsGASendAgree { get; set; }

        public uint LangID { get; set; }

        public string PrinterName { get; set; }

        public CnwiimmModeType ModeType { get; set; }
    }
}
