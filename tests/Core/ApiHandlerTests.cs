using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>Wrapper API calls carried to the setup helper and run there by reflection.</summary>
    public class ApiHandlerTests
    {
        /// <summary>
        /// The arguments AdminSetupHelperCommHandler puts on the helper's command line come back as the API's
        /// typed arguments (an array argument item by item, a generic one as the type given).
        /// </summary>
        [Theory]
        [InlineData("CnwwapiSetRegMultiString", null)]
        [InlineData("CnwwapiSetRegValue", typeof(uint))]
        public void ParamString_OfTheCommandLine_GivesTheApisArguments(string apiName, System.Type genericType)
        {
            object[] args = genericType == null
                ? new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, @"SOFTWARE\Vendor", "Models", new[] { "X1", "X2" } }
                : new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKCU, @"SOFTWARE\Vendor", "Count", 42u };

            var paramStr = GeneralPurposeOperator.JoinString(args, CoreConstants.ApiArgsDelimiters);
            var converted = ApiHandler.ConvertParamStrToObject(apiName, paramStr, genericType);

            Assert.Equal(args.Take(3), converted.Take(3));
            Assert.Equal(args[3], converted[3]);
            Assert.Equal(args[3].GetType(), converted[3].GetType());
        }
    }
}
