namespace Selnevel.IJ.Common.ViewModel.Base.Keys
{
    /// <summary>
    /// The names under which a view model records its processes in the activity history.
    /// </summary>
    public static class ViewProcessKeys
    {
        public const string StartupProcess = "StartupProcess";

        public const string PreNextProcess = "PreNextProcess";

        public const string PreBackProcess = "PreBackProcess";

        public const string PreAutoNavigateProcess = "PreAutoNavigateProcess";
    }
}
