namespace Fenvero.RoSyVision.Core.Controller {
    using System.Runtime.CompilerServices;
    using System.Configuration;
    using System.Diagnostics;
    using System.CodeDom.Compiler;
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.10.0.0")]
    internal sealed partial class ControllerSettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static ControllerSettings defaultInstance = ((ControllerSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new ControllerSettings())));
        
        public static ControllerSettings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int ExposeHelper_BorderSize {
            get {
                return ((int)(this["ExposeHelper_BorderSize"]));
            }
        }
    }
}
