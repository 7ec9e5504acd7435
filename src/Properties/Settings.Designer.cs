using System.Configuration;

namespace WorkIndicator.Properties;

/// <summary>
/// The program's settings: AutoStart is the user's own, UpdateUrl (the release feed, a URL or a
/// folder) is set per deployment in the program's .config file.
/// </summary>
public sealed class Settings : ApplicationSettingsBase
{
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    [UserScopedSetting]
    [DefaultSettingValue("False")]
    public bool AutoStart
    {
        get { return (bool)this[nameof(AutoStart)]; }
        set { this[nameof(AutoStart)] = value; }
    }

    [ApplicationScopedSetting]
    [DefaultSettingValue("")]
    public string UpdateUrl
    {
        get { return (string)this[nameof(UpdateUrl)]; }
    }
}
