using System;
using System.Collections.Generic;
using System.Linq;
using Selnevel.IJ.MSetup.WPF.AppModel.Properties;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.Setup.Core.ICoreObjects.IPrinters;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupObjects
{
    /// <summary>
    /// One printer as the screens see it, made of the core's detections of it (on the LAN, over USB, in
    /// cableless setup mode); the values of the printer are those of its first detection.
    /// </summary>
    public class MSetupPrinter : IMSetupPrinter, IPrinter
    {
        /// <summary>
        /// The printers made so far, so that a printer detected again is the same object.
        /// </summary>
        private static readonly List<MSetupPrinter> InnerPrinters = new List<MSetupPrinter>();

        private readonly List<IPrinter> detections = new List<IPrinter>();

        public MSetupPrinter(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            this.detections.Add(printer);
            lock (InnerPrinters)
            {
                InnerPrinters.Add(this);
            }
        }

        /// <summary>
        /// The core's detections of this printer, oldest first.
        /// </summary>
        public IReadOnlyList<IPrinter> Detections
        {
            get
            {
                lock (this.detections)
                {
                    return this.detections.ToList();
                }
            }
        }

        public virtual string DeviceID => this.First.DeviceID;

        public string SerialNumber => this.Detections.Select(p => p.SerialNumber).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? string.Empty;

        public string Last5ofSerial => this.Detections.Select(p => p.Last5ofSerial).FirstOrDefault(s => !string.IsNullOrEmpty(s)) ?? string.Empty;

        public string SerialNumberForView => string.IsNullOrEmpty(this.SerialNumber) ? this.Last5ofSerial : this.SerialNumber;

        public string Pdr
        {
            get => this.First.Pdr;
            set => this.SetAll(p => p.Pdr = value);
        }

        public string CurrentSupportCode
        {
            get => this.First.CurrentSupportCode;
            set => this.SetAll(p => p.CurrentSupportCode = value);
        }

        public string GotoWebType
        {
            get => this.First.GotoWebType;
            set => this.SetAll(p => p.GotoWebType = value);
        }

        public bool? IsSupportAppSmartGS
        {
            get => this.First.IsSupportAppSmartGS;
            set => this.SetAll(p => p.IsSupportAppSmartGS = value);
        }

        public bool? IsSupportSubscription
        {
            get => this.First.IsSupportSubscription;
            set => this.SetAll(p => p.IsSupportSubscription = value);
        }

        public bool? IsSupportAutoRomUpdate
        {
            get => this.First.IsSupportAutoRomUpdate;
            set => this.SetAll(p => p.IsSupportAutoRomUpdate = value);
        }

        public bool IsDetectedAsClsPrinter => this.Detections.Any(p => p is IClsPrinter);

        public bool IsWifiInfraConnected => this.Detections.Any(p => p is IWifiInfraPrinter);

        public bool IsWiredLanConnected => this.Detections.Any(p => p is IWiredInfraPrinter);

        public bool IsDirectConnected => this.Detections.Any(p => p is IDirectPrinter);

        public bool IsUsbConnected => this.Detections.Any(p => p is IUsbPrinter);

        public bool IsUnsupported => !this.CheckIsSupportModel(this.First);

        public object ClsPrinter => this.Detections.OfType<IClsPrinter>().FirstOrDefault();

        /// <summary>
        /// Whether cableless setup to this printer succeeded; null before it ran.
        /// </summary>
        public bool? IsClsSuccess { get; set; }

        private IPrinter First => this.Detections.First();

        /// <summary>
        /// The printer made for this detection, updated with it, or a new one.
        /// </summary>
        public static MSetupPrinter CreateOrUpdate(IPrinter printer)
        {
            if (printer == null)
            {
                throw new ArgumentNullException(nameof(printer));
            }

            MSetupPrinter known;
            lock (InnerPrinters)
            {
                known = InnerPrinters.Find(mp => mp.IsSamePrinter(printer));
            }

            if (known == null)
            {
                return new MSetupPrinter(printer);
            }

            known.Update(printer);
            return known;
        }

        /// <summary>
        /// Forgets the printers made so far.
        /// </summary>
        public static void ClearInnerPrinters()
        {
            lock (InnerPrinters)
            {
                InnerPrinters.Clear();
            }
        }

        /// <summary>
        /// Takes a new detection of this printer: it replaces the earlier one of the same kind.
        /// </summary>
        public void Update(IPrinter printer)
        {
            if (printer == null || printer is MSetupPrinter)
            {
                return;
            }

            lock (this.detections)
            {
                var index = this.detections.FindIndex(p => p.GetType() == printer.GetType());
                if (index < 0)
                {
                    this.detections.Add(printer);
                }
                else
                {
                    this.detections[index] = printer;
                }
            }
        }

        public bool IsSamePrinter(IPrinter printer)
        {
            if (printer is MSetupPrinter other)
            {
                return ReferenceEquals(this, other) || other.Detections.Any(this.IsSamePrinter);
            }

            return printer != null && this.Detections.Any(p => p.IsSamePrinter(printer));
        }

        bool IMSetupPrinter.IsSamePrinter(IMSetupPrinter printer)
        {
            return this.IsSamePrinter(printer as IPrinter);
        }

        /// <summary>
        /// Whether the wizard sets up the model: it is not on the list of unsupported models (entries are the
        /// model name, or the model name and a language after '_').
        /// </summary>
        protected virtual bool CheckIsSupportModel(IPrinter printer)
        {
            var model = printer?.DeviceID?.Replace(" ", string.Empty);
            if (string.IsNullOrEmpty(model))
            {
                return false;
            }

            var unsupported = AppModelConstants.Constants?.UnsupportedDeviceIDList ?? new List<string>();
            return !unsupported.Select(id => id?.Replace(" ", string.Empty))
                .Any(id => id == model || (id?.StartsWith(model + "_", StringComparison.Ordinal) ?? false));
        }

        private void SetAll(Action<IPrinter> set)
        {
            foreach (var printer in this.Detections)
            {
                set(printer);
            }
        }
    }
}
