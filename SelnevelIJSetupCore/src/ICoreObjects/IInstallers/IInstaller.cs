using Selnevel.IJ.Setup.Core.IDllWrappers;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IInstallers
{
    /// <summary>
    /// An installer run by the setup and its outcome.
    /// </summary>
    public interface IInstaller
    {
        string AppID { get; set; }

        string ExePath { get; set; }

        bool IsSuccess { get; set; }

        bool IsNeedReboot { get; set; }
    }

    /// <summary>
    /// The installer of a companion app.
    /// </summary>
    public interface IAppInstaller : IInstaller
    {
        string DeviceName { get; set; }

        string DeviceID { get; set; }

        string Region { get; set; }

        string Residence { get; set; }

        uint PrimaryLangID { get; set; }

        uint SubLangID { get; set; }
    }

    /// <summary>
    /// The printer driver's installer.
    /// </summary>
    public interface IDrvInstaller : IInstaller
    {
        bool IsGASendAgree { get; set; }

        uint LangID { get; set; }

        string PrinterName { get; set; }

        CnwiimmModeType ModeType { get; set; }
    }
}
