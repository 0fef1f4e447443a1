using System.Configuration;

namespace Selnevel.IJ.USetup.App.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Available settings: DEFAULT, LOG, MEASURE
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DEFAULT")]
        public string GASetting
        {
            get
            {
                return ((string)(this["GASetting"]));
            }
            set
            {
                this["GASetting"] = value;
            }
        }

        /// <summary>
        /// Available settings: Path of Offline data
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"C:\OfflineData")]
        public string OfflineModePath
        {
            get
            {
                return ((string)(this["OfflineModePath"]));
            }
            set
            {
                this["OfflineModePath"] = value;
            }
        }

        /// <summary>
        /// Available settings: Path of Tshark executable
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"C:\Program Files\Wireshark\<tshark.exe>")]
        public string TsharkPath
        {
            get
            {
                return ((string)(this["TsharkPath"]));
            }
            set
            {
                this["TsharkPath"] = value;
            }
        }

        /// <summary>
        /// Available settings: the adapter Name of Tshark EXE parameter
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Wi-Fi")]
        public string TsharkAdapterName
        {
            get
            {
                return ((string)(this["TsharkAdapterName"]));
            }
            set
            {
                this["TsharkAdapterName"] = value;
            }
        }
        /// <summary>
        /// Available settings: Args of Tshark
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-b filesize:10000")]
        public string TsharkArgs
        {
            get
            {
                return ((string)(this["TsharkArgs"]));
            }
            set
            {
                this["TsharkArgs"] = value;
            }
        }

        /// <summary>
        /// Available settings: true for OfflineMode
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string OfflineMode
        {
            get
            {
                return ((string)(this["OfflineMode"]));
            }
            set
            {
                this["OfflineMode"] = value;
            }
        }

        /// <summary>
        /// Available settings: true for Change timeout
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string ChangeTimeout
        {
            get
            {
                return ((string)(this["ChangeTimeout"]));
            }
            set
            {
                this["ChangeTimeout"] = value;
            }
        }

        /// <summary>
        /// Available settings: true for SmartGS desktop mode
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("false")]
        public string SmartGSDesktopMode
        {
            get
            {
                return ((string)(this["SmartGSDesktopMode"]));
            }
            set
            {
                this["SmartGSDesktopMode"] = value;
            }
        }
        /// <summary>
        /// Available settings: true for Change supported device
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("dummy")]
        public string ChangeSupportedDevice
        {
            get
            {
                return ((string)(this["ChangeSupportedDevice"]));
            }
            set
            {
                this["ChangeSupportedDevice"] = value;
            }
        }

        /// <summary>
        /// Available settings: DEFAULT, MEASURE.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DEFAULT")]
        public string ALMSetting
        {
            get
            {
                return ((string)(this["ALMSetting"]));
            }
            set
            {
                this["ALMSetting"] = value;
            }
        }

        /// <summary>
        /// Available settings: Settings(parameter) file save here
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C:\\SetupParam")]
        public string IntegrationFolderName
        {
            get
            {
                return ((string)(this["IntegrationFolderName"]));
            }
            set
            {
                this["IntegrationFolderName"] = value;
            }
        }
    }
}
