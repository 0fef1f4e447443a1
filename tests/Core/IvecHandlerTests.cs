using System.Collections.Generic;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers.IvecHandler;
using Selnevel.IJ.Setup.Core.CoreObjects;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.Cnclxml;
using Selnevel.IJ.Setup.Net.Cnmpu2;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>IVEC exchanges with a network printer, as PrinterCommunicationService makes them.</summary>
    public class IvecHandlerTests
    {
        /// <summary>
        /// The answer holds only pdr 9 and isu 1, so of the three tags asked for, the third gets no
        /// entry.
        /// </summary>
        private const string Status =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><cmd xmlns:ivec=\"x\" xmlns:vcn=\"y\"><ivec:contents><ivec:operation>GetStatusResponse</ivec:operation>"
            + "<ivec:param_set servicetype=\"print\"><ivec:response>OK</ivec:response><vcn:pdr>9</vcn:pdr><vcn:isu>1</vcn:isu></ivec:param_set></ivec:contents></cmd>";

        private static IvecHandler<ICnmpu2Wrapper> CreateHandler(string ipAddress)
        {
            // Small values, so the attempts made against an address with no printer stay short.
            var settings = new PrinterCommInfo { PuConnectionTimeout = 500, PuConnectionTryCount = 2, PuConnectionRetryWaitTime = 10 };
            return new IvecHandler<ICnmpu2Wrapper>(
                LoggerFactory.CreateAutoLogger<ICnclxmlWrapper>(new CnclxmlWrapper()),
                LoggerFactory.CreateAutoLogger<ICnmpu2Wrapper>(new Cnmpu2Wrapper()),
                new List<string> { ipAddress },
                new IvecSettingInfo { PU2IvecSettingInfo = settings, PU3IvecSettingInfo = settings });
        }

        [Fact]
        public void GetPrintServiceStatus_GivesTheValuesOfTheTagsThePrinterAnswers()
        {
            using (new WrappersDevices("[printer]\nname=Office\nip=127.0.0.2\nivec.GetStatus=" + Status + "\n"))
            {
                var tags = new List<string> { CoreConstants.IvecTagPDR, CoreConstants.IvecTagInitialSetupMode, CoreConstants.IvecTagCurrentSupportCode_Print };

                Assert.True(CreateHandler("127.0.0.2").GetPrintServiceStatus(tags, out var values));
                Assert.Equal(new[] { "9" }, values[CoreConstants.IvecTagPDR]);
                Assert.Equal(new[] { "1" }, values[CoreConstants.IvecTagInitialSetupMode]);
                Assert.False(values.ContainsKey(CoreConstants.IvecTagCurrentSupportCode_Print));
            }
        }

        [Fact]
        public void GetPrintServiceStatus_WithNoPrinterAtTheAddress_Fails()
        {
            using (new WrappersDevices("[printer]\nname=Office\nip=127.0.0.2\nivec.GetStatus=" + Status + "\n"))
            {
                Assert.False(CreateHandler("127.0.0.9").GetPrintServiceStatus(new List<string> { CoreConstants.IvecTagPDR }, out var values));
                // On failure the values are empty rather than null.
                Assert.Empty(values);
            }
        }
    }
}
