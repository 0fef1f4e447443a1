using System.Threading.Tasks;

namespace Selnevel.IJ.Common.ViewModel.ViewInterfaces
{
    /// <summary>
    /// Moves the window between screens on a view model's request.
    /// </summary>
    public interface INavigationHandler
    {
        /// <summary>
        /// Goes to the screen that the current screen's route navigator names.
        /// </summary>
        void GoToNext();

        /// <summary>
        /// Goes back to the last screen before the current one that going back does not pass over.
        /// </summary>
        void GoBack();

        /// <summary>
        /// Told of a navigation process (a Pre*Process) that has started; completes when the
        /// navigation may go on, after any processing notice shown meanwhile has been taken down.
        /// </summary>
        Task NotifyProcessingAsync(Task processTask);
    }
}
