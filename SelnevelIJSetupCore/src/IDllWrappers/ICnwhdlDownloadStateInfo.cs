/*
 * Read-only snapshot of one download's progress: its handle, byte counts, state and HTTP status.
 */
using System;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    public interface ICnwhdlDownloadStateInfo
    {
        nint Instance { get;  }

        UInt64 CurrentSize { get; }

        UInt64 TotalSize { get; }

        CnwhdlDownloadState DownloadState { get; }

        uint HttpStateCode { get; }
    }
}
