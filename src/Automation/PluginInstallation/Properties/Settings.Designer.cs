namespace Automation.PluginInstallation.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\")]
        public string DOWNLOAD_FOLDER {
            get {
                return ((string)(this["DOWNLOAD_FOLDER"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/q")]
        public string SILVERLIGHT_INSTALL_PARAM {
            get {
                return ((string)(this["SILVERLIGHT_INSTALL_PARAM"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://download.microsoft.com/Silverlight.exe")]
        public string SILVERLIGHT_32_DOWNLOAD_LINK {
            get {
                return ((string)(this["SILVERLIGHT_32_DOWNLOAD_LINK"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Silverlight.exe")]
        public string SILVERLIGHT_32_DOWNLOAD_FILENAME {
            get {
                return ((string)(this["SILVERLIGHT_32_DOWNLOAD_FILENAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://download.microsoft.com/Silverlight_x64.exe")]
        public string SILVERLIGHT_64_DOWNLOAD_LINK {
            get {
                return ((string)(this["SILVERLIGHT_64_DOWNLOAD_LINK"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Silverlight_x64.exe")]
        public string SILVERLIGHT_64_DOWNLOAD_FILENAME {
            get {
                return ((string)(this["SILVERLIGHT_64_DOWNLOAD_FILENAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("System.Windows.ni.dll")]
        public string DBG_SETTING_FILENAME {
            get {
                return ((string)(this["DBG_SETTING_FILENAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("System.Windows.ini")]
        public string WHETHER_64_BITBROWSER_FILENAME {
            get {
                return ((string)(this["WHETHER_64_BITBROWSER_FILENAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("/F /FI \"IMAGENAME eq sllauncher.exe\"")]
        public string SLVHELPER_PROCESS_NAME {
            get {
                return ((string)(this["SLVHELPER_PROCESS_NAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("taskkill.exe")]
        public string TASKIKILL_EXE_FILENAME {
            get {
                return ((string)(this["TASKIKILL_EXE_FILENAME"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The Silverlight helper process could not be ended.")]
        public string CMD_VALIDATE {
            get {
                return ((string)(this["CMD_VALIDATE"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("System.Windows.dll")]
        public string SILVERLIGHT64_CORE_FILE {
            get {
                return ((string)(this["SILVERLIGHT64_CORE_FILE"]));
            }
        }
    }
}
