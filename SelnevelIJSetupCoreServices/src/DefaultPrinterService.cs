using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    /// Defines the <see cref="DefaultPrinterService" />
    /// </summary>
    public class DefaultPrinterService : ServiceBase, IDefaultPrinterService
    {
        /// <summary>
        /// Defines the cnwwapiWrapper
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultPrinterService"/> class.
        /// </summary>
        /// <param name="dllWrapperList">The dllWrapperList<see cref="IEnumerable{object}"/></param>
        public DefaultPrinterService([NotNull] IEnumerable<object> dllWrapperList) : base(dllWrapperList)
        {
            // The wrapper is looked up by interface among the supplied objects; if none implements
            // ICnwwapiWrapper it stays null and every method below falls back to its empty result
            // instead of throwing.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        /// The IsLegacyDefaultPrinterMode
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        public bool IsLegacyDefaultPrinterMode()
        {
            // With no wrapper the mode cannot be queried, so this reports non-legacy.
            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // True => EnableOSDefaultPrinter, Otherwise False => non-EnableOSDefaultPrinter
            if (this.cnwwapiWrapper.CnwwapiIsEnableOSDefaultPrinterFuncStatus())
            {
                // The OS-managed default printer setting is on, so this is not legacy mode.
                return false;
            }

            // We are at the legacy mode now
            return true;
        }

        /// <summary>
        /// The SetAsDefaultPrinter
        /// </summary>
        /// <param name="printerName">The printerName<see cref="string"/></param>
        public void SetAsDefaultPrinter(string printerName)
        {
            // Null or empty names are ignored silently; nothing reports that no default was set.
            if (this.cnwwapiWrapper == null || string.IsNullOrEmpty(printerName))
            {
                return;
            }

            this.cnwwapiWrapper.CnwwapiSetDefaultPrinter(printerName);
        }

        /// <summary>
        /// The GetDefaultPrinter
        /// </summary>
        /// <returns>The <see cref="string"/></returns>
        public string GetDefaultPrinter()
        {
            if (this.cnwwapiWrapper == null)
            {
                return string.Empty;
            }

            // A successful call that yields a null or empty name is treated the same as a failure,
            // so callers only ever see a non-empty name or string.Empty.
            if (this.cnwwapiWrapper.CnwwapiGetDefaultPrinter(out var printerName) && printerName?.Length > 0)
            {
                return printerName;
            }

            return string.Empty;
        }
    }
}
