/*
 * Declares the download calls: CreateInstance returns a handle that every other member takes,
 * DestroyInstance included.
 */
using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// For accessing cnwhdl.dll.
    /// </summary>
    public interface ICnwhdlWrapper
    {
        nint CreateInstance();

        void DestroyInstance(nint instance);

        CnwhdlError SetCredential(nint instance, string username, string password);

        CnwhdlError SetSecureProtocol(nint instance, UInt64 secureProtocolSetting);

        /// <summary>
        /// This is the only call that takes a NotifyCollectionChangedEventHandler, the interface's
        /// one way to pass results back besides the error code.
        /// </summary>
        CnwhdlError StartDownload(
            nint instance,
            string userAgent,
            string url,
            string outputPath,
            System.Collections.Specialized.NotifyCollectionChangedEventHandler eh);
        
        CnwhdlError CancelDownload(nint instance);
    }
}
