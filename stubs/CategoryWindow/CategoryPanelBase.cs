// Stand-in for the maker's CategoryWindow library (ChrisKaczor.Wpf.Windows.CategoryWindow),
// written from this program's callers.
using System.Windows;
using System.Windows.Controls;

namespace ChrisKaczor.Wpf.Windows;

/// <summary>
/// One category of a CategoryWindow.
/// </summary>
public abstract class CategoryPanelBase : UserControl
{
    public abstract string CategoryName { get; }

    /// <summary>
    /// False until the panel calls MarkLoaded at the end of its LoadPanel.
    /// </summary>
    public bool HasLoaded { get; private set; }

    public virtual void LoadPanel(Window parentWindow)
    {
    }

    protected void MarkLoaded()
    {
        HasLoaded = true;
    }
}
