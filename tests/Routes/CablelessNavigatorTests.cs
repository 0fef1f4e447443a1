using Selnevel.IJ.Common.ViewModel.Activity;
using Selnevel.IJ.Common.ViewModel.Base;
using Selnevel.IJ.Common.ViewModel.Factories;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Xunit;

namespace Selnevel.Tests.Routes
{
    /// <summary>
    /// The route navigators of the screens of group B, as the table joins them to the screens, on the branches the
    /// route walks do not take; the user neither an administrator nor on an S mode PC.
    /// </summary>
    public class CablelessNavigatorTests
    {
        /// <summary>
        /// Screens and navigators come from the app's own type dictionaries, so these rows check
        /// the table the app uses.
        /// </summary>
        private readonly ViewModelFactory factory = new ViewModelFactory(AppDictionaries.ViewModelUSetupUseCaseTypeDictionary,
            AppDictionaries.ViewModelRouteNavigatorTypeDictionary, type => null);

        public CablelessNavigatorTests()
        {
            // No settings and no result of the helper's admin run, so each navigator takes the
            // branch it takes without them.
            USetupViewModelSettings.Settings = null;
            USetupViewModelSettings.FuncGetSetupHelperExeWithAdmAuthResult = () => null;
        }

        [Theory]
        [InlineData("CheckCLSInductionViewModel", "AutoNavigateCommand", "StartupProcess", new object[] { true, false }, "SelectIFForCommonProductsViewModel")]
        [InlineData("CheckCLSInductionViewModel", "OtherConnectIFInPopupCommand", "StartupProcess", new object[] { true, true }, "SelectIFForUniqueProductsViewModel")]
        [InlineData("CheckCLSInductionViewModel", "EPDetectAutoNavigateCommand", "StartupProcess", new object[] { false, true }, "EPMasterSetupDownloadViewModel")]
        [InlineData("CLSConnectionViewModel", "InnerGotoClsFailCommand", null, null, "CLSFailViewModel")]
        [InlineData("CLSConnectionViewModel", "OtherSelectionButtonCommand", null, null, "CLSDisconnectViewModel")]
        [InlineData("UsCLSConnectionViewModel", "InputPasswordOtherSelectionButtonCommand", null, null, "CLSDisconnectViewModel")]
        [InlineData("CLSSendSettingsViewModel", "AutoNavigateCommand", "StartupProcess", new object[] { ViewProcessResult.Failure }, "CLSFailViewModel")]
        [InlineData("SearchPrinterAfterCLSViewModel", "AutoNavigateCommand", "StartupProcess", ViewProcessResult.Failure, "CLSFailViewModel")]
        [InlineData("CLSDisconnectViewModel", "AutoNavigateCommand", "StartupProcess", ViewProcessResult.Success, "WebTRLManualViewModel")]
        [InlineData("CLSChangePCSsidViewModel", "DefaultNextButtonCommand", "PreNextProcess", ViewProcessResult.Failure, "CLSReturnPCSsidViewModel")]
        [InlineData("CLSChangePCSsidViewModel", "DefaultBackButtonCommand", null, null, "CLSFailViewModel")]
        [InlineData("CLSSearchPrinterAfterChangePCSsidViewModel", "AutoNavigateCommand", "StartupProcess", ViewProcessResult.Cancel, "CLSReturnPCSsidViewModel")]
        [InlineData("CLSConnectWithWifiProfileViewModel", "AutoNavigateCommand", "StartupProcess", ViewProcessResult.Failure, "CLSReturnPCSsidViewModel")]
        [InlineData("CLSFailViewModel", "OtherConnectIFCommand", null, null, "SelectIFForUniqueProductsViewModel")]
        [InlineData("WebTRLManualWithBackButtonViewModel", "DefaultNextButtonCommand", "PreNextProcess", false, "SearchWirelessPrinterViewModel")]
        [InlineData("WebTRLWiredViewModel", "DefaultNextButtonCommand", "PreNextProcess", true, "SearchTargetWiredPrinterViewModel")]
        [InlineData("WebTRLManualWithSelectIFViewModel", "OtherConnectIFCommand", null, null, "SelectIFForUniqueProductsViewModel")]
        [InlineData("WCKeyCheckViewModel", "InnerGotoWCYesCommand", null, null, "UsWCKeyPushInstructionViewModel")]
        [InlineData("UsWCKeyPushInstructionViewModel", "ConnectOtherPrinterCommand", null, null, "WebTRLManualViewModel")]
        public void Navigator_NamesTheScreenOfTheCommandAndResult(string screen, string command, string process, object result, string expected)
        {
            // The navigator reads the screen, its last process and its last command from the
            // activity history, so they are recorded in the order the screen records them.
            ActivityHistory.Add(screen);
            if (process != null)
            {
                // The result is passed as the screen records it: an array where the process
                // records several values, one value otherwise.
                ActivityHistory.AddProcess(new ViewProcess(process, result));
            }

            ActivityHistory.AddCommand(new ViewCommand(command, ViewCommandType.Other));

            Assert.Equal(expected, this.factory.CreateRouteNavigator(screen).GetNextViewModelName());
        }

        /// <summary>Other connection on the key check goes back to the choice of a connection shown last.</summary>
        [Theory]
        [InlineData("SelectIFForCommonProductsViewModel")]
        [InlineData("SelectIFForUniqueProductsViewModel")]
        public void WCKeyCheck_OtherConnection_GoesBackToTheChoiceOfAConnectionShownLast(string selectIF)
        {
            // The choice screen goes into the history first, since the key check's navigator
            // returns to whichever choice was shown last.
            ActivityHistory.Add(selectIF);
            var screen = this.factory.CreateViewModel("WCKeyCheckViewModel");
            ((CommandExecutor)screen.GetType().GetProperty("OtherConnectIFCommand").GetValue(screen)).Execute(null);

            Assert.Equal(selectIF, this.factory.CreateRouteNavigator("WCKeyCheckViewModel").GetNextViewModelName());
        }
    }
}
