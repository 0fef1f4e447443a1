using System.Collections.Generic;

namespace Selnevel.IJ.USetup.App.Launch
{
    /// <summary>
    /// The wizard with the debug modules (/DEBUG): it needs them beside the program, and always keeps the trace log.
    /// </summary>
    internal class DebugMode : NormalMode
    {
        protected override void Run(List<USetupExeParam> exeParamList)
        {
            ShutdownIfDebugDllNotFound();
            base.Run(exeParamList);
        }

        protected override void InitializeLog()
        {
            InitializeLogger();
        }
    }
}
