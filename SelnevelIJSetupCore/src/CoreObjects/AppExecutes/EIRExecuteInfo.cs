/*
 * Describes one app run tied to a device and printer, along with language and registry-key names,
 * a timeout and two outcome flags. All strings start empty, both flags start false and the timeout
 * starts at zero.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IAppExecutes;

namespace Selnevel.IJ.Setup.Core.CoreObjects.AppExecutes
{
    internal class EIRExecuteInfo : IEIRExecuteInfo
    {
        #region IEIRExecuteInfo

        public string AppID { get; set; } = string.Empty;

        public string ExePath { get; set; } = string.Empty;

        public string DeviceID { get; set; } = string.Empty;

        public string PrinterName { get; set; } = string.Empty;

        public string LangID_ISO { get; set; } = string.Empty;

        public string RegKeyName { get; set; } = string.Empty;

        public bool IsSuccess { get; set; } = false;

        public bool HasExecuted { get; set; } = false;

        /// <summary>
        /// Unsigned, so it can never be negative; no code here gives zero any special meaning.
        /// </summary>
        public uint ExecuteTimeout { get; set; } = 0;

        #endregion

        #region 接口方法

        /// <summary>
        /// Factory that returns the interface type, so callers need not reference this internal
        /// class.
        /// </summary>
        internal static IEIRExecuteInfo CreateEIRExecuteInfo()
        {
            return new EIRExecuteInfo();
        }

        #endregion

    }
}
