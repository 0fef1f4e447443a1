using Selnevel.IJ.Common.ViewModel.Activity;

namespace Selnevel.IJ.Common.ViewModel.Base
{
    /// <summary>
    /// Decides the screen that follows the current one, from what was executed on it.
    /// </summary>
    public abstract class RouteNavigatorBase
    {
        /// <summary>
        /// The current screen's last executed command, or null.
        /// </summary>
        public static ViewCommand LastCommand => ActivityHistory.LastCommandAsClone;

        /// <summary>
        /// The current screen's last finished process, or null.
        /// </summary>
        public static ViewProcess LastProcess => ActivityHistory.LastProcessAsClone;

        /// <summary>
        /// The name of the next screen's view model; null when there is no next screen.
        /// </summary>
        public virtual string GetNextViewModelName()
        {
            return null;
        }
    }
}
