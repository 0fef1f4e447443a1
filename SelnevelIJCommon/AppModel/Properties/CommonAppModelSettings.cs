using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Selnevel.IJ.Common.AppModel.Properties
{
    /// <summary>
    /// Settings of the app-model layer; the application's settings class implements it.
    /// </summary>
    public interface ICommonAppModelSettings
    {
        /// <summary>
        /// The language (LCID, decimal) the program runs in.
        /// </summary>
        string ExeLangID { get; }
    }

    /// <summary>
    /// Holds the settings of the app-model layer, assigned once at startup.
    /// </summary>
    public static class CommonAppModelSettings
    {
        public static ICommonAppModelSettings Settings { get; set; }

        public static string ExeLangID => Settings?.ExeLangID ?? CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Tables of the app-model layer.
    /// </summary>
    public static class CommonAppModelDictionaries
    {
        /// <summary>
        /// LCID (decimal) to the two-letter ISO language code in capitals, for the specific cultures .NET knows.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ISOAndLCIDCorrespondenceDictionary { get; } =
            CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .GroupBy(culture => culture.LCID.ToString(CultureInfo.InvariantCulture))
                .ToDictionary(group => group.Key, group => group.First().TwoLetterISOLanguageName.ToUpperInvariant());
    }
}
