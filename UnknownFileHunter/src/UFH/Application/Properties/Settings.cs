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

        /// <summary>
        /// The ports of the file lookup service, as the options window last set them.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("5081")]
        public string tcpPort
        {
            get => (string)this[nameof(tcpPort)];
            set => this[nameof(tcpPort)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("5081")]
        public string udpPort
        {
            get => (string)this[nameof(udpPort)];
            set => this[nameof(udpPort)] = value;
        }
    }
}
