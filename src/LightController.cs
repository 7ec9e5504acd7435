using HidSharp;
using Serilog;

namespace WorkIndicator;

/// <summary>
/// Static owner of the USB signal light: shows the status in force and, in auto mode, follows the
/// microphone. The light is found again whenever USB devices change.
/// </summary>
static class LightController
{
    private const int VendorId = 0x0FC5;
    private const int ProductId = 0xB080;

    private const int GreenLed = 0;
    private const int RedLed = 1;
    private const int YellowLed = 2;

    private static readonly ILogger Logger = Log.ForContext(typeof(LightController));
    private static Status _status = Status.Auto;
    private static bool _microphoneInUse;
    private static HidStream? _light;
    private static UsbService? _usbService;
    private static AudioWatcher? _audioWatcher;

    /// <summary>
    /// The status in force: in auto mode Talking while the microphone is in use, Auto otherwise.
    /// Setting it chooses a status (Auto turns auto mode on) and updates the light.
    /// </summary>
    public static Status Status
    {
        get { return _status == Status.Auto && _microphoneInUse ? Status.Talking : _status; }
        set
        {
            _status = value;
            UpdateLight();
        }
    }

    public static void Initialize()
    {
        _usbService = new UsbService();
        _usbService.DevicesChanged += HandleDevicesChanged;

        _audioWatcher = new AudioWatcher();
        _audioWatcher.MicrophoneInUseChanged += HandleMicrophoneInUseChanged;

        if (!OpenLight())
        {
            Logger.Warning("Light not found");
            NotificationIcon.ShowBalloonTip(Properties.Resources.LightNotFound, H.NotifyIcon.Core.NotificationIcon.Warning);
        }

        _audioWatcher.Start();
        UpdateLight();
    }

    public static void Dispose()
    {
        _audioWatcher?.Stop();
        _usbService?.Dispose();

        SetLeds(0);
        CloseLight();
    }

    internal static void HandleMicrophoneInUseChanged(bool microphoneInUse)
    {
        _microphoneInUse = microphoneInUse;
        UpdateLight();
    }

    /// <summary>
    /// The LED bits that show a status; Auto is shown as Free.
    /// </summary>
    internal static int GetLeds(Status status)
    {
        return 0
            .SetBitValue(GreenLed, status is Status.Auto or Status.Free)
            .SetBitValue(RedLed, status is Status.OnPhone or Status.Talking)
            .SetBitValue(YellowLed, status is Status.Working or Status.OnPhone);
    }

    private static void HandleDevicesChanged()
    {
        CloseLight();

        if (OpenLight())
            UpdateLight();
    }

    private static bool OpenLight()
    {
        var device = DeviceList.Local.GetHidDeviceOrNull(VendorId, ProductId);

        if (device == null || !device.TryOpen(out _light))
            return false;

        Logger.Information("Light found: {path}", device.DevicePath);
        return true;
    }

    private static void CloseLight()
    {
        _light?.Dispose();
        _light = null;
    }

    private static void UpdateLight()
    {
        var status = Status;
        Logger.Information("Status: {status}", status);

        SetLeds(GetLeds(status));
    }

    private static void SetLeds(int leds)
    {
        // Byte 2 names the LEDs to turn on, byte 3 turns the others off.
        _light?.SetFeature([101, 12, (byte)leds, 0xFF, 0, 0, 0, 0]);
    }
}
