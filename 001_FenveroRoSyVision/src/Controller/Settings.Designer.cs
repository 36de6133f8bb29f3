namespace Fenvero.RoSyVision.Controller {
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
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color Figures_Document_BackgroundColor {
            get {
                return ((global::System.Drawing.Color)(this["Figures_Document_BackgroundColor"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("3")]
        public double Selection_Tolerance {
            get {
                return ((double)(this["Selection_Tolerance"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AntiAlias")]
        public global::System.Drawing.Drawing2D.SmoothingMode Figures_SmoothingMode {
            get {
                return ((global::System.Drawing.Drawing2D.SmoothingMode)(this["Figures_SmoothingMode"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4")]
        public double Figures_Point_Size {
            get {
                return ((double)(this["Figures_Point_Size"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AntiAlias")]
        public global::System.Drawing.Text.TextRenderingHint Figures_Text_TextRenderingHint {
            get {
                return ((global::System.Drawing.Text.TextRenderingHint)(this["Figures_Text_TextRenderingHint"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AntiAlias")]
        public global::System.Drawing.Drawing2D.SmoothingMode Figures_Text_SmoothingMode {
            get {
                return ((global::System.Drawing.Drawing2D.SmoothingMode)(this["Figures_Text_SmoothingMode"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0, 0")]
        public global::System.Drawing.SizeF Figures_Text_BorderScalingIncrement {
            get {
                return ((global::System.Drawing.SizeF)(this["Figures_Text_BorderScalingIncrement"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public global::System.Drawing.Color Selection_Color {
            get {
                return ((global::System.Drawing.Color)(this["Selection_Color"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Editor_EditPartFactory {
            get {
                return ((string)(this["Editor_EditPartFactory"]));
            }
        }
    }
}
