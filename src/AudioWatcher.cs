/*
 * Watches the system's audio endpoints and reports through MicrophoneInUseChanged whether any
 * tracked capture device has an active session. Start registers for endpoint notifications and
 * wraps each active capture endpoint in an AudioDevice. Endpoints added later, or returning to the
 * active state, go through the same path when their data flow is capture or all. Removal, or any
 * non-active state, drops the entry by device ID. Every add, removal and session change recomputes
 * MicrophoneInUse and raises the event, even when the value is unchanged.
 */
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using Serilog;
using System.Collections.Concurrent;
using System.Linq;

namespace WorkIndicator;

internal class AudioWatcher : IMMNotificationClient
{
    private readonly ILogger _logger = Log.ForContext<AudioWatcher>();
    private readonly MMDeviceEnumerator _deviceEnumerator = new();
    /// <summary>
    /// Keyed by endpoint ID, so adding an ID that is already present replaces the stored
    /// AudioDevice.
    /// </summary>
    private readonly ConcurrentDictionary<string, AudioDevice> _inputDevices = new();

    public delegate void MicrophoneInUseChangedDelegate(bool microphoneInUse);

    public event MicrophoneInUseChangedDelegate? MicrophoneInUseChanged;

    public void Start()
    {
        _logger.Information("Start");

        // Registration comes before enumeration, so a device appearing during startup still
        // triggers a notification.
        _deviceEnumerator.RegisterEndpointNotificationCallback(this);

        _logger.Information("Getting capture devices");
        foreach (var captureDevice in _deviceEnumerator.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active))
        {
            _logger.Information("Capture device: {name}", captureDevice.DeviceFriendlyName);
            HandleAddedDevice(captureDevice);
        }
    }

    private void HandleAddedDevice(MMDevice captureDevice)
    {
        _logger.Information("Device added: {name}", captureDevice.DeviceFriendlyName);

        var device = new AudioDevice(captureDevice);

        // The subscription is made after construction, so session events raised inside the
        // AudioDevice constructor are not seen here; the call at the end of this method covers
        // that initial state.
        device.AudioSessionsChanged += AudioDevice_AudioSessionsChanged;

        _inputDevices[captureDevice.ID] = device;

        MicrophoneInUseChanged?.Invoke(MicrophoneInUse());
    }

    private void AudioDevice_AudioSessionsChanged()
    {
        MicrophoneInUseChanged?.Invoke(MicrophoneInUse());
    }

    private void HandleRemovedDevice(string deviceId)
    {
        _logger.Information("Device removed: {id}", deviceId);

        // Removal callbacks also arrive for render devices that were never tracked. TryRemove is then
        // a no-op, but the event still fires.
        _inputDevices.TryRemove(deviceId, out _);

        MicrophoneInUseChanged?.Invoke(MicrophoneInUse());
    }

    public void Stop()
    {
        _logger.Information("Stop");

        _deviceEnumerator.UnregisterEndpointNotificationCallback(this);
        _deviceEnumerator.Dispose();
    }

    public bool MicrophoneInUse()
    {
        // Sums the active sessions over all devices. For example, counts of 0 and 1 give 1, which
        // is above 0, so the result is true.
        return _inputDevices.Sum(i => i.Value.ActiveSessionCount) > 0;
    }

    // IMMNotificationClient

    void IMMNotificationClient.OnDeviceStateChanged(string deviceId, DeviceState newState)
    {
        _logger.Information("OnDeviceStateChanged: {deviceId} {newState}", deviceId, newState);

        // A known device that is plugged back in or unplugged raises only this notification.
        if (newState == DeviceState.Active)
            ((IMMNotificationClient)this).OnDeviceAdded(deviceId);
        else
            HandleRemovedDevice(deviceId);
    }

    void IMMNotificationClient.OnDeviceAdded(string deviceId)
    {
        _logger.Information("OnDeviceAdded: {deviceId}", deviceId);

        // The endpoint is looked up again by ID so its data flow can be checked before it is
        // wrapped.
        var device = _deviceEnumerator.GetDevice(deviceId);

        // Render endpoints match no case and are ignored.
        switch (device.DataFlow)
        {
            case DataFlow.Capture:
            case DataFlow.All:
                HandleAddedDevice(device);
                break;
        }
    }

    void IMMNotificationClient.OnDeviceRemoved(string deviceId)
    {
        _logger.Information("OnDeviceRemoved: {deviceId}", deviceId);

        HandleRemovedDevice(deviceId);
    }

    void IMMNotificationClient.OnDefaultDeviceChanged(DataFlow flow, Role role, string defaultDeviceId)
    {
        _logger.Information("OnDefaultDeviceChanged: {defaultDeviceId} {flow} {role}", defaultDeviceId, flow, role);
    }

    void IMMNotificationClient.OnPropertyValueChanged(string pwstrDeviceId, PropertyKey key)
    {
        _logger.Debug("OnPropertyValueChanged: {deviceId} {propertyId}", pwstrDeviceId, key.propertyId);
    }
}
