/*
 * Registers a printer through the native RegisterPrinter call, using string values taken from a
 * dictionary. RunRegistration converts the two agreement fields into single-byte flags and the
 * agreement version into a three-digit string, then passes them with the other values. The native
 * result code comes back as an int in a tuple, together with the URL it returns, or an empty
 * string if there is none. Any exception, including a missing key or a non-numeric agreement
 * value, is caught and returns (4, "").
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class EISRegistration : ILibraryContext
    {
        /// <summary>
        /// The numeric values come from dictionary strings parsed in ConvertToPurposeAgreement.
        /// </summary>
        enum AgreementType
        {
            UnKnown = 0,            //UnKnown
            OK = 1,                     //Agreement
            NG = 2,                     //Not agreement
        }

        /// <summary>
        /// The byte values that RegisterPrinter receives for each agreement parameter.
        /// </summary>
        private const byte PURPOSE_AGREE = 0x01;
        private const byte PURPOSE_DISAGREE = 0x2;

        internal static class NativeMethods
        {
            private const string EISLIB = @"..\nativelib\x64\EISRegistration.dll";

            /// <summary>
            /// Every string crosses as UTF-16, and the URL comes back as a native pointer that is
            /// read as UTF-16 below.
            /// </summary>
            [DllImport(EISLIB, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
            internal static extern EIS_Result RegisterPrinter(
                [MarshalAs(UnmanagedType.LPWStr)] string printerName,
                [MarshalAs(UnmanagedType.LPWStr)] string langId,
                [MarshalAs(UnmanagedType.LPWStr)] string residenceCode,
                [MarshalAs(UnmanagedType.LPWStr)] string areaCode,
                byte serviceAgreement,
                byte analysisAgreement,
                [MarshalAs(UnmanagedType.LPWStr)] string agreemantVersion,
                [MarshalAs(UnmanagedType.LPWStr)] string proxyUsername,
                [MarshalAs(UnmanagedType.LPWStr)] string proxyPassword,
                [MarshalAs(UnmanagedType.LPWStr)] string bootMode,
                [MarshalAs(UnmanagedType.LPWStr)] string cpcsts,
                [MarshalAs(UnmanagedType.LPWStr)] string debugFilePath,
                [MarshalAs(UnmanagedType.LPWStr)] string ipAddress,
                out IntPtr url);
        }

        public object CallMethod(string methodName, object param = null)
        {
            object result = null;

            switch(methodName)
            {
                case "RunRegistration":
                    result = this.RunRegistration(param);
                    break;
            }

            return result;
        }

        private object RunRegistration(object param)
        {
            try
            {
                // Every key below must be present; a missing key throws KeyNotFoundException and
                // ends in the catch. "AgreemantVersion" is looked up exactly as spelled.
                Dictionary<string, string> dict = param as Dictionary<string, string>;
                string printerName = dict["PrinterName"];
                string cpsts = dict["CPCRegisteredStatus"];
                string langId = dict["LangId"];
                string countryCode = dict["ResidenceCode"];
                string areaCode = dict["AreaCode"];
                byte serviceAgreement = ConvertToPurposeAgreement(dict["ServiceAgreement"]);
                byte analysisAgreement = ConvertToPurposeAgreement(dict["AnalysisAgreement"]);
                string agreementVersion = ConvertToAgreementVersion(dict["AgreemantVersion"]);
                string proxyUser = dict["ProxyUsername"];
                string proxyPassword = dict["ProxyPassword"];
                string bootMode = dict["BootMode"];
                string debugFilePath = dict["DebugFilePath"];
                string ipAddress = dict["IPAddress"];
                EIS_Result ret;

                IntPtr url;
                ret = NativeMethods.RegisterPrinter(printerName, langId, countryCode, areaCode, serviceAgreement, analysisAgreement, agreementVersion, 
                          proxyUser, proxyPassword, bootMode, cpsts, debugFilePath, ipAddress, out url);                
                
                // PtrToStringUni returns null for a zero pointer, and the ?? below turns that into
                // an empty string.
                string result = Marshal.PtrToStringUni(url);

                // Returns a value tuple of (int, string) boxed as object.
                return (((int)ret), result ?? String.Empty);

            }
            catch(Exception)
            {
                return (4, String.Empty);
            }
        }

        private byte ConvertToPurposeAgreement(string agreementTypeString)
        {
            byte agreement = PURPOSE_DISAGREE;
            // int.Parse throws on non-numeric text, and RunRegistration catches it. For example
            // "1" gives 0x01, while "0", "2" or an out-of-range value such as "7" gives 0x02.
            AgreementType agreementType = (AgreementType)int.Parse(agreementTypeString);

            switch(agreementType)
            {
                case AgreementType.OK:
                    agreement = PURPOSE_AGREE;
                    break;

                case AgreementType.UnKnown:
                case AgreementType.NG:
                default:
                    agreement = PURPOSE_DISAGREE;
                    break;
            }

            return agreement;
        }

        private string ConvertToAgreementVersion(string agreementVersionString)
        {
            // Pads to at least three digits: "7" becomes "007", "12" becomes "012", and "1234"
            // stays "1234".
            return int.Parse(agreementVersionString).ToString("D3");
        }

    }
}
