using System.Collections.Generic;

namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    /// <summary>
    /// Wrapper for cnclxml.dll.
    /// </summary>
    public interface ICnclxmlWrapper
    {
        /// <summary>
        /// Exchange data with XML format.
        /// </summary>
        /// <param name="ivecData">XML document data</param>
        /// <param name="target">XPath syntax</param>
        /// <param name="parseDataList">A list containing multi lines.  </param>
        /// <returns>status</returns>
        bool IvecXmlParse(byte[] ivecData, byte[] target, out List<byte[]> parseDataList);

    }
}
