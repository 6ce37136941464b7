using System;
using System.Configuration;

namespace BrileVo.Common.Properties
{
    /// <summary>
    /// The library's application settings. A host sets them in the applicationSettings section
    /// "BrileVo.Common.Properties.Settings" of its .config; what it leaves out keeps its default.
    /// The .config is the AppDomain's own: under Mono the settings provider of
    /// ApplicationSettingsBase reads only the entry program's, which a domain made by a test runner
    /// or a web host does not have.
    /// </summary>
    internal sealed class Settings
    {
        private static Settings defaultInstance = new Settings();

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        public string BrileVo_Common_BrileVo_Proxy_BrileVo
        {
            get { return Get("BrileVo_Common_BrileVo_Proxy_BrileVo", "http://localhost/BrileVo.asmx"); }
        }

        private static string Get(string name, string defaultValue)
        {
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            ClientSettingsSection section = config.GetSection("applicationSettings/BrileVo.Common.Properties.Settings") as ClientSettingsSection;
            SettingElement setting = section == null ? null : section.Settings.Get(name);
            return setting == null ? defaultValue : setting.Value.ValueXml.InnerText;
        }
    }
}
