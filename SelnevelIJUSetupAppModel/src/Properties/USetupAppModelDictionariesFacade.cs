using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.Properties
{
    /// <summary>
    /// Holds the tables of the USetup app-model layer, assigned once at startup; each is empty while none is assigned.
    /// </summary>
    public static class USetupAppModelDictionaries
    {
        /// <summary>
        /// While this is null, every table below returns a new empty instance rather than null.
        /// </summary>
        public static IUSetupAppModelDictionaries Dictionaries { get; set; }

        /// <summary>
        /// Nothing is cached, so an assignment made later is seen by the next read.
        /// </summary>
        public static IReadOnlyDictionary<USetupWebManualType, string> UsFNCParamDictionary => Dictionaries?.UsFNCParamDictionary ?? new Dictionary<USetupWebManualType, string>();

        public static IReadOnlyDictionary<USetupWebManualType, string> UsCTNParamDictionary => Dictionaries?.UsCTNParamDictionary ?? new Dictionary<USetupWebManualType, string>();

        public static IReadOnlyList<USetupWebManualType> UsSetCTVParamLists => Dictionaries?.UsSetCTVParamLists ?? new List<USetupWebManualType>();

        public static IReadOnlyDictionary<USetupWebManualType, string> UsOipFNCParamDictionary => Dictionaries?.UsOipFNCParamDictionary ?? new Dictionary<USetupWebManualType, string>();

        public static IReadOnlyDictionary<IPSearchType, string> IPTypeForLaunchEPMasterSetupDictionary => Dictionaries?.IPTypeForLaunchEPMasterSetupDictionary ?? new Dictionary<IPSearchType, string>();

        /// <summary>
        /// This reads the ForOtherLayer member, not a member of the same name.
        /// </summary>
        public static IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionary => Dictionaries?.ViewModelNameScreenIdDictionaryForOtherLayer ?? new Dictionary<string, string>();
    }
}
