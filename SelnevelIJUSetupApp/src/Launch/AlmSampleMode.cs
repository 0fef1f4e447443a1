/*
 * Runs the app as a one-shot command: after the debug-DLL check, it initializes ALM with the debug
 * tag table, turns on consent, sets the library path, and collects and sends one ALM record. It
 * then prints the output folder to the parent's console and shuts the WPF application down.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.Debug.ALM;
using VM = Selnevel.IJ.USetup.ViewModel;

namespace Selnevel.IJ.USetup.App.Launch
{
    internal class AlmSampleMode : USetupExeModeBase
    {
        private const string AlmOutputPath = @"C:\ProgramData\SelnevelIJPLM\";
        private const string AlmLibPath = @"C:\Program Files (x86)\Selnevel\IJPLM\IJPLML64.DLL";
        /// <summary>
        /// -1 is the Win32 value that makes AttachConsole use the parent process's console, so the
        /// WriteLine below reaches the shell that started the exe.
        /// </summary>
        private const int AttachParentProcess = -1;

        protected override void Run(List<USetupExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();
            InitializeALM(DebugUSetupAlmTags.AlmTagActionDictionary);
            MakeAlmSample();
            NativeMethods.AttachConsole(AttachParentProcess);
            Console.WriteLine("ALM Sample Output: " + AlmOutputPath);
            System.Windows.Application.Current.Shutdown();
        }

        private static void MakeAlmSample()
        {
            CrossModelHandler.SetIsAgreeSendALM(true);
            CrossModelHandler.SetAlmLibPath(AlmLibPath);
            CrossModelHandler.CollectAndSendAlm();
        }
    }
}
