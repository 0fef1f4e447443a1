using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos
{
    /// <summary>
    /// The SmartGS contents of a printer: the scenes shown for each printer state and the inks.
    /// </summary>
    public interface ISmartGSContentsXMLInfo
    {
        List<IScenesData> ScenesDataList { get; }

        List<IInkColorData> InkColor { get; }

        List<IInkStatusData> InkStatus { get; }
    }
}
