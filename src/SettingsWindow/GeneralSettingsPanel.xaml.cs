/*
 * Settings panel that saves the application settings and updates start-with-Windows from AutoStart
 * whenever its save handler fires.
 */
using ChrisKaczor.Wpf.Application;
using ChrisKaczor.Wpf.Windows;
using System.Windows;

namespace WorkIndicator.SettingsWindow;

public partial class GeneralSettingsPanel : CategoryPanelBase
{
    public GeneralSettingsPanel()
    {
        InitializeComponent();
    }

    public override string CategoryName
    {
        get { return Properties.Resources.optionCategoryGeneral; }
    }

    public override void LoadPanel(Window parentWindow)
    {
        base.LoadPanel(parentWindow);

        MarkLoaded();
    }

    private void OnSaveSettings(object sender, RoutedEventArgs e)
    {
        SaveSettings();
    }

    private void SaveSettings()
    {
        // Handlers can fire while the panel is still being set up. Until LoadPanel calls
        // MarkLoaded, they are ignored so nothing is saved early.
        if (!HasLoaded)
            return;

        Properties.Settings.Default.Save();

        System.Windows.Application.Current.SetStartWithWindows(Properties.Settings.Default.AutoStart);
    }
}
