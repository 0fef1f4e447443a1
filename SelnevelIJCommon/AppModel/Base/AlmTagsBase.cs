using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// Base of the classes that list ALM tags: the tags' actions read the usage values gathered in the run.
    /// </summary>
    public class AlmTagsBase
    {
        /// <summary>
        /// The value gathered under the name, or null.
        /// </summary>
        protected static object ExtractUsageInfoValue(string usageInfoName) => UsageInfoCollector.ExtractUsageInfoValue(usageInfoName);

        /// <summary>
        /// The value gathered under the name as text (invariant culture), or the default when there is none.
        /// </summary>
        protected static string ExtractUsageInfoValueStr(string usageInfoName, string defaultValue) =>
            UsageInfoCollector.ExtractUsageInfoValueStr(usageInfoName, defaultValue);

        /// <summary>
        /// The value gathered for the ALM tag as text, or the default when there is none.
        /// </summary>
        protected static string ExtractAlmUsageInfoValueStr(string almTagName, string defaultValue) => ExtractUsageInfoValueStr(almTagName, defaultValue);
    }
}
