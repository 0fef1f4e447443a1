using System;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Common.ViewModel.Activity
{
    /// <summary>
    /// The screens visited in this run, in order, with what was executed on each. View models
    /// record into it; route navigators and the analytics read it.
    /// </summary>
    public static class ActivityHistory
    {
        private static readonly object gate = new object();

        private static readonly List<ViewActivity> activities = new List<ViewActivity>();

        /// <summary>
        /// The last screen's last executed command, or null.
        /// </summary>
        public static ViewCommand LastCommandAsClone
        {
            get
            {
                lock (gate)
                {
                    return activities.LastOrDefault()?.ExecutedCommandList.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// The last screen's last finished process, or null.
        /// </summary>
        public static ViewProcess LastProcessAsClone
        {
            get
            {
                lock (gate)
                {
                    return activities.LastOrDefault()?.ExecutedProcessList.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// The last screen's finished processes, in order; empty when there is none.
        /// </summary>
        public static List<ViewProcess> LastProcessListAsClone
        {
            get
            {
                lock (gate)
                {
                    return new List<ViewProcess>(activities.LastOrDefault()?.ExecutedProcessList ?? new List<ViewProcess>());
                }
            }
        }

        /// <summary>
        /// A copy of the last screen's activity, or null.
        /// </summary>
        public static ViewActivity LastAsClone
        {
            get
            {
                lock (gate)
                {
                    return activities.LastOrDefault()?.Clone();
                }
            }
        }

        /// <summary>
        /// Copies of all activities, oldest first.
        /// </summary>
        public static IReadOnlyList<ViewActivity> ListAllAsReadOnly()
        {
            lock (gate)
            {
                return activities.Select(activity => activity.Clone()).ToList();
            }
        }

        /// <summary>
        /// The last screen's activity itself (not a copy), or null.
        /// </summary>
        public static ViewActivity LastOrDefault()
        {
            lock (gate)
            {
                return activities.LastOrDefault();
            }
        }

        /// <summary>
        /// Opens the activity of a screen being navigated to; the one before it is left.
        /// </summary>
        public static ViewActivity Add(string viewModelName)
        {
            var activity = new ViewActivity(viewModelName);
            lock (gate)
            {
                var previous = activities.LastOrDefault();
                if (previous != null && previous.LeaveTime == null)
                {
                    previous.LeaveTime = activity.NavigateTime;
                }

                activities.Add(activity);
            }

            return activity;
        }

        /// <summary>
        /// Records an executed command in the given activity, or in the last one when none is given.
        /// </summary>
        public static void AddCommand(ViewCommand command, ViewActivity activity = null)
        {
            lock (gate)
            {
                (activity ?? activities.LastOrDefault())?.ExecutedCommandList.Add(command);
            }
        }

        /// <summary>
        /// Records a finished process in the given activity, or in the last one when none is given.
        /// </summary>
        public static void AddProcess(ViewProcess process, ViewActivity activity = null)
        {
            lock (gate)
            {
                (activity ?? activities.LastOrDefault())?.ExecutedProcessList.Add(process);
            }
        }

        /// <summary>
        /// Runs the action while every activity that names a base view model goes by that name, so
        /// that readers written for the base view models find them; the names are put back after.
        /// </summary>
        public static void ConvertAllActivityVmNameToBaseVmNameTemp(Action action)
        {
            var originalNames = new Dictionary<ViewActivity, string>();
            lock (gate)
            {
                foreach (var activity in activities.Where(activity => !string.IsNullOrEmpty(activity.BaseViewModelName)))
                {
                    originalNames[activity] = activity.ViewModelName;
                    activity.ViewModelName = activity.BaseViewModelName;
                }
            }

            try
            {
                action?.Invoke();
            }
            finally
            {
                lock (gate)
                {
                    foreach (var pair in originalNames)
                    {
                        pair.Key.ViewModelName = pair.Value;
                    }
                }
            }
        }
    }
}
