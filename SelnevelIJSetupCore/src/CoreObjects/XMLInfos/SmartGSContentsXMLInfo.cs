using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos;
using Selnevel.IJ.Setup.Core.ICoreObjects.IXMLInfos.ISmartGS.IContentXMLData;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// The SmartGS contents of a printer, as <see cref="CoreHandlers.SmartGSXMLHandler.SmartGSXmlParse"/> reads them.
    /// </summary>
    public class SmartGSContentsXMLInfo : ISmartGSContentsXMLInfo
    {
        public List<IScenesData> ScenesDataList { get; } = new List<IScenesData>();

        public List<IInkColorData> InkColor { get; } = new List<IInkColorData>();

        public List<IInkStatusData> InkStatus { get; } = new List<IInkStatusData>();
    }
}
