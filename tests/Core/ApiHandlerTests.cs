using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.Common.Utility;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.ICoreHandlers;
using Selnevel.IJ.Setup.Core.IDllWrappers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Net.SetupHelper;
using Selnevel.IJ.Setup.Net.SetupHelper.SetupHelperCommHandler;
using Selnevel.IJ.Setup.Net.Cnwwapi;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>Wrapper API calls carried to the setup helper and run there by reflection.</summary>
    public class ApiHandlerTests
    {
        public ApiHandlerTests() => CoreSettings.Apply();

        /// <summary>
        /// As ExecuteApiService serves a request on the helper's side: the generic API runs on the wrapper of
        /// the interface named, and the reply carries its result and out values.
        /// </summary>
        [Fact]
        public void Request_RunsTheApiOnTheWrapperNamed()
        {
            using (new WrappersDevices(string.Empty))
            {
                IApiHandler handler = LoggerFactory.CreateAutoLogger(new ApiHandler(new object[] { new CnwwapiWrapper() }));
                IReadOnlyDictionary<string, object> Serve(string apiName, object[] args)
                {
                    var request = ApiHandler.CreateRequestDictionary(nameof(ICnwwapiWrapper), apiName, args, typeof(uint));
                    Assert.True(ApiHandler.AnalyzeRequest(request, out var typeName, out var api, out var paramArray, out var genericType));
                    var result = handler.ExecuteAPI<object, uint>(typeName, api, ref paramArray);
                    return ApiHandler.CreateResultDictionary(result, paramArray);
                }

                var set = Serve("CnwwapiSetRegValue", new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, @"SOFTWARE\Vendor", "Count", 42u });
                var get = Serve("CnwwapiGetRegValue", new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, @"SOFTWARE\Vendor", "Count", null });
                var missing = Serve("CnwwapiGetRegValue", new object[] { CnwwapiHkeyFlag.CNWWAPI_HKEY_FLAG_HKLM, @"SOFTWARE\Vendor", "None", null });

                Assert.Equal(true, set[CoreConstants.ProcessCommReturn]);
                Assert.Equal((true, 42u), (get[CoreConstants.ProcessCommReturn], ((object[])get[CoreConstants.ProcessCommParams])[3]));
                Assert.Equal(false, missing[CoreConstants.ProcessCommReturn]);
            }
        }

        /// <summary>
        /// SetupHelperWrapper runs the APIs its helper does not serve through its own ApiHandler; an API whose
        /// wrapper it was not given gives the error default.
        /// </summary>
        [Fact]
        public void SetupHelperWrapper_RunsTheOtherApisHere()
        {
            using (var devices = new WrappersDevices(string.Empty))
            {
                var wrapper = new SetupHelperWrapper(new object[] { new StandardSetupHelperCommHandler(() => devices.Folder), new CnwwapiWrapper() });

                Assert.True(wrapper.CnwwapiWriteProxy("Setup", "user", "secret"));
                Assert.True(wrapper.CnwwapiReadProxy("Setup", out var user, out var password));
                Assert.Equal(("user", "secret"), (user, password));
                Assert.Equal(CnwidssError.CNWIDSS_ERROR_EXTERNAL, wrapper.OptSetting(default(CnwidssSettingFlag), 0));
            }
        }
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
