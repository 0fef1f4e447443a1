using System.Linq;
using Selnevel.IJ.Common.Core.Storage;
using Selnevel.IJ.Setup.Core.Factories;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;
using Xunit;

namespace Selnevel.Tests.Core
{
    /// <summary>The shared storage the use cases and services hand objects over with.</summary>
    public class StorageFactoryTests
    {
        /// <summary>
        /// The shared instances outlive a single test, so each test starts from Cleanup.
        /// </summary>
        public StorageFactoryTests() => StorageFactory.Cleanup();

        [Fact]
        public void SharedStorage_IsOnePerTypeUntilCleanup()
        {
            // As AppExecuteService records a launch: update the entry of the app, or add one.
            var eir = AppExecuteInfoFactory.CreateEIRExecuteInfo();
            eir.AppID = "EIR_";
            // Update finds no entry in the empty storage and returns false without adding
            // anything. The caller then adds the entry itself.
            Assert.False(StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(v => v.AppID == "EIR_", eir));
            StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(eir);
            var helper = AppExecuteInfoFactory.CreateNSPHExecuteInfo();
            helper.AppID = "NSPH";
            StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(helper);

            var relaunch = AppExecuteInfoFactory.CreateEIRExecuteInfo();
            relaunch.AppID = "EIR_";
            relaunch.IsSuccess = true;
            // Update replaces the matching entry in place. The order stays EIR_, NSPH, and the
            // first entry is now the successful relaunch.
            Assert.True(StorageFactory.GetSharedInstance<IAppExecuteInfo>().Update(v => v.AppID == "EIR_", relaunch));

            var stored = StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly();
            Assert.Equal(new[] { "EIR_", "NSPH" }, stored.Select(s => s.AppID));
            Assert.True(stored[0].IsSuccess);
            Assert.IsAssignableFrom<INSPHExecuteInfo>(stored[1]);
            // Storage is kept per type argument. Entries added as IAppExecuteInfo are not listed
            // under IEIRExecuteInfo.
            Assert.Empty(StorageFactory.GetSharedInstanceAsReadOnly<IEIRExecuteInfo>().ListAllAsReadOnly());

            StorageFactory.GetSharedInstance<IAppExecuteInfo>().RemoveAll();
            Assert.Empty(StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly());
            StorageFactory.GetSharedInstance<IAppExecuteInfo>().Add(helper);
            // Cleanup also drops the entry added after RemoveAll.
            StorageFactory.Cleanup();
            Assert.Empty(StorageFactory.GetSharedInstanceAsReadOnly<IAppExecuteInfo>().ListAllAsReadOnly());
        }
    }
}
