using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;
using Selnevel.IJ.USetup.AppModel.Properties;
using Selnevel.IJ.USetup.ViewModel.Properties;

namespace Selnevel.IJ.USetup.AppModel.USetupObject
{
    /// <summary>
    /// USetup用のプリンタオブジェクト。
    /// </summary>
    public class USetupPrinter : MSetup.WPF.AppModel.MSetupObjects.MSetupPrinter, IUSetupPrinter
    {
        #region static

        /// <summary>
        /// USetupで使うプリンタオブジェクトリスト
        /// </summary>
        private static readonly List<USetupPrinter> InnerPrinterList = new List<USetupPrinter>();

        #endregion

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="printer">対応プリンタ</param>
        public USetupPrinter(IPrinter printer) : base(printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // Classification is lazy here, in DeviceID and in CheckIsSupportModel. The first call
            // that gets a result other than Empty fixes the type, and an Empty result is
            // retried later.
            if (this.PrinterType == PrinterType.Empty)
            {
                this.PrinterType = this.CheckPrinterType(printer);
            }

            // DeviceID and classification both use the first printer in this list.
            this.PrintersDetectedAsSame.Add(printer);
            // Registering the instance lets UsCreateOrUpdate find it for later detections of the
            // same printer.
            InnerPrinterList.Add(this);
        }

        #region property

        /// <summary>
        /// プリンター種別
        /// </summary>
        public PrinterType PrinterType { get; private set; }

        private IList<IPrinter> PrintersDetectedAsSame { get; set; } = new List<IPrinter>();

        /// <summary>
        /// デバイスID
        /// </summary>
        public override string DeviceID
        {
            get
            {
                IPrinter printer = this.PrintersDetectedAsSame.FirstOrDefault();
                if (printer == null)
                {
                    // With no printer there is no device ID.
                    return string.Empty;
                }

                if (this.PrinterType == PrinterType.Empty)
                {
                    this.PrinterType = this.CheckPrinterType(printer);
                }

                if (this.PrinterType == PrinterType.IJ)
                {
                    return base.DeviceID;
                }

                // For a CLS printer the detected ID is a prefix of a list entry. For a USB printer
                // a list entry is a prefix of the detected ID. Either way the list entry is
                // returned, and the first match in list order wins. For example, with the entry
                // "ABC-1", CLS "ABC" and USB "ABC-1;X" both give "ABC-1".
                if (this.PrinterType == PrinterType.EP)
                {
                    if (printer is IClsPrinter)
                    {
                        string epSupportedId = USetupAppModelConstants.EPSupportedDevIDList.FirstOrDefault(id =>
                            id.StartsWith(printer.DeviceID));
                        if (epSupportedId != null)
                        {
                            return epSupportedId;
                        }
                    }

                    if (printer is IUsbPrinter)
                    {
                        string epSupportedId = USetupAppModelConstants.EPSupportedDevIDList.FirstOrDefault(id =>
                            printer.DeviceID.StartsWith(id));
                        if (epSupportedId != null)
                        {
                            return epSupportedId;
                        }
                    }

                    // When nothing in the list matches, the raw device ID is returned.
                    return printer.DeviceID;
                }

                // A printer still Empty has no device ID.
                return string.Empty;
            }
        }

        #endregion

        #region method

        /// <summary>
        /// USSetupで作成されたプリンタオブジェクト通知を受け取る。
        /// 既に作成している同一のプリンタがあれば、異なる情報で上書きする。
        /// なければ、プリンタリスト(static)に対してプリンタを作成する。
        /// </summary>
        /// <param name="printer">対応プリンタオブジェクト</param>
        /// <returns>作成された or アップデートされたUSetup用プリンターオブジェクト</returns>
        public static USetupPrinter UsCreateOrUpdate(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            // A printer that matches an existing instance updates it, so no second instance is
            // created for it.
            USetupPrinter mp = InnerPrinterList.Find(mp1 => mp1.IsSamePrinter(printer));
            if (mp == null)
            {
                return new USetupPrinter(printer);
            }

            mp.Update(printer);
            return mp;
        }

        #endregion

        #region private method

        /// <summary>
        /// 対応機種かを調べる
        /// </summary>
        /// <param name="printer">プリンタ情報</param>
        /// <returns>対応機種であればtrue</returns>
        protected override bool CheckIsSupportModel(IPrinter printer)
        {

            if (printer == null)
            {
                return false;
            }

            if (this.PrinterType == PrinterType.Empty)
            {
                this.PrinterType = this.CheckPrinterType(printer);
            }

            if (this.PrinterType == PrinterType.IJ)
            {
                return base.CheckIsSupportModel(printer);
            }

            if (this.PrinterType == PrinterType.EP)
            {
                // Both prefix directions are accepted, so CLS-style and USB-style IDs match the
                // same list. Every type other than IJ or EP, Empty included, is
                // unsupported.
                string epSupportedId = USetupAppModelConstants.EPSupportedDevIDList.FirstOrDefault(id =>
                    id.StartsWith(printer.DeviceID) || printer.DeviceID.StartsWith(id));

                if (epSupportedId != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// プリンターの種別を判断する
        /// </summary>
        /// <param name="printer">対象プリンター</param>
        /// <returns>プリンター種別</returns>
        private PrinterType CheckPrinterType(IPrinter printer)
        {
            // The interfaces are checked in else-if order, so a printer implementing several is
            // classified only by the first one that matches. A null SSID, device type or CID gives
            // Empty.
            if (printer is IClsPrinter clsPrinter)
            {
                // The IJ prefix is tested first, so a value matching both prefixes counts as
                // IJ.
                if (clsPrinter.Ssid?.StartsWith(USetupAppModelConstants.ClsSsidIj) == true)
                {
                    return PrinterType.IJ;
                }

                if (clsPrinter.Ssid?.StartsWith(USetupAppModelConstants.ClsSsidEp) == true)
                {
                    return PrinterType.EP;
                }
            }
            else if (printer is IInfraPrinter infraPrinter)
            {
                if (infraPrinter.DeviceType == USetupAppModelConstants.DeviceTypeIj)
                {
                    return PrinterType.IJ;
                }

                if (infraPrinter.DeviceType == USetupAppModelConstants.DeviceTypeEp)
                {
                    return PrinterType.EP;
                }
            }
            else if (printer is IUsbPrinter usbPrinter)
            {
                if (usbPrinter.CID?.EndsWith(USetupAppModelConstants.CidEndIj) == true)
                {
                    return PrinterType.IJ;
                }

                if (usbPrinter.CID?.EndsWith(USetupAppModelConstants.CidEndEp) == true)
                {
                    return PrinterType.EP;
                }
            }

            return PrinterType.Empty;
        }

        #endregion
    }
}
