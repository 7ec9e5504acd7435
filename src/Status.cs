namespace WorkIndicator;

/// <summary>
/// What the light shows. The order is the tray menu's.
/// </summary>
public enum Status
{
    Auto,
    Free,
    Working,
    OnPhone,
    Talking
}
