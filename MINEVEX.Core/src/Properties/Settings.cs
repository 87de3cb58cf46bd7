using System.Configuration;

namespace MINEVEX.Core.Properties
{
    /// <summary>
    /// The program's settings; the service addresses default to the service stand-in on this
    /// computer.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The cloud analysis web API.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/")]
        public string alvezaBaseUrl => (string)this[nameof(alvezaBaseUrl)];

        /// <summary>
        /// The cloud analysis web API, as the licence check reaches it.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/")]
        public string valkyrieBaseUrl => (string)this[nameof(valkyrieBaseUrl)];

        /// <summary>
        /// The sign-in service, with no trailing slash.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/sso")]
        public string loginBaseUrl => (string)this[nameof(loginBaseUrl)];

        /// <summary>
        /// Where the usage events are posted.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:5080/cmc")]
        public string cmcWebApiProviderBaseUrl => (string)this[nameof(cmcWebApiProviderBaseUrl)];

        /// <summary>
        /// The host of the file lookup service (FLS).
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("127.0.0.1")]
        public string flsHost => (string)this[nameof(flsHost)];

        /// <summary>
        /// Whether the scanner agent skips the global assembly cache.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("False")]
        public bool SkipGac => (bool)this[nameof(SkipGac)];

        /// <summary>
        /// Where the reports are saved.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("Reports")]
        public string ReportFolder => (string)this[nameof(ReportFolder)];
    }
}
