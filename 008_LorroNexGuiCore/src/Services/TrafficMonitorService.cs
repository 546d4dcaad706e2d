using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// Polls the service's traffic totals once a second into <see cref="History"/> (five minutes)
/// and <see cref="TrafficUpdated"/>. While the status stream is down (or absent) it also polls
/// the connection state, which it reports through <see cref="ConnectionStateChanged"/>.
/// </summary>
public sealed class TrafficMonitorService : ITrafficMonitorService
{
    private static readonly TimeSpan PollInterval = TimeSpan.FromSeconds(1);
    /// <summary>
    /// 300 samples at one per second make five minutes.
    /// </summary>
    private const int HistoryCapacity = 300;

    private readonly ILocalApiService _localApiService;
    private readonly ILogger _logger;
    private readonly IStatusPushHealth? _pushHealth;
    private readonly List<TrafficDataPoint> _history = new();
    private readonly object _lock = new();
    private CancellationTokenSource? _cts;
    private ConnectionState _currentState = ConnectionState.Disconnected;

    public TrafficMonitorService(ILocalApiService localApiService, ILogger<TrafficMonitorService> logger, IStatusPushHealth? pushHealth = null)
    {
        _localApiService = localApiService;
        _logger = logger;
        _pushHealth = pushHealth;
    }

    public event EventHandler<TrafficDataPoint>? TrafficUpdated;
    public event EventHandler<ConnectionState>? ConnectionStateChanged;

    public bool IsRunning => _cts != null;

    public IReadOnlyList<TrafficDataPoint> History
    {
        // Returns a copy, so callers can enumerate it while the poll loop adds points.
        get { lock (_lock) return _history.ToArray(); }
    }

    public ConnectionState CurrentState => _currentState;

    public void Start()
    {
        lock (_lock)
        {
            // A second Start while running is ignored. Stop followed by Start creates a fresh loop
            // and token.
            if (_cts != null)
                return;
            _cts = new CancellationTokenSource();
            // Not awaited. The loop catches its own errors and treats cancellation as a normal
            // end.
            _ = PollLoopAsync(_cts.Token);
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            // Cancelling ends the loop at its next await. History is kept, so a restart continues
            // the same list.
            _cts?.Cancel();
            _cts?.Dispose();
            _cts = null;
        }
    }

    /// <summary>Raises ConnectionStateChanged only when the state differs from the last one.</summary>
    public void SetConnectionState(ConnectionState state)
    {
        // Not locked. It is called from the poll loop as well as by callers, and handlers run on
        // the calling thread.
        if (_currentState == state)
            return;
        _currentState = state;
        ConnectionStateChanged?.Invoke(this, state);
    }

    private async Task PollLoopAsync(CancellationToken cancellationToken)
    {
        using var timer = new PeriodicTimer(PollInterval);
        try
        {
            // The first tick comes one interval after Start. Ticks missed during a slow poll are
            // merged, not queued.
            while (await timer.WaitForNextTickAsync(cancellationToken).ConfigureAwait(false))
            {
                try
                {
                    // With no push health, or while the stream is down, the state is polled here.
                    // While the stream is up, the stream reports the state.
                    if (_pushHealth is not { IsConnected: true })
                    {
                        var status = await _localApiService.GetStatusAsync(cancellationToken).ConfigureAwait(false);
                        SetConnectionState(status.State);
                    }

                    var traffic = await _localApiService.GetTrafficAsync(cancellationToken).ConfigureAwait(false);
                    var point = new TrafficDataPoint
                    {
                        Timestamp = DateTime.UtcNow,
                        BytesSent = traffic.TotalBytesSent,
                        BytesReceived = traffic.TotalBytesReceived,
                        SendRateBps = traffic.CurrentSendRateBps,
                        ReceiveRateBps = traffic.CurrentReceiveRateBps
                    };
                    lock (_lock)
                    {
                        _history.Add(point);
                        // Drops the oldest point once the count passes 300, so at most 300 are
                        // kept.
                        if (_history.Count > HistoryCapacity)
                            _history.RemoveAt(0);
                    }
                    TrafficUpdated?.Invoke(this, point);
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    // The service may be down; the next tick tries again.
                    _logger.LogDebug(ex, "[TrafficMonitor] poll failed");
                }
            }
        }
        catch (OperationCanceledException)
        {
        }
    }
}
