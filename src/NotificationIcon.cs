/*
 * Builds and owns the tray icon and its context menu. Initialize creates the icon and adds one
 * checkable item per status, then settings and exit entries. Clicking a status item writes that
 * status to LightController.Status. Each time the menu opens, every check mark is reset from
 * LightController.Status, so changes made elsewhere show up. After Dispose, or before Initialize,
 * ShowBalloonTip does nothing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using H.NotifyIcon;
using System.Windows;
using WorkIndicator.SettingsWindow;
using ChrisKaczor.Wpf.Windows;

namespace WorkIndicator;

static class NotificationIcon
{
    /// <summary>
    /// Holds one menu item per status so the opened handler can resync the check marks.
    /// </summary>
    private static readonly Dictionary<Status, MenuItem> StatusMenuItems = new();
    private static TaskbarIcon? _notificationIcon;

    public static void Initialize()
    {
        _notificationIcon = new TaskbarIcon()
        {
            Icon = Properties.Resources.ApplicationIcon,
        };

        var contextMenu = new ContextMenu();
        contextMenu.Opened += HandleContextMenuOpened;

        AddStatusMenuItem(contextMenu, Properties.Resources.StatusAuto, Status.Auto);
        AddStatusMenuItem(contextMenu, Properties.Resources.StatusFree, Status.Free);
        AddStatusMenuItem(contextMenu, Properties.Resources.StatusWorking, Status.Working);
        AddStatusMenuItem(contextMenu, Properties.Resources.StatusOnPhone, Status.OnPhone);
        AddStatusMenuItem(contextMenu, Properties.Resources.StatusTalking, Status.Talking);

        contextMenu.Items.Add(new Separator());

        var settings = new MenuItem
        {
            Header = Properties.Resources.NotificationIconContextMenuSettings
        };
        settings.Click += ShowSettings;
        contextMenu.Items.Add(settings);

        contextMenu.Items.Add(new Separator());

        var exit = new MenuItem
        {
            Header = Properties.Resources.NotificationIconContextMenuExit
        };
        exit.Click += HandleContextMenuExitClick;
        contextMenu.Items.Add(exit);

        _notificationIcon.ContextMenu = contextMenu;

        _notificationIcon.ForceCreate(false);
    }

    private static void ShowSettings(object sender, RoutedEventArgs e)
    {
        var categoryWindow = new CategoryWindow([
            new GeneralSettingsPanel(),
            new UpdateSettingsPanel(),
            new AboutSettingsPanel()
        ],
        Properties.Resources.SettingsTitle,
        Properties.Resources.CloseButtonText);

        // A new settings window is built on each click, and ShowDialog blocks until it closes.
        categoryWindow.ShowDialog();
    }

    private static void HandleContextMenuOpened(object sender, RoutedEventArgs e)
    {
        foreach (var item in StatusMenuItems)
        {
            // Leaves exactly the current status checked, undoing any toggle WPF applied to a
            // clicked checkable item.
            item.Value.IsChecked = item.Key == LightController.Status;
        }
    }

    private static void HandleContextMenuExitClick(object? sender, EventArgs e)
    {
        // Ends app.Run in Program.Main, which then logs its final entry.
        Application.Current.Shutdown();
    }

    public static void Dispose()
    {
        _notificationIcon?.Dispose();
        _notificationIcon = null;
    }

    public static void ShowBalloonTip(string text, H.NotifyIcon.Core.NotificationIcon icon)
    {
        _notificationIcon?.ShowNotification(Properties.Resources.ApplicationName, text, icon);
    }

    private static void AddStatusMenuItem(ContextMenu contextMenu, string text, Status status)
    {
        // IsCheckable lets WPF toggle the mark on click; the mark is corrected the next time the
        // menu opens.
        var item = new MenuItem
        {
            Header = text,
            IsCheckable = true,
            IsChecked = status == LightController.Status
        };
        item.Click += (_, _) =>
        {
            LightController.Status = status;
        };
        contextMenu.Items.Add(item);
        // The indexer overwrites, so adding the same status twice keeps only the later item.
        StatusMenuItems[status] = item;
    }
}
