using System;
using Selnevel.IJ.MSetup.WPF.ViewModel.AppModelInterfaces;
using Selnevel.IJ.MSetup.WPF.ViewModel.Properties;
using Selnevel.IJ.Setup.Core.ICoreObjects;
using Selnevel.IJ.Setup.Core.Properties;

namespace Selnevel.IJ.MSetup.WPF.AppModel.MSetupObjects
{
    /// <summary>
    /// An access point the core found, as the screens see it.
    /// </summary>
    public class MSetupAccessPoint : IMSetupAccessPoint
    {
        public MSetupAccessPoint(IAccessPoint accessPoint)
        {
            AccessPoint = accessPoint ?? throw new ArgumentNullException(nameof(accessPoint));
        }

        /// <summary>
        /// The core's access point.
        /// </summary>
        public IAccessPoint AccessPoint { get; }

        public string Ssid => AccessPoint.Ssid;

        public int SignalLevel => AccessPoint.SignalLevel;

        public string EnteredPassword
        {
            get => AccessPoint.EnteredPassword;
            set => AccessPoint.EnteredPassword = value;
        }

        /// <summary>
        /// The core's authentication in the screens' terms: open, WPA/WPA2, WPA2/WPA3 mixed, WPA3.
        /// </summary>
        public ApPassAuth Authentication
        {
            get
            {
                switch (AccessPoint.Authentication)
                {
                    case ApPassAuthentication.Empty:
                    case ApPassAuthentication.Other:
                    case ApPassAuthentication.Unknown:
                    case ApPassAuthentication.None:
                    case ApPassAuthentication.Open:
                        return ApPassAuth.AUTH_NONE;
                    case ApPassAuthentication.Wpa2Wpa3mixEap:
                    case ApPassAuthentication.Wpa2Wpa3mixPsk:
                        return ApPassAuth.WPA2_PSK_WPA3;
                    case ApPassAuthentication.Wpa3Eap:
                    case ApPassAuthentication.Wpa3192Eap:
                    case ApPassAuthentication.Wpa3Sae:
                        return ApPassAuth.WPA3;
                    default:
                        return ApPassAuth.WPA_PSK_WPA2_PSK;
                }
            }
        }

        /// <summary>
        /// The core's access point under a screen's one, or null.
        /// </summary>
        public static IAccessPoint ToCore(IMSetupAccessPoint accessPoint) => (accessPoint as MSetupAccessPoint)?.AccessPoint;
    }
}
