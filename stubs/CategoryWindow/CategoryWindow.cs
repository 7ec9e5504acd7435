// Stand-in for the maker's CategoryWindow library (ChrisKaczor.Wpf.Windows.CategoryWindow),
// written from this program's callers.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ChrisKaczor.Wpf.Windows;

/// <summary>
/// A window with the panels' category names on the left, the selected panel on the right and a
/// close button below.
/// </summary>
public class CategoryWindow : Window
{
    public CategoryWindow(List<CategoryPanelBase> panels, string title, string closeButtonText)
    {
        Title = title;
        Width = 500;
        Height = 350;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;

        var panelHost = new ContentControl { Margin = new Thickness(6, 0, 0, 0) };

        var categories = new ListBox { ItemsSource = panels.Select(p => p.CategoryName).ToList(), MinWidth = 120 };
        categories.SelectionChanged += (_, _) => panelHost.Content = panels[categories.SelectedIndex];

        var closeButton = new Button { Content = closeButtonText, MinWidth = 75, Margin = new Thickness(0, 6, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
        closeButton.Click += (_, _) => Close();

        var layout = new DockPanel { Margin = new Thickness(6) };
        DockPanel.SetDock(closeButton, Dock.Bottom);
        DockPanel.SetDock(categories, Dock.Left);
        layout.Children.Add(closeButton);
        layout.Children.Add(categories);
        layout.Children.Add(panelHost);
        Content = layout;

        foreach (var panel in panels)
            panel.LoadPanel(this);

        categories.SelectedIndex = 0;
    }
}
