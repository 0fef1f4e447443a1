using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.AppAnalyze
{
    /// <summary>
    /// The setup's GA events and how each event's parameters are collected.
    /// </summary>
    public static class EventDictionaries
    {
        /// <summary>
        /// Event name to the collection of its parameters.
        /// </summary>
        public static IReadOnlyDictionary<string, Func<Dictionary<string, object>>> GaParamDictionary { get; } =
            new Dictionary<string, Func<Dictionary<string, object>>>
            {
                {
                    ViewModelConstants.Eventname_printer_search_result, () => new Dictionary<string, object>
                    {
                        { "name", ViewModelConstants.Eventname_printer_search_result },
                        { "printer_name", UsageInfoCollector.ExtractUsageInfoValueStr("TargetDeviceID", string.Empty) },
                        { "interface", UsageInfoCollector.ExtractUsageInfoValueStr("SelectedIFStr", string.Empty) },
                    }
                },
            };
    }
}
