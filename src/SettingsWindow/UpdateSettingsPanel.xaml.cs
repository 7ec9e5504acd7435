/*
 * A settings panel that, when asked, checks the deployment's update feed with Velopack, downloads
 * any newer release and restarts into it; otherwise its label shows that none exists or why the
 * check failed.
 */
using ChrisKaczor.Wpf.Windows;
using Serilog;
using System;
using System.Windows;
using Velopack;

namespace WorkIndicator.SettingsWindow;

public partial class UpdateSettingsPanel : CategoryPanelBase
{
    public UpdateSettingsPanel()
    {
        InitializeComponent();
    }

    public override string CategoryName
    {
        get { return Properties.Resources.optionCategoryUpdate; }
    }

    private async void OnCheckForUpdates(object sender, RoutedEventArgs e)
    {
        try
        {
            var updateManager = new UpdateManager(Properties.Settings.Default.UpdateUrl);

            var update = await updateManager.CheckForUpdatesAsync();

            // A null result means the feed has no release newer than the running one, so nothing
            // is downloaded.
            if (update == null)
            {
                UpdateStatusLabel.Text = Properties.Resources.NoUpdateAvailable;
                return;
            }

            await updateManager.DownloadUpdatesAsync(update);

            // Exits the program and starts the new version.
            updateManager.ApplyUpdatesAndRestart(update);
        }
        catch (Exception exception)
        {
            // Not installed through Velopack, no feed set or the feed out of reach.
            Log.ForContext<UpdateSettingsPanel>().Error(exception, "Update failed");
            // The exception's own message goes to the label so the user sees the cause.
            UpdateStatusLabel.Text = exception.Message;
        }
    }
}
