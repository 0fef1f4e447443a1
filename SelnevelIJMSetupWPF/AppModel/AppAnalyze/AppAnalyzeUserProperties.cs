using System;
using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.AppAnalyze
{
    /// <summary>
    /// The GA user properties of the setup.
    /// </summary>
    public static class AppAnalyzeUserProperties
    {
        /// <summary>
        /// The account type of the PC user and the target printer, when known.
        /// </summary>
        public static Func<IReadOnlyDictionary<string, string>> GaUserPropDictionaryFunc { get; } = () =>
        {
            var properties = new Dictionary<string, string>();
            var account = AppModelSettings.Settings?.LoginUserAccount;
            if (account == AccountType.AdminUser || account == AccountType.StandardUser)
            {
                properties.Add("pc_account_type", account == AccountType.AdminUser ? "admin" : "standard");
            }

            var targetPrinter = UsageInfoCollector.ExtractUsageInfoValueStr("TargetDeviceID", string.Empty);
            if (!string.IsNullOrEmpty(targetPrinter))
            {
                properties.Add("target_printer", targetPrinter);
            }

            return properties;
        };
    }
}
