namespace Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes
{
    /// <summary>
    /// An app the setup starts and whether it started.
    /// </summary>
    public interface IAppExecuteInfo
    {
        string AppID { get; set; }

        string ExePath { get; set; }

        bool IsSuccess { get; set; }
    }

    /// <summary>
    /// The start of the EIR app.
    /// </summary>
    public interface IEIRExecuteInfo : IAppExecuteInfo
    {
        string DeviceID { get; set; }

        string PrinterName { get; set; }

        string LangID_ISO { get; set; }

        string RegKeyName { get; set; }

        bool HasExecuted { get; set; }

        uint ExecuteTimeout { get; set; }
    }

    /// <summary>
    /// The start of the setup helper (NSPH).
    /// </summary>
    public interface INSPHExecuteInfo : IAppExecuteInfo
    {
        bool IsRunAs { get; set; }
    }
}
