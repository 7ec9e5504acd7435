/*
 * Wraps one capture endpoint and raises a parameterless event when one of its audio sessions
 * appears or changes state, so a listener can recount the active ones. The constructor subscribes
 * to session creation and then walks the sessions already present. Every session, existing or new,
 * goes through SetupSession, which stores it by identifier and registers this object for its
 * per-session callbacks. ActiveSessionCount counts stored sessions in the active state. No shown
 * code removes an entry from the dictionary.
 */
using NAudio.CoreAudioApi;
using NAudio.CoreAudioApi.Interfaces;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Threading;

namespace WorkIndicator;

internal class AudioDevice : IAudioSessionEventsHandler
{
    private readonly ILogger _logger;
    private readonly MMDevice _device;
    private readonly Dispatcher _dispatcher;
    /// <summary>
    /// Keyed by session identifier, so a session reported twice, such as once on enumeration and
    /// once on creation, keeps a single entry.
    /// </summary>
    private readonly ConcurrentDictionary<string, AudioSessionControl> _sessions = new();

    public delegate void AudioSessionsChangedDelegate();

    public event AudioSessionsChangedDelegate? AudioSessionsChanged;

    public AudioDevice(MMDevice device)
    {
        _logger = Log.ForContext<AudioDevice>();
        // Taken from the running WPF application, so an AudioDevice can be built only after
        // Application.Current exists.
        _dispatcher = System.Windows.Application.Current.Dispatcher;
        _device = device;
        device.AudioSessionManager.AudioSessionControl.RegisterEventClient(this);
        // The creation handler is attached before the existing sessions are enumerated. A session
        // appearing in between is then not missed, and a double report only overwrites the same
        // dictionary key.
        device.AudioSessionManager.OnSessionCreated += AudioSessionManager_OnSessionCreated;

        device.AudioSessionManager.RefreshSessions();
        var sessions = device.AudioSessionManager.Sessions;
        for (var i = 0; i < sessions.Count; i++)
        {
            SetupSession(sessions[i]);
        }
    }

    private void AudioSessionManager_OnSessionCreated(object _, IAudioSessionControl newSession)
    {
        var session = new AudioSessionControl(newSession);
        _logger.Information("OnSessionCreated: {name}", session.GetSessionIdentifier);

        SetupSession(session);
    }

    private void SetupSession(AudioSessionControl session)
    {
        _logger.Information("SetupSession: {name}", session.GetSessionIdentifier);

        _sessions[session.GetSessionIdentifier] = session;

        session.RegisterEventClient(this);

        // Calls made from the constructor run before any caller has subscribed, so those
        // invocations reach no handler.
        AudioSessionsChanged?.Invoke();
    }

    public int ActiveSessionCount
    {
        get
        {
            // State is read from each session at call time, so the count reflects the moment of
            // the query.
            return _sessions.Values.Count(s => s.State == AudioSessionState.AudioSessionStateActive);
        }
    }

    // IAudioSessionEventsHandler

    void IAudioSessionEventsHandler.OnVolumeChanged(float volume, bool isMuted)
    {
        _dispatcher.Invoke(() =>
        {
        });
    }

    void IAudioSessionEventsHandler.OnDisplayNameChanged(string displayName)
    {
        _logger.Information("OnDisplayNameChanged: {name}", displayName);
    }

    void IAudioSessionEventsHandler.OnIconPathChanged(string iconPath)
    {
        _logger.Information("OnIconPathChanged: {path}", iconPath);
    }

    void IAudioSessionEventsHandler.OnChannelVolumeChanged(uint channelCount, nint newVolumes, uint channelIndex)
    {
        _logger.Information("OnChannelVolumeChanged: {channelCount} {newVolumes} {channelIndex}", channelCount, newVolumes, channelIndex);
    }

    void IAudioSessionEventsHandler.OnGroupingParamChanged(ref Guid groupingId)
    {
        _logger.Information("OnGroupingParamChanged: {groupingId}", groupingId);
    }

    void IAudioSessionEventsHandler.OnStateChanged(AudioSessionState state)
    {
        _logger.Information("OnStateChanged: {state}", state);

        // Any transition, to active, inactive or expired, raises the event; the subscriber
        // recomputes the totals itself.
        AudioSessionsChanged?.Invoke();
    }

    void IAudioSessionEventsHandler.OnSessionDisconnected(AudioSessionDisconnectReason disconnectReason)
    {
        _logger.Information("OnSessionDisconnected: {disconnectReason}", disconnectReason);
    }
}
