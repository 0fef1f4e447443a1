/*
 * Wraps a native analytics library behind a string-dispatched interface. Callers pass a method
 * name and an optional dictionary to CallMethod, which routes them to private handlers that each
 * call one native entry point and report success as a bool. Init must run first, because it
 * creates the native manager and tracker handles that the screen, event and opt-out calls read
 * from Manager and Tracker; before that, both are IntPtr.Zero. Terminate releases the tracker by
 * tracking ID and clears Tracker, leaving Manager set. Every handler logs exceptions through
 * FullTrustTrace and returns false rather than throwing.
 */
using System;
using System.Collections.Generic;
using Selnevel.IJ.SmartConnect.FullTrust.Common;
using Selnevel.IJ.SmartConnect.FullTrust.Library.Interfaces;
using System.Runtime.InteropServices;

namespace Selnevel.IJ.SmartConnect.FullTrust.Library
{
    public class AppAnalyze : ILibraryContext
    {
        #region Native Method

        /// <summary>
        /// Strings are marshalled with the DllImport default ANSI character set. Because best-fit
        /// mapping is off and ThrowOnUnmappableChar is on, a character with no ANSI equivalent
        /// throws during marshalling instead of being replaced, and the handlers' catch blocks turn
        /// that into a false result.
        /// </summary>
        internal static class NativeMethods
        {
            const string Dllpath = @"..\nativelib\AppAnalyze.dll";

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern void SendScreenTracker(IntPtr manager, IntPtr tracker, string screen, string name, string id, string version, string installer);

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern void SendEventTracker(IntPtr manager, IntPtr tracker, string category, string action, string label, string value);

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl)]
            public static extern IntPtr InitManager();

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern IntPtr InitTracker(IntPtr manager, string trackingId);

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl, BestFitMapping = false, ThrowOnUnmappableChar = true)]
            public static extern void TerminateTracker(IntPtr manager, string trackingId);

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetTrueOptOut(IntPtr manager);

            [DllImport(Dllpath, CallingConvention = CallingConvention.Cdecl)]
            public static extern void SetFalseOptOut(IntPtr manager);
        }

        #endregion


        #region Private Member

        /// <summary>
        /// バージョン情報を取得します
        /// </summary>
        private static readonly UInt16 major = Windows.ApplicationModel.Package.Current.Id.Version.Major;
        /// <summary>
        /// Like major, these values are read once, when the type is initialized. Package.Current
        /// throws when the process has no package identity, so AppAnalyze can only be used from a
        /// packaged app.
        /// </summary>
        private static readonly UInt16 minor = Windows.ApplicationModel.Package.Current.Id.Version.Minor;
        private static readonly UInt16 build = Windows.ApplicationModel.Package.Current.Id.Version.Build;

        #endregion


        #region Public Member

        /// <summary>
        /// Managerオブジェクトのアドレス
        /// </summary>
        IntPtr _manager = IntPtr.Zero;
        /// <summary>
        /// Holds the native manager handle returned by InitManager. It is IntPtr.Zero until Init
        /// succeeds, and every native call receives it unchanged, so the public setter replaces the
        /// handle those calls use.
        /// </summary>
        public IntPtr Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }
        /// <summary>
        /// Trackerオブジェクトのアドレス
        /// </summary>
        IntPtr _tracker = IntPtr.Zero;
        /// <summary>
        /// Holds the native tracker handle from InitTracker. Terminate resets it to IntPtr.Zero,
        /// but it releases the tracker by ID rather than by this handle.
        /// </summary>
        public IntPtr Tracker
        {
            get { return _tracker; }
            set { _tracker = value; }
        }



        /// <summary>
        /// トラッキングID
        /// </summary>
        private string TrackingId { get; } = "YOUR_TRACKING_ID";

        /// <summary>
        /// アプリケーションの情報
        /// </summary>
        public string AppName { get; } = "Selnevel Inkjet Smart Connect";
        /// <summary>
        /// AppName, AppId, AppVersion and AppInstaller are the values SendScreen substitutes when
        /// the matching dictionary key is absent.
        /// </summary>
        public string AppId { get; } = "";
        public string AppVersion { get; } = String.Format($"{major}.{minor}.{build}");
        public string AppInstaller { get; } = "";

        /// <summary>
        /// These are the values SendEvent substitutes when Label or Value is absent.
        /// </summary>
        public string EventLabel { get; } = "";
        public string EventValue { get; } = "";



        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AppAnalyze()
        {
        }


        /// <summary>
        /// メソッド名の文字列を指定して呼び出し
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public object CallMethod(string methodName, object param = null)
        {
            // Stays null for an unrecognized method name, so a caller can tell an unknown name
            // (null) from a handler that ran and failed (boxed false).
            object obj = null;

            // 呼び出し
            switch (methodName)
            {
                // Names are matched exactly and case-sensitively. Screen and Event rely on Init
                // having run first; otherwise they pass zero handles to the native side.
                case "Screen":
                    obj = SendScreen(param);
                    break;

                case "Event":
                    obj = SendEvent(param);
                    break;

                // Init, Terminate and the two usage-survey cases ignore param.
                case "Init":
                    obj = Init();
                    break;

                case "Terminate":
                    obj = Terminate();
                    break;

                case "UsageSurveyOn":
                    obj = UsageSurveyOn();
                    break;

                case "UsageSurveyOff":
                    obj = UsageSurveyOff();
                    break;
            }

            return obj;
        }


        /// <summary>
        /// スクリーン計測データを送信
        /// </summary>
        /// <param name="param"></param>
        private bool SendScreen(object param)
        {
            try
            {
                // If param is null or not a Dictionary<string, object>, dict is null, so
                // ContainsKey below throws and the catch returns false.
                var dict = param as Dictionary<string, object>;

                string screen;
                if (dict.ContainsKey("Screen"))
                {
                    // Screen is the only required key. A value that is not a string becomes null
                    // through the as cast and is passed on as null.
                    screen = dict["Screen"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }

                string name;
                // A key that is present always wins, even with a null value; the property default
                // is used only when the key is absent.
                if (dict.ContainsKey("Name"))
                {
                    name = dict["Name"] as string;
                }
                else
                {
                    name = AppName;
                }
                                
                string id;
                if (dict.ContainsKey("Id"))
                {
                    id = dict["Id"] as string;
                }
                else
                {
                    id = AppId;
                }

                string version;
                if (dict.ContainsKey("Version"))
                {
                    version = dict["Version"] as string;
                }
                else
                {
                    version = AppVersion;
                }

                string installer;
                if (dict.ContainsKey("Installer"))
                {
                    installer = dict["Installer"] as string;
                }
                else
                {
                    installer = AppInstaller;
                }

                // Manager and Tracker are read at call time, so this call uses whatever handles
                // the last Init stored.
                NativeMethods.SendScreenTracker(Manager, Tracker, screen, name, id, version, installer);

                return true;
            }
            catch (Exception ex)
            {
                // This also catches DLL or entry-point load failures and the null-dictionary case,
                // logging the message and stack trace.
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// イベント計測データを送信
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool SendEvent(object param)
        {
            try
            {
                // Handled the same way as in SendScreen: a non-dictionary param makes ContainsKey
                // throw, and the method returns false.
                var dict = param as Dictionary<string, object>;

                string category;
                if (dict.ContainsKey("Category"))
                {
                    category = dict["Category"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }

                // Category and Action are both required, and a missing one returns false before
                // any native call. Label and Value fall back to EventLabel and EventValue.
                string action;
                if (dict.ContainsKey("Action"))
                {
                    action = dict["Action"] as string;
                }
                else
                {
                    FullTrustTrace.TraceError("Invalid argument");
                    return false;
                }

                string label;
                if (dict.ContainsKey("Label"))
                {
                    label = dict["Label"] as string;
                }
                else
                {
                    label = EventLabel;
                }

                string value;
                if (dict.ContainsKey("Value"))
                {
                    value = dict["Value"] as string;
                }
                else
                {
                    value = EventValue;
                }

                NativeMethods.SendEventTracker(Manager, Tracker, category, action, label, value);

                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// アプリ解析初期化
        /// </summary>
        /// <returns></returns>
        private bool Init()
        {
            FullTrustTrace.TraceInfo("Init called.");
            FullTrustTrace.TraceInfo($"TrackingId: {TrackingId}.");
            FullTrustTrace.TraceInfo($"AppName: {AppName}.");
            FullTrustTrace.TraceInfo($"AppVersion: {AppVersion}.");
            try
            {
                IntPtr manager = IntPtr.Zero;
                manager = NativeMethods.InitManager();
                if (manager == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("InitManager failed");
                    return false;
                }
                // Manager is stored before the tracker is created. If InitTracker then fails, the
                // new manager handle stays in Manager while Tracker keeps its previous value.
                Manager = manager;

                IntPtr tracker = IntPtr.Zero;
                // The tracker is created under TrackingId, the same ID Terminate later uses to
                // release it.
                tracker = NativeMethods.InitTracker(Manager, TrackingId);
                if (tracker == IntPtr.Zero)
                {
                    FullTrustTrace.TraceError("InitTracker failed");
                    return false;
                }
                Tracker = tracker;

                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// アプリ解析終了処理
        /// </summary>
        /// <returns></returns>
        private bool Terminate()
        {
            FullTrustTrace.TraceInfo("Terminate called.");

            try
            {                
                // The native side receives the tracking ID, not the Tracker handle. Manager is
                // left unchanged, so the opt-out calls still reach the same manager after
                // Terminate.
                NativeMethods.TerminateTracker(Manager, TrackingId);
                Tracker = IntPtr.Zero;

                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// 利用情報提供オン
        /// </summary>
        /// <returns></returns>
        private bool UsageSurveyOn()
        {
            FullTrustTrace.TraceInfo("LicenseOn called.");

            try
            {                
                // Turning the survey on clears the opt-out flag, so On maps to SetFalseOptOut and
                // Off maps to SetTrueOptOut.
                NativeMethods.SetFalseOptOut(Manager);
                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// 利用情報提供オフ
        /// </summary>
        /// <returns></returns>
        private bool UsageSurveyOff()
        {
            FullTrustTrace.TraceInfo("LicenseOff called.");

            try
            {
                // Sets the opt-out flag on the current manager. If Init has not run, the native
                // call receives the zero handle.
                NativeMethods.SetTrueOptOut(Manager);
                return true;
            }
            catch (Exception ex)
            {
                FullTrustTrace.TraceError(ex.Message);
                FullTrustTrace.TraceError(ex.StackTrace);
                return false;
            }
        }

        #endregion
    }
}
