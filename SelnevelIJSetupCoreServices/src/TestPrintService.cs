using Selnevel.IJ.Common.Core.ModelBase;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.IServices;
using System.Collections.Generic;
using System.Linq;

namespace Selnevel.IJ.Setup.Core.Services
{
    /// <summary>
    ///     <para>Service class to send test print</para>
    /// </summary>
    public class TestPrintService : ServiceBase, ITestPrintService
    {
        /// <summary>
        ///     CnwwapiWrapper instacne
        /// </summary>
        private readonly ICnwwapiWrapper cnwwapiWrapper;

        /// <summary>
        ///     Initializes a new instance of the <see cref="TestPrintService"/> class.
        ///     Constructor
        /// </summary>
        /// <param name="dllWrapperList">Wrapper List</param>
        public TestPrintService(IEnumerable<object> dllWrapperList)
            : base(dllWrapperList)
        {
            // The wrapper is taken from the list by interface type; if none is present every test
            // print returns false.
            this.cnwwapiWrapper = LoggerFactory.CreateAutoLogger(
                dllWrapperList.FirstOrDefault(d => d is ICnwwapiWrapper) as ICnwwapiWrapper);
        }

        /// <summary>
        ///     Send test print data
        /// </summary>
        /// <param name="printerName">Printer Info By Search</param>
        /// <returns>bool</returns>
        public bool SendTestPrintData(string printerName)
        {
            if (this.cnwwapiWrapper == null)
            {
                return false;
            }

            // A null or empty printer name cannot name an installed printer, so nothing is sent.
            if (string.IsNullOrEmpty(printerName))
            {
                return false;
            }

            // The result of the wrapper call is returned as the success of the test print.
            return this.cnwwapiWrapper.CnwwapiTestPrint(printerName);
        }
    }
}
