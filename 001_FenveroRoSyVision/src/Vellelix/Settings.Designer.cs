namespace Fenvero.RoSyVision.Vellelix {
    using System.Runtime.CompilerServices;
    using System.Configuration;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("rosymsg.eng")]
        public string ROSY_MSGFILE {
            get {
                return ((string)(this["ROSY_MSGFILE"]));
            }
            set {
                this["ROSY_MSGFILE"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2000")]
        public string VA_MAXWDWNR {
            get {
                return ((string)(this["VA_MAXWDWNR"]));
            }
            set {
                this["VA_MAXWDWNR"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public double TextLine_Halo_OutlineWidth {
            get {
                return ((double)(this["TextLine_Halo_OutlineWidth"]));
            }
            set {
                this["TextLine_Halo_OutlineWidth"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ROSY_MSGPATH {
            get {
                return ((string)(this["ROSY_MSGPATH"]));
            }
            set {
                this["ROSY_MSGPATH"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ROSY_ERR {
            get {
                return ((string)(this["ROSY_ERR"]));
            }
            set {
                this["ROSY_ERR"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ROSY_FONTS {
            get {
                return ((string)(this["ROSY_FONTS"]));
            }
            set {
                this["ROSY_FONTS"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ROSY_PATH {
            get {
                return ((string)(this["ROSY_PATH"]));
            }
            set {
                this["ROSY_PATH"] = value;
            }
        }
    }
}
