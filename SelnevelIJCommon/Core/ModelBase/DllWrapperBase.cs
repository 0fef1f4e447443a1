namespace Selnevel.IJ.Common.Core.ModelBase
{
    /// <summary>
    /// Base of the classes that wrap a native DLL; the services find them by their interfaces.
    /// </summary>
    public abstract class DllWrapperBase
    {
    }
}
