using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Setup.Core.CoreObjects.XMLInfos
{
    /// <summary>
    /// Reads the downloaded XML files. Elements are matched by local name, so the files may use any namespace:
    /// a member holds the text of the child element of its name, and a list member (XxxList) the repeated
    /// Xxx children.
    /// </summary>
    internal static class XMLInfoReader
    {
        /// <summary>
        /// The root element, or null (traced) when the file is missing or no well-formed XML.
        /// </summary>
        internal static XElement Load(string filePath)
        {
            try
            {
                return XDocument.Load(filePath).Root;
            }
            catch (Exception ex)
            {
                CrossModelHandler.TraceLog($"{filePath}: {ex.Message}");
                return null;
            }
        }

        internal static IEnumerable<XElement> Children(XElement element, string name)
        {
            return element?.Elements().Where(e => e.Name.LocalName == name) ?? Enumerable.Empty<XElement>();
        }

        internal static XElement Child(XElement element, string name)
        {
            return Children(element, name).FirstOrDefault();
        }

        /// <summary>
        /// The trimmed text of the first child of the name, or null.
        /// </summary>
        internal static string Text(XElement element, string name)
        {
            return Child(element, name)?.Value.Trim();
        }

        internal static List<string> Texts(XElement element, string name)
        {
            return Children(element, name).Select(e => e.Value.Trim()).ToList();
        }
    }
}
