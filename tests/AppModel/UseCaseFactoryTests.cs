using System.Linq;
using Selnevel.IJ.Common.ViewModel.Properties;
using Selnevel.IJ.MSetup.WPF.AppModel.MSetupUseCases;
using Selnevel.IJ.USetup.App.Properties;
using Selnevel.IJ.USetup.AppModel.Factories;
using Selnevel.IJ.USetup.AppModel.USetupObject;
using Selnevel.IJ.USetup.AppModel.USetupUseCases;
using Selnevel.IJ.USetup.ViewModel.Properties;
using Selnevel.Tests.Core;
using Selnevel.Tests.Services;
using Xunit;

namespace Selnevel.Tests.AppModel
{
    /// <summary>The USetup use cases as the program's factory builds them: over their MSetup use case and the core's.</summary>
    public class UseCaseFactoryTests
    {
        /// <summary>
        /// The serial appears both as serial= and as SER: in the device ID; the test expects
        /// AB000003 as the printer's serial number.
        /// </summary>
        private const string UsbPrinter =
            "[printer]\nname=Desk\nmodel=Model 300\nport=USB001\nusbvid=1193\nusbpid=4096\nserial=AB000003\n" +
            "deviceid=MFG:Vendor;MDL:Model 300;SOJ:CHMPu;CID:VENDOR_IJP;SER:AB000003;\n";

        [Fact]
        public void ConnectionUseCase_SearchesThroughItsMSetupAndCoreUseCases()
        {
            using (new WrappersDevices(UsbPrinter))
            {
                var factory = ServicesWiring.CreateUSetupFactory();
                var useCase = (USetupConnectionUseCase)factory.GetAppUseCase(typeof(USetupConnectionUseCase));

                Assert.Equal(ViewProcessResult.Success, useCase.SearchUsbPrinters());
                var printer = Assert.IsType<USetupPrinter>(Assert.Single(useCase.DetectedAllPrinters));
                Assert.Equal((PrinterType.IJ, true, "AB000003"), (printer.PrinterType, printer.IsUsbConnected, printer.SerialNumber));
                Assert.True(useCase.SetTargetPrinterAsUsb());
                Assert.Same(printer, useCase.TargetPrinter);
                // Cleaned up inside the using block, while the printer description is still in
                // place.
                factory.Cleanup();
            }
        }

        [Fact]
        public void EachWrappedUseCase_GetsItsOwnMSetupUseCase()
        {
            var factory = ServicesWiring.CreateUSetupFactory();

            foreach (var pair in AppDictionaries.BaseMsUseCaseTypeDictionary)
            {
                var useCase = factory.GetAppUseCase(pair.Key);
                Assert.IsType(pair.Key, useCase);
                // BaseMsUseCase is read by reflection as a non-public instance property, so
                // renaming it or changing its visibility breaks this test.
                Assert.IsType(pair.Value, typeof(USetupUseCaseBase).GetProperty("BaseMsUseCase", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(useCase));
            }

            // An MSetup use case asked for by its own type comes back as that type, not wrapped.
            Assert.IsType<MSetupInitialSetupUseCase>(factory.GetAppUseCase(typeof(MSetupInitialSetupUseCase)));
            factory.Cleanup();
        }
    }
}
