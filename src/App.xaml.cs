using System.Windows;

namespace WorkIndicator;

/// <summary>
/// The program has no main window: it lives in the tray until the menu's Exit shuts it down.
/// </summary>
public partial class App
{
    private void HandleStartup(object sender, StartupEventArgs e)
    {
        NotificationIcon.Initialize();
        LightController.Initialize();
    }

    private void HandleExit(object sender, ExitEventArgs e)
    {
        LightController.Dispose();
        NotificationIcon.Dispose();
    }
}
