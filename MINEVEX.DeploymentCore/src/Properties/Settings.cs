using System;
using System.Configuration;

namespace MINEVEX.DeploymentCore.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// How long a target may go without progress before its descent times out.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("00:30:00")]
        public TimeSpan AgentDescentingTimeout => (TimeSpan)this[nameof(AgentDescentingTimeout)];

        /// <summary>
        /// How many targets are worked on at a time.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("10")]
        public int DescentMaximumConcurrencyLevel => (int)this[nameof(DescentMaximumConcurrencyLevel)];
    }
}
