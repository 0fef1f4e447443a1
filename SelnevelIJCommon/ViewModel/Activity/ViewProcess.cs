namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// A process run on a screen ("StartupProcess", "PreNextProcess", ...) and what it returned.
    /// </summary>
    public class ViewProcess
    {
        public ViewProcess(string processName, object processResult)
        {
            ProcessName = processName;
            ProcessResult = processResult;
        }

        public string ProcessName { get; }

        public object ProcessResult { get; }
    }
}
