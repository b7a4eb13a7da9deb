using System.Collections;
using System.Configuration;

namespace App
{
    /// <summary>
    /// User settings kept across restarts: the saved telemetry networks and the chosen language.
    /// </summary>
    public sealed class AppSettings : ApplicationSettingsBase
    {
        public static AppSettings Default { get; } = (AppSettings)Synchronized(new AppSettings());

        [UserScopedSetting]
        public ArrayList TmNetworkList
        {
            get { return (ArrayList)this[nameof(TmNetworkList)]; }
            set { this[nameof(TmNetworkList)] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Language
        {
            get { return (string)this[nameof(Language)]; }
            set { this[nameof(Language)] = value; }
        }
    }
}
