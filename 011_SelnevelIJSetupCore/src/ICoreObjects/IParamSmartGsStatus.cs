namespace Selnevel.IJ.Setup.Core.ICoreObjects
{
    /// <summary>
    /// A state the printer reports while SmartGS runs.
    /// </summary>
    public interface IParamSmartGsStatus
    {
    }
}
