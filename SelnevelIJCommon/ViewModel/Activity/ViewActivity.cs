using System;
using System.Collections.Generic;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// One visit of a screen: its view model, and the commands and processes run while it was shown.
    /// </summary>
    public class ViewActivity
    {
        public ViewActivity(string viewModelName)
        {
            ViewModelName = viewModelName;
            NavigateTime = DateTime.Now;
        }

        /// <summary>
        /// The name of the screen's view model.
        /// </summary>
        public string ViewModelName { get; internal set; }

        /// <summary>
        /// The name of the view model this screen's view model wraps or derives from, when it says so.
        /// </summary>
        public string BaseViewModelName { get; set; }

        /// <summary>
        /// When the screen was navigated to.
        /// </summary>
        public DateTime NavigateTime { get; }

        /// <summary>
        /// When the next screen replaced this one; null while it is shown.
        /// </summary>
        public DateTime? LeaveTime { get; internal set; }

        /// <summary>
        /// Seconds the screen was (or has so far been) shown.
        /// </summary>
        public double DisplayTimeSeconds => ((LeaveTime ?? DateTime.Now) - NavigateTime).TotalSeconds;

        public List<ViewCommand> ExecutedCommandList { get; private set; } = new List<ViewCommand>();

        public List<ViewProcess> ExecutedProcessList { get; private set; } = new List<ViewProcess>();

        /// <summary>
        /// A copy whose lists can be read while the screen goes on recording.
        /// </summary>
        public ViewActivity Clone()
        {
            var clone = (ViewActivity)MemberwiseClone();
            clone.ExecutedCommandList = new List<ViewCommand>(ExecutedCommandList);
            clone.ExecutedProcessList = new List<ViewProcess>(ExecutedProcessList);
            return clone;
        }
    }
}
