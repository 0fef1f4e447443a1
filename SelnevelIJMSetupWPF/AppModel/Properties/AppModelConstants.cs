using System.Collections.Generic;

namespace Selnevel.IJ.MSetup.WPF.AppModel.Properties
{
    /// <summary>
    /// Constants of the app-model layer; the application's constants class implements it.
    /// </summary>
    public interface IAppModelConstants
    {
        /// <summary>
        /// The models the wizard does not set up.
        /// </summary>
        List<string> UnsupportedDeviceIDList { get; }

        /// <summary>
        /// Separator of URL parameters.
        /// </summary>
        string ParamSep { get; }

        /// <summary>
        /// Base of the redirect URLs to the web manual (parameters follow).
        /// </summary>
        string BaseURL_RD { get; }

        string BaseURL_RD2 { get; }

        string ContentsVer { get; }

        /// <summary>
        /// Language code sent when the wizard's language has none.
        /// </summary>
        string LangDefault { get; }

        string DeviceDefault { get; }

        string REG_SERIAL_DEFAULT { get; }

        /// <summary>
        /// Name and file of the program's firewall exception.
        /// </summary>
        string RegisterFireWallAppName { get; }

        string RegisterFireWallFileName { get; }

        /// <summary>
        /// Application IDs of the companion applications the end screens install and run.
        /// </summary>
        string AWI_APPID { get; }

        string ESP_APPID { get; }

        string EIR_APPID { get; }
    }

    /// <summary>
    /// Holds the constants of the app-model layer, assigned once at startup.
    /// </summary>
    public static class AppModelConstants
    {
        public static IAppModelConstants Constants { get; set; }
    }
}
