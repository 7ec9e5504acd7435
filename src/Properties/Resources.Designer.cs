using System.Drawing;
using System.Resources;

namespace WorkIndicator.Properties;

/// <summary>
/// Strongly typed access to Resources.resx, written by hand with only the members that the code
/// uses: the SDK cannot generate it early enough for the XAML compiler.
/// </summary>
public static class Resources
{
    private static readonly ResourceManager ResourceManager = new("WorkIndicator.Properties.Resources", typeof(Resources).Assembly);

    private static string GetString(string name) => ResourceManager.GetString(name)!;

    public static Icon ApplicationIcon => (Icon)ResourceManager.GetObject(nameof(ApplicationIcon))!;
    public static string ApplicationName => GetString(nameof(ApplicationName));
    public static string StatusAuto => GetString(nameof(StatusAuto));
    public static string StatusFree => GetString(nameof(StatusFree));
    public static string StatusWorking => GetString(nameof(StatusWorking));
    public static string StatusOnPhone => GetString(nameof(StatusOnPhone));
    public static string StatusTalking => GetString(nameof(StatusTalking));
    public static string NotificationIconContextMenuSettings => GetString(nameof(NotificationIconContextMenuSettings));
    public static string NotificationIconContextMenuExit => GetString(nameof(NotificationIconContextMenuExit));
    public static string SettingsTitle => GetString(nameof(SettingsTitle));
    public static string CloseButtonText => GetString(nameof(CloseButtonText));
    public static string optionCategoryGeneral => GetString(nameof(optionCategoryGeneral));
    public static string optionCategoryUpdate => GetString(nameof(optionCategoryUpdate));
    public static string optionCategoryAbout => GetString(nameof(optionCategoryAbout));
    public static string CheckForUpdates => GetString(nameof(CheckForUpdates));
    public static string NoUpdateAvailable => GetString(nameof(NoUpdateAvailable));
    public static string LightNotFound => GetString(nameof(LightNotFound));
}
