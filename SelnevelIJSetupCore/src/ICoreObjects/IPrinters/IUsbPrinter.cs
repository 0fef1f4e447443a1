namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// A printer on a USB port.
    /// </summary>
    public interface IUsbPrinter : IPrinter
    {
        string PortName { get; }

        string InstanceID { get; }

        string CID { get; }
    }
}
