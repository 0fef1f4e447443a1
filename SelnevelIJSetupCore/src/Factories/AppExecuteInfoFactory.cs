using Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes;
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.Factories
{
    /// <summary>
    /// Makes the descriptions of the apps the setup starts.
    /// </summary>
    public static class AppExecuteInfoFactory
    {
        /// <summary>
        /// Each method only forwards to the creating method of its type, so callers depend on the
        /// interfaces alone.
        /// </summary>
        public static IAppExecuteInfo CreateAppExecuteInfo()
        {
            return AppExecuteInfo.CreateAppExecuteInfo();
        }

        public static IEIRExecuteInfo CreateEIRExecuteInfo()
        {
            return EIRExecuteInfo.CreateEIRExecuteInfo();
        }

        public static INSPHExecuteInfo CreateNSPHExecuteInfo()
        {
            return NSPHExecuteInfo.CreateNSPHExecuteInfo();
        }
    }
}
