/*
 * Declares a context whose single operation is selected by name at run time rather than by a typed
 * member.
 */
namespace Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces
{
    internal interface ILibraryContext
    {
        /// <summary>
        /// The parameter defaults to null when omitted, and the result comes back as an untyped
        /// object the caller must cast.
        /// </summary>
        object CallMethod(string methodName, object param = null);
    }
}
