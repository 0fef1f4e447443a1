using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;

namespace Selnevel.IJ.Common.AppModel.Base
{
    /// <summary>
    /// The steps run when the program ends, in the order they were registered.
    /// </summary>
    public static class AppCloseProcessor
    {
        private static readonly List<Action> processes = new List<Action>();

        /// <summary>
        /// Adds a step to run at the end.
        /// </summary>
        public static void RegistProcess(Action process)
        {
            lock (processes)
            {
                processes.Add(process);
            }
        }

        /// <summary>
        /// Runs the registered steps once, in order; a step that fails is logged and the next runs.
        /// </summary>
        public static void Execute()
        {
            Action[] toRun;
            lock (processes)
            {
                toRun = processes.ToArray();
                processes.Clear();
            }

            foreach (var process in toRun)
            {
                try
                {
                    process?.Invoke();
                }
                catch (Exception ex)
                {
                    CrossModelHandler.TraceLog($"Close process failed: {ex.GetType().Name}: {ex.Message}");
                }
            }
        }
    }
}
