// Stand-in for the maker's WPF application library (ChrisKaczor.Wpf.Application), written from
// this program's callers.
using Microsoft.Win32;
using System;
using System.Reflection;

namespace ChrisKaczor.Wpf.Application;

public static class ApplicationExtensions
{
    private const string RunKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Run";

    /// <summary>
    /// Writes (true) or deletes (false) the program's value under the current user's Run key.
    /// </summary>
    public static void SetStartWithWindows(this System.Windows.Application application, bool value)
    {
        var name = Assembly.GetEntryAssembly()!.GetName().Name!;

        using var runKey = Registry.CurrentUser.CreateSubKey(RunKeyPath);

        if (value)
            runKey.SetValue(name, $"\"{Environment.ProcessPath}\"");
        else
            runKey.DeleteValue(name, false);
    }
}
