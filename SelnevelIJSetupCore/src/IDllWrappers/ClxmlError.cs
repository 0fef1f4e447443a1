namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Result codes of cnclxml.dll.
    /// </summary>
    public enum ClxmlError
    {
        None = 0,
        InvalidParameter = -1,
        ParseError = -2,
    }
}
