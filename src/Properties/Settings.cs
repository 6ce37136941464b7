namespace BrileVo.Common.Properties {

    /// <summary>
    /// The library's application settings; a host overrides them in the applicationSettings
    /// section "BrileVo.Common.Properties.Settings" of its .config.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost/BrileVo.asmx")]
        public string BrileVo_Common_BrileVo_Proxy_BrileVo {
            get {
                return ((string)(this["BrileVo_Common_BrileVo_Proxy_BrileVo"]));
            }
        }
    }
}
