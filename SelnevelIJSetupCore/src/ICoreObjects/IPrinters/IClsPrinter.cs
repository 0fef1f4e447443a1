namespace Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters
{
    /// <summary>
    /// A printer waiting for cableless setup, seen as an access point of its own.
    /// </summary>
    public interface IClsPrinter : IPrinter, IAccessPoint
    {
        string IPv4AddressStr { get; set; }
    }
}
