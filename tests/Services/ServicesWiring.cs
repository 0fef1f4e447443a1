using System;
using System.Collections.Generic;
using System.IO;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;

namespace Selnevel.Tests.Services
{
    /// <summary>
    /// The core side as the program builds it: the app's core dictionaries and the use-case factory over the
    /// wiring tables of AppDictionaries (the app use cases of SelnevelIJUSetupAppModel come with the app model).
    /// </summary>
    internal sealed class ServicesWiring : ICoreConstants
    {
        private ServicesWiring()
        {
        }

        /// <summary>
        /// Sets the core constants (the user an administrator or not) and dictionaries, empties the shared storages
        /// and builds a factory.
        /// </summary>
        public static AppUseCaseFactory CreateFactory(bool isAdminAuth = false)
        {
            CoreConstants.Constants = new ServicesWiring { IsAdminAuth = isAdminAuth };
            CoreDictionaries.Dictionaries = new AppDictionaries();
            StorageFactory.Cleanup();
            return new AppUseCaseFactory(new Dictionary<Type, Type>(), AppDictionaries.UseCaseServiceTypeDictionary,
                AppDictionaries.ServiceDllWrapperTypeDictionary, AppDictionaries.DllWrapperArgsDictionary);
        }

        /// <summary>The program's USetup use-case factory over the wiring of <see cref="CreateFactory"/>.</summary>
        public static USetupUseCaseFactory CreateUSetupFactory(bool isAdminAuth = false)
        {
            CreateFactory(isAdminAuth);
            return new USetupUseCaseFactory(AppDictionaries.USetupUseCaseTypeDictionary, AppDictionaries.BaseMsUseCaseTypeDictionary,
                AppDictionaries.UseCaseServiceTypeDictionary, AppDictionaries.ServiceDllWrapperTypeDictionary, AppDictionaries.DllWrapperArgsDictionary);
        }

        /// <summary>The core use case of the given type, built by the factory with its services and wrappers.</summary>
        public static T Create<T>(Type useCaseType) => (T)CreateFactory().CreateUseCase(useCaseType);

        public string EisFirstExeParam => "/EIS";

        /// <summary>As the app names it: the pipe base name and this process's ID (given to the helper with /ID).</summary>
        public string PipeServerName => CoreConstants.PipeBaseName + CoreConstants.AppProcessID;

        public string LogOutPath => string.Empty;

        public string CommunityNameStoreLocationIndicateFilePath => Path.Combine(Path.GetTempPath(), "no-such-community.ini");

        public int TimeoutForQueryDeviceList => 1000;

        public bool IsAdminAuth { get; private set; }

        public List<string> ClsSsid { get; } = new List<string> { "Selnevel_ij_" };

        public List<string> CidEnd { get; } = new List<string> { "IJP" };

        public List<int> InfraDeviceType { get; } = new List<int> { 4, 3 };

        public string EPMasterSetupAppIDForOtherLayer => "EPMS";

        public string EPMFirstExeParam => "/U";

        public string EPMUserNameParam => "STANDARD";

        public string EPMIntegrationFolderParam => "/INTEGRATIONFOLDERNAME:";
    }
}
