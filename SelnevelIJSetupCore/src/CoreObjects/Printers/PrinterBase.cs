/*
 * Shared base for every printer kind. It stores the device ID, the full serial and its last five
 * characters, plus settable support and web fields. IsSamePrinter<T> first requires the two device
 * IDs, with spaces removed, to be prefixes of one another. A same-family pair is then compared by
 * the subclass's CompareBetweenSameType, a pair involving a CLS printer by serial suffix, and any
 * other pair by full serial.
 */
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using System;

namespace Selnevel.IJ.Setup.Core.CoreObjects.Printers
{
    internal abstract class PrinterBase : ICoreObjects.IPrinters.IPrinter
    {
        public string DeviceID { get; } = string.Empty;

        public string SerialNumber { get; } = string.Empty;

        /// <summary>
        /// The protected setter lets a subclass that learns the suffix elsewhere, such as from an
        /// SSID, set it directly.
        /// </summary>
        public string Last5ofSerial { get; protected set; } = string.Empty;

        public string Pdr { get; set; } = string.Empty;

        
        public string CurrentSupportCode { get; set; } = string.Empty;

        public string GotoWebType { get; set; } = string.Empty;

        protected PrinterBase(string deviceID)
        {
            DeviceID = deviceID ?? string.Empty;
        }

        protected PrinterBase(string deviceID, string serialNumber) : this(deviceID)
        {
            SerialNumber = serialNumber ?? string.Empty;

            // "12345678" keeps "45678", while a serial of five or fewer characters, such as
            // "AB12", is kept whole. A null serial skips this branch, and the next line leaves
            // Last5ofSerial empty.
            if (serialNumber?.Length < 5)
            {
                Last5ofSerial = serialNumber ?? string.Empty;
                return;
            }
            
            Last5ofSerial = serialNumber?.Substring(serialNumber.Length - 5) ?? string.Empty;
        }

        /// <summary>
        /// These nullable flags are unset by default, so readers see null until something assigns
        /// them.
        /// </summary>
        public bool? IsSupportAppSmartGS { get; set; }
        public bool? IsSupportSubscription { get; set; }
        public bool? IsSupportAutoRomUpdate { get; set; }

        public abstract bool IsSamePrinter(IPrinter printer);

        protected abstract bool CompareBetweenSameType(IPrinter printer);

        protected bool IsSamePrinter<T>(IPrinter printer) where T : IPrinter
        {
            // The prefix check runs in both directions, so "Selnevel MF3010" matches "Selnevel
            // MF301020,768" whichever side is longer. Spaces are removed first. An empty DeviceID
            // on either side is a prefix of everything, so it always passes this check.
            if (printer == null) { return false; }

            //複数台のLBPが、選択出来ない不具合の対応
            if (printer.DeviceID?.Replace(" ", string.Empty).StartsWith(DeviceID?.Replace(" ", string.Empty)) == true ||
                DeviceID?.Replace(" ", string.Empty).StartsWith(printer.DeviceID?.Replace(" ", string.Empty)) == true)
            {
                #region 范例:DeviceID为：Selnevel MF3010的对比检测
                //printer.DeviceID为"Selnevel MF3010" 
                //DeviceID 为"Selnevel MF301020,768"
                //
                //printer.DeviceID为"Selnevel MF301020,768" 
                //DeviceID 为"Selnevel MF3010"              
                #endregion 
                if (typeof(T).IsAssignableFrom(printer.GetType()))
                {
                    // T is the caller's own family interface, so a same-family pair uses that
                    // family's rule: full serial for USB and infrastructure printers, serial
                    // suffix for CLS.
                    return CompareBetweenSameType(printer);
                }
                //Selnevel-LBP322#87D8D4
                //在比较pdr来着的printer和来自wspp的printer时，serisalNumber无法比较。
                //因为wspp的serialnumber最后2位是大小写，后5位是半角全角都有，而pdr的serialnumber没有大小写，只有最后5位，所以开发人员让我比较后五位
                #region 范例：需要SerailNumber的后5位数比对。也就是无法分类，只要后5位数比对通过就可以了

                if (printer is IClsPrinter || this is IClsPrinter)
                {
                    // A CLS suffix cleared by the setup marker is empty, so it matches only
                    // another empty suffix.
                    return printer.Last5ofSerial == Last5ofSerial;
                }

                // A mixed pair with no CLS side, such as USB against network, must match on the
                // full serial string.
                return printer.SerialNumber == SerialNumber;
                #endregion
            }
            // Device IDs where neither is a prefix of the other give false.
            return false;
        }

    }
}
