using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Selnevel.IJ.Common.App;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.USetup.App.Properties;

namespace Selnevel.IJ.USetup.App.Launch
{
    /// <summary>
    /// Base of the wizard's modes: one wizard at a time (a second one is refused), the trace log, the debug
    /// modules, the ALM record. Run without a mode of its own, it saves its parameters as the settings.
    /// </summary>
    internal class USetupExeModeBase : ExeModeBase<ExeParamName>
    {
        /// <summary>
        /// File name of the trace log in the log folder.
        /// </summary>
        private const string LogFileName = "USetup.log";

        private static readonly object MutexLock = new object();

        private static Mutex mutex;

        /// <summary>
        /// Takes the wizard's mutex and runs the mode.
        /// </summary>
        /// <exception cref="InvalidOperationException">Another wizard is running.</exception>
        public override void Start(IReadOnlyList<KeyValuePair<ExeParamName, string>> exeParams)
        {
            lock (MutexLock)
            {
                var held = new Mutex(true, AppConstants.AppNameForBlockMultipleExe, out var createdNew);
                if (!createdNew || mutex != null)
                {
                    held.Dispose();
                    throw new InvalidOperationException("Another USetup is running");
                }

                mutex = held;
            }

            this.InitializeLog();
            this.Run(exeParams.Select(p => USetupExeParam.CreateInstance(p.Key, p.Value)).ToList());
        }

        /// <summary>
        /// Lets the next wizard start.
        /// </summary>
        public static void ResetMutex()
        {
            lock (MutexLock)
            {
                try
                {
                    mutex?.ReleaseMutex();
                }
                catch (ApplicationException)
                {
                    // Released from another thread than the one that took it: closing it is enough.
                }

                mutex?.Dispose();
                mutex = null;
            }
        }

        /// <summary>
        /// The settings run: the parameters become the stored settings, then the program ends.
        /// </summary>
        protected virtual void Run(List<USetupExeParam> exeParamList)
        {
            AppSettingHandler.SetConfigurations(exeParamList);
            Shutdown();
        }

        /// <summary>
        /// Starts the trace log where the constants say, in a development version only.
        /// </summary>
        protected virtual void InitializeLog()
        {
            if (AppSettingHandler.IsDevelopmentVersion)
            {
                InitializeLogger();
            }
        }

        /// <summary>
        /// Starts the trace log in the log folder.
        /// </summary>
        protected static void InitializeLogger()
        {
            LoggerFactory.InitializeLogger(Path.Combine(AppConstants.LogOutputPath, LogFileName));
        }

        /// <summary>
        /// The debug modes need the debug module beside the program; without it the program ends here.
        /// </summary>
        /// <exception cref="InvalidOperationException">The debug module is missing.</exception>
        protected static void ShutdownIfDebugDllNotFound()
        {
            if (!File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppConstants.DebugModuleName)))
            {
                throw new InvalidOperationException($"{AppConstants.DebugModuleName} is not beside the program");
            }
        }

        /// <summary>
        /// Sets up the ALM record with the tags and their actions.
        /// </summary>
        protected static void InitializeALM(IReadOnlyDictionary<string, Func<string>> almTagActionDictionary)
        {
            CrossModelHandler.InitializeAlm(almTagActionDictionary, AppConstants.AlmAppName, AppConstants.AlmUrl);
        }

        /// <summary>
        /// Ends the program (its window loop).
        /// </summary>
        private static void Shutdown()
        {
            System.Windows.Application.Current?.Shutdown();
        }
    }
}
