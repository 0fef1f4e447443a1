using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Selnevel.IJ.Common.AppModel.Factories;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IUseCases;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Net.Cnwidss;
using Selnevel.IJ.Setup.Net.Cnwiimm;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Selnevel.IJ.Setup.Net.SetupHelper.Properties;
using Selnevel.IJ.Setup.UseCase.AppComm;

namespace Selnevel.IJ.Setup.SetupHelperApp
{
    /// <summary>
    /// The setup helper, started elevated by the setup (SelnevelIJSetupNetSetupHelper's SetupHelperCommHandler):
    /// <c>/ADMIN /ID:pid /TYPE:type /API:api "/PARAMS:..." /GENERIC:type /LOGOUTPATH:folder</c> runs one wrapper
    /// API and sends its result to the setup's pipe; <c>/STANDARD /ID:pid /LOGOUTPATH:folder</c> serves the
    /// setup's requests on the helper's pipe until the setup asks it to end.
    /// </summary>
    public static class SetupHelperProgram
    {
        public static int Main(string[] args)
        {
            var parameters = ParseArgs(args);
            parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_ID, out var appProcessID);
            parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_LOGOUTPATH, out var logOutPath);
            CoreConstants.Constants = new SetupHelperCoreConstants(appProcessID, logOutPath);
            if (!string.IsNullOrEmpty(logOutPath))
            {
                LoggerFactory.InitializeLogger(Path.Combine(logOutPath, "SetupHelper.log"));
            }

            var useCase = CreateAppCommUseCase();
            if (args.FirstOrDefault() == SetupHelperConstants.SETUP_HELPER_EXEPARAM_ADMIN)
            {
                parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_TYPE, out var typeName);
                parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_API, out var apiName);
                parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_PARAMS, out var paramStr);
                parameters.TryGetValue(SetupHelperConstants.SETUP_HELPER_EXEPARAM_GENERIC, out var genericTypeStr);
                useCase.ExecuteAPI(typeName, apiName, paramStr, genericTypeStr);
                return 0;
            }

            if (args.FirstOrDefault() == SetupHelperConstants.SETUP_HELPER_EXEPARAM_STANDARD)
            {
                while (useCase.WaitRequestAndExecuteAPI(-1))
                {
                }

                return 0;
            }

            return 1;
        }

        /// <summary>
        /// AppCommUseCase with its services and the DLL wrappers the helper calls.
        /// </summary>
        internal static IAppCommUseCase CreateAppCommUseCase()
        {
            var factory = new AppUseCaseFactory(
                new Dictionary<Type, Type>(),
                new Dictionary<Type, IEnumerable<Type>> { { typeof(AppCommUseCase), new[] { typeof(ExecuteApiService), typeof(ProcessCommService) } } },
                new Dictionary<Type, IEnumerable<Type>> { { typeof(ExecuteApiService), new[] { typeof(CnwwapiWrapper), typeof(CnwidssWrapper), typeof(CnwiimmWrapper) } } },
                new Dictionary<Type, IEnumerable<object>>());
            return (IAppCommUseCase)factory.CreateUseCase(typeof(AppCommUseCase));
        }

        /// <summary>
        /// The switches by name ("/NAME:value", value after the first colon); words that start no switch belong
        /// to the one before (a folder with blanks).
        /// </summary>
        private static Dictionary<string, string> ParseArgs(string[] args)
        {
            var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string last = null;
            foreach (var arg in args.Skip(1))
            {
                var colon = arg.IndexOf(':');
                if (arg.StartsWith("/", StringComparison.Ordinal) && colon > 0)
                {
                    last = arg.Substring(0, colon);
                    parameters[last] = arg.Substring(colon + 1);
                }
                else if (last != null)
                {
                    parameters[last] += " " + arg;
                }
            }

            return parameters;
        }

        /// <summary>
        /// The core constants of the helper: the setup's pipe (named after the setup's process ID) and the log
        /// folder; the rest is the setup's business.
        /// </summary>
        private sealed class SetupHelperCoreConstants : ICoreConstants
        {
            public SetupHelperCoreConstants(string appProcessID, string logOutPath)
            {
                this.PipeServerName = CoreConstants.PipeBaseName + appProcessID;
                this.LogOutPath = logOutPath ?? string.Empty;
            }

            public string EisFirstExeParam => string.Empty;

            public string PipeServerName { get; }

            public string LogOutPath { get; }

            public string CommunityNameStoreLocationIndicateFilePath => string.Empty;

            public int TimeoutForQueryDeviceList => 0;

            public bool IsAdminAuth => true;

            public List<string> ClsSsid { get; } = new List<string>();

            public List<string> CidEnd { get; } = new List<string>();

            public List<int> InfraDeviceType { get; } = new List<int>();

            public string EPMasterSetupAppIDForOtherLayer => string.Empty;

            public string EPMFirstExeParam => string.Empty;

            public string EPMUserNameParam => string.Empty;

            public string EPMIntegrationFolderParam => string.Empty;
        }
    }
}
