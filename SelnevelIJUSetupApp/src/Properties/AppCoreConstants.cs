using System.Collections.Generic;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.App.Properties
{
    /// <summary>
    /// The core layer's constants (CoreConstants.Constants), taken from the app's constants and settings.
    /// </summary>
    internal class AppCoreConstants : ICoreConstants
    {
        private readonly AppConstants appConstants;
        private readonly AppSettings appSettings;

        public AppCoreConstants(AppConstants appConstants, AppSettings appSettings)
        {
            this.appConstants = appConstants;
            this.appSettings = appSettings;
        }

        /// <summary>First argument of the EIR launch.</summary>
        public string EisFirstExeParam { get; } = "/EIS";

        /// <summary>
        /// The pipe between this process and its setup helper: the pipe base name and this process's ID, which
        /// the helper is given with /ID.
        /// </summary>
        public string PipeServerName => CoreConstants.PipeBaseName + CoreConstants.AppProcessID;

        public string LogOutPath => this.appConstants.LogOutPath;

        public string CommunityNameStoreLocationIndicateFilePath => this.appConstants.CommunityNameStoreLocationIndicateFilePath;

        public int TimeoutForQueryDeviceList => this.appSettings.TimeoutForSearchAllPrinters;

        public bool IsAdminAuth => this.appSettings.USetupLoginUserAccount == USetupAccountType.Admin;

        /// <summary>SSID prefixes of an IJ and an EP printer in cableless setup mode (as AppConstants.ClsSsidIj, ClsSsidEp).</summary>
        public List<string> ClsSsid { get; } = new List<string> { "Selnevel_ij_", "Selnevel_ep_" };

        /// <summary>CID endings of the supported USB printers (inkjet; business inkjet when the EP setup runs).</summary>
        public List<string> CidEnd => AppSettings.CLSPrinterType == PrinterType.EP ? new List<string> { "IJP", "OIP" } : new List<string> { "IJP" };

        /// <summary>Device types of the network printers the LAN search reports (4 inkjet, 3 business inkjet).</summary>
        public List<int> InfraDeviceType { get; } = new List<int> { 4, 3 };

        /// <summary>App ID of EP master setup in the catalogue (its app XML: CoreConstants.EPMasterSetupAppXMLURL).</summary>
        public string EPMasterSetupAppIDForOtherLayer { get; } = "EPMS";

        /// <summary>EP master setup is started in its normal mode, with the user's account and the integration folder.</summary>
        public string EPMFirstExeParam => AppConstants.EXEMODE_NORMAL;

        public string EPMUserNameParam => this.appSettings.USetupLoginUserAccount == USetupAccountType.Admin
            ? AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_ADMIN
            : AppConstants.EXEPARAM_LOGINUSERACCOUNT_VALUE_STANDARD;

        public string EPMIntegrationFolderParam => $"{AppConstants.EXEPARAM_INTEGRATIONFOLDERNAME}:{this.appSettings.IntegrationFolderName}";
    }
}
