using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.Properties
{
    /// <summary>
    /// Tables of the app-model layer; the application's dictionaries class implements it.
    /// </summary>
    public interface IAppModelDictionaries
    {
        /// <summary>
        /// The folder of each kind of download.
        /// </summary>
        IReadOnlyDictionary<DLProcessType, string> DLProcessTypeFolderDictionary { get; }

        /// <summary>
        /// Driver application ID to the printer category (MFP, SFP).
        /// </summary>
        IReadOnlyDictionary<string, string> DriverAppDictionary { get; }

        /// <summary>
        /// Web manual page to its FNC parameter.
        /// </summary>
        IReadOnlyDictionary<WebManualType, string> FNCParamDictionary { get; }

        /// <summary>
        /// Web manual page to its CTN parameter.
        /// </summary>
        IReadOnlyDictionary<WebManualType, string> CTNParamDictionary { get; }

        /// <summary>
        /// The pages whose URL carries the contents version (CTV).
        /// </summary>
        IReadOnlyList<WebManualType> SetCTVParamLists { get; }

        IReadOnlyDictionary<WebManualRedirectType, string> FNCRedirectParamDictionary { get; }

        IReadOnlyDictionary<WebManualRedirectType, string> CHAParamDictionary { get; }
    }

    /// <summary>
    /// Holds the tables of the app-model layer, assigned once at startup.
    /// </summary>
    public static class AppModelDictionaries
    {
        public static IAppModelDictionaries Dictionaries { get; set; }
    }
}
