using System.Collections.Generic;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.Properties
{
    /// <summary>
    ///  Represents a collection of constant collections from Setup MyPrinter views for the application.  
    /// </summary>
    public interface IUSetupAppModelDictionaries :
        IAppModelDictionaries
    {
        /// <summary>
        ///  Gets a dictionary which relates from command to weburl and paths .
        /// </summary>
        IReadOnlyDictionary<USetupWebManualType, string> UsFNCParamDictionary { get; }
        /// <summary>
        ///  Gets a dictionary which relates from command to weburl and paths .
        /// </summary>
        IReadOnlyDictionary<USetupWebManualType, string> UsCTNParamDictionary { get; }
        /// <summary>
        ///  Gets a list which contain url tobe called in SetCtv .
        /// </summary>
        IReadOnlyList<USetupWebManualType> UsSetCTVParamLists { get; }
        /// <summary>
        /// Keyed by the same USetupWebManualType values as UsFNCParamDictionary; a type missing
        /// here has no OIP value to look up.
        /// </summary>
        IReadOnlyDictionary<USetupWebManualType, string> UsOipFNCParamDictionary { get; }
        /// <summary>
        /// Represenst a dictionary for IPSearchType
        /// </summary>
        IReadOnlyDictionary<IPSearchType, string> IPTypeForLaunchEPMasterSetupDictionary { get; }
        /// <summary>
        ///  Provide ViewModel and ScreenIDs dictionaries for user setup.
        /// </summary>
        IReadOnlyDictionary<string, string> ViewModelNameScreenIdDictionaryForOtherLayer { get; }
    }
    /// <summary>
    ///  Where the setup was launched from.  
    /// </summary>
    public enum LaunchFromType
    {
        /// <summary>
        /// Default value, so a LaunchFromType that was never assigned reads as NONE rather than as
        /// a real origin.
        /// </summary>
        NONE,
        /// <summary>
        /// The Welcome and Simple groups each pair a base origin with PrinterExist and NotSetup
        /// variants; add any new variant to every group in step.
        /// </summary>
        CLSDetect,
        CLSDetectForWFCA,
        NavigationMenu,
        PrinterList,
        Welcome,
        WelcomePrinterExist,
        WelcomeNotSetup,
        Simple,
        SimplePrinterExist,
        SimpleNotSetup,
        Top

    }
    /// <summary>
    ///  Test Print Result.
    /// </summary>
    public enum TestPrintResult
    {
        /// <summary>
        /// NONE is the default, meaning no result was recorded, which differs from a test print
        /// being unavailable.
        /// </summary>
        NONE, 
        UnavailableForNeedReboot,
        Available
    }
    /// <summary>
    /// Empty is the default, so a state never set reads as Empty and not as NotElevated.
    /// </summary>
    public enum USetupPromotionState
    {
        Empty,
        NotElevated,
        Elevated
    }
}
