using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.ICoreHandlers.IIvecHandler
{
    /// <summary>
    /// IVEC exchanges with a printer. Tags are IVEC paths (CoreConstants.IvecTag*); read values come back per
    /// tag. filter, when given, tells whether a reply counts (otherwise the exchange is tried again).
    /// </summary>
    public interface IIvecHandler
    {
        /// <summary>
        /// Whether the printer's device service knows each tag.
        /// </summary>
        bool GetDeviceServiceCapability(List<string> ivecTagList, out Dictionary<string, bool> readDataListWithIvecTag);

        bool GetDeviceServiceConfiguration(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        /// <summary>
        /// Sets a value of the device service configuration within a job.
        /// </summary>
        bool SetDeviceServiceConfiguration(string tagName, string param);

        bool GetDeviceServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);

        bool GetPrintServiceStatus(List<string> ivecTagList, out Dictionary<string, List<string>> readDataListWithIvecTag, Predicate<Dictionary<string, List<string>>> filter = null);
    }
}
