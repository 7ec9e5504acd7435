/*
 * Settings category showing the assembly version; the label gets null text when the assembly has
 * no version.
 */
using ChrisKaczor.Wpf.Windows;
using System.Windows;
using System.Windows.Controls;

namespace WorkIndicator.SettingsWindow;

public partial class AboutSettingsPanel : CategoryPanelBase
{
    public AboutSettingsPanel()
    {
        InitializeComponent();

        VersionLabel.Text = GetType().Assembly.GetName().Version?.ToString();
    }

    public override string CategoryName
    {
        get { return Properties.Resources.optionCategoryAbout; }
    }
}
