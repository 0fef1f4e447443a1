using Selnevel.IJ.Setup.Core.ICoreHandlers;

namespace Selnevel.IJ.MSetup.WPF.AppModel.CoreHandlers
{
    /// <summary>
    /// The application's handlers the core use cases are initialized with, set once at startup.
    /// </summary>
    public static class MSetupCoreHandlers
    {
        public static IXMLCheckHandler XMLCheckHandler { get; set; }

        public static IDLSrcDstMakeHandler DLSrcDstMakeHandler { get; set; }

        public static IGetApplicationUniqueInfoHandler GetApplicationUniqueInfoHandler { get; set; }
    }
}
