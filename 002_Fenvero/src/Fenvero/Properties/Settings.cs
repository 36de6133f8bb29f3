/*
 * Provides the program's typed settings through one shared, synchronized instance. ApplicationName
 * is application-scoped and read-only, while DebugCulture is user-scoped and can be both read and
 * written. Both properties read and write their values through the ApplicationSettingsBase string
 * indexer.
 */
namespace Fenvero.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that access from several threads is serialized,
        /// and Default always hands out this one wrapper.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("RoSyVision")]
        public string ApplicationName {
            get {
                // The indexer returns the loaded value, or the attribute default when none is
                // stored, and the cast turns that object into a string.
                return ((string)(this["ApplicationName"]));
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("(Default)")]
        public global::System.Globalization.CultureInfo DebugCulture {
            get {
                return ((global::System.Globalization.CultureInfo)(this["DebugCulture"]));
            }
            set {
                // Assigning only changes the in-memory value, and it is persisted for the user
                // only when Save is called.
                this["DebugCulture"] = value;
            }
        }
        
        private void SettingChangingEventHandler(object sender, global::System.Configuration.SettingChangingEventArgs e) {
        }
        
        private void SettingsSavingEventHandler(object sender, global::System.ComponentModel.CancelEventArgs e) {
        }
    }
}
