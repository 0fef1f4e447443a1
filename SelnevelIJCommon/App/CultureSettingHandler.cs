using System.Globalization;
using System.Reflection;
using System.Threading;

namespace Selnevel.IJ.Common.App
{
    /// <summary>
    /// The language the program shows its texts in.
    /// </summary>
    public static class CultureSettingHandler
    {
        /// <summary>
        /// The language in use (LCID, decimal).
        /// </summary>
        public static string CurrentLangID => CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Shows the texts of the resource class TRes (and of the program's thread) in the language of the LCID.
        /// </summary>
        public static void SetLangID<TRes>(int langID)
        {
            var culture = new CultureInfo(langID);
            typeof(TRes).GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(null, culture);
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
        }
    }
}
