using System.Configuration;

namespace UFH.Application.Properties
{
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The product name the program gives the cloud and licence services.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("Unknown File Hunter")]
        public string applicationName => (string)this[nameof(applicationName)];
    }
}
