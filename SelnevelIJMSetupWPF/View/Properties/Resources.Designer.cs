namespace Selnevel.IJ.MSetup.WPF.View.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selnevel.IJ.MSetup.WPF.View.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string MSID_LABEL_BACK {
            get {
                return ResourceManager.GetString("MSID_LABEL_BACK", resourceCulture);
            }
        }

        public static string MSID_LABEL_CANCEL {
            get {
                return ResourceManager.GetString("MSID_LABEL_CANCEL", resourceCulture);
            }
        }

        public static string MSID_LABEL_CLOSE {
            get {
                return ResourceManager.GetString("MSID_LABEL_CLOSE", resourceCulture);
            }
        }

        public static string MSID_LABEL_NEXT {
            get {
                return ResourceManager.GetString("MSID_LABEL_NEXT", resourceCulture);
            }
        }

        public static string MSID_LABEL_NO {
            get {
                return ResourceManager.GetString("MSID_LABEL_NO", resourceCulture);
            }
        }

        public static string MSID_LABEL_OK {
            get {
                return ResourceManager.GetString("MSID_LABEL_OK", resourceCulture);
            }
        }

        public static string MSID_LABEL_SEARCHAGAIN {
            get {
                return ResourceManager.GetString("MSID_LABEL_SEARCHAGAIN", resourceCulture);
            }
        }

        public static string MSID_LABEL_YES {
            get {
                return ResourceManager.GetString("MSID_LABEL_YES", resourceCulture);
            }
        }
    }
}
