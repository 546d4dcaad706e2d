/*
 * Turns TrafficDataPoint snapshots into bound display properties: totals, formatted byte counts,
 * send and receive rates, and a rolling history capped at 300 points. UpdateTraffic takes the
 * rates from the snapshot when either one is positive. Otherwise it derives them from the byte
 * deltas since the previous call, using totals and a timestamp carried between calls.
 * RefreshTrafficInfoAsync separately polls the local API for direct and DERP peer counts.
 */
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Services;
using LorroNex.Gui.Core.Models;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// ViewModel for real-time network traffic monitoring.
/// </summary>
public partial class TrafficViewModel : ObservableObject
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<TrafficViewModel>? _logger;

    [ObservableProperty]
    private long _totalBytesSent;

    [ObservableProperty]
    private long _totalBytesReceived;

    [ObservableProperty]
    private string _formattedBytesSent = "0 B";

    [ObservableProperty]
    private string _formattedBytesReceived = "0 B";

    [ObservableProperty]
    private string _formattedSendRate = "0 bps";

    [ObservableProperty]
    private string _formattedReceiveRate = "0 bps";

    [ObservableProperty]
    private int _directPeers;

    [ObservableProperty]
    private int _derpPeers;

    /// <summary>
    /// Historical traffic data for charts (last 5 minutes at 1-second intervals).
    /// </summary>
    public ObservableCollection<TrafficDataPoint> TrafficHistory { get; } = new();

    // Track previous values for rate calculation
    private long _lastBytesSent;
    private long _lastBytesReceived;
    /// <summary>
    /// MinValue marks that no snapshot has been seen yet, so a first call without reported rates
    /// leaves both rate strings at their previous text.
    /// </summary>
    private DateTime _lastUpdateTime = DateTime.MinValue;

    // Thread safety for TrafficHistory collection
    private readonly object _historyLock = new();

    public TrafficViewModel(ILocalApiService localApiService, ILogger<TrafficViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;
    }

    /// <summary>
    /// Updates traffic display from a traffic snapshot.
    /// </summary>
    public void UpdateTraffic(TrafficDataPoint e)
    {
        TotalBytesSent = e.BytesSent;
        TotalBytesReceived = e.BytesReceived;

        // Format bytes
        FormattedBytesSent = FormatBytes(e.BytesSent);
        FormattedBytesReceived = FormatBytes(e.BytesReceived);

        // If either reported rate is positive, both rates come from the snapshot, even if one of
        // them is zero. Only when both are zero does the code fall through to the delta
        // calculation.
        if (e.SendRateBps > 0 || e.ReceiveRateBps > 0)
        {
            FormattedSendRate = FormatRate((long)e.SendRateBps);
            FormattedReceiveRate = FormatRate((long)e.ReceiveRateBps);
        }
        else if (_lastUpdateTime != DateTime.MinValue)
        {
            // Calculate rates based on time delta from actual previous snapshot.
            var deltaTime = (DateTime.UtcNow - _lastUpdateTime).TotalSeconds;
            if (deltaTime > 0)
            {
                // Math.Max clamps a backward counter to a rate of zero. Example: 1,000,000 more
                // bytes over 2 seconds gives 500,000 B/s, which times 8 passes 4,000,000 bits per
                // second to FormatRate.
                var sentRate = (long)(Math.Max(0, e.BytesSent - _lastBytesSent) / deltaTime);
                var receiveRate = (long)(Math.Max(0, e.BytesReceived - _lastBytesReceived) / deltaTime);
                FormattedSendRate = FormatRate(sentRate * 8);
                FormattedReceiveRate = FormatRate(receiveRate * 8);
            }
        }

        // These values are stored after the rate step in every branch, so the next call measures
        // its delta from this snapshot.
        _lastBytesSent = e.BytesSent;
        _lastBytesReceived = e.BytesReceived;
        _lastUpdateTime = DateTime.UtcNow;

        // Add to history with thread safety
        lock (_historyLock)
        {
            TrafficHistory.Add(e);

            // Keep only last 5 minutes of data
            if (TrafficHistory.Count > 300)
            {
                // Each add removes at most one point, the oldest, so the count settles at 300.
                TrafficHistory.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// Refreshes traffic info from local API.
    /// </summary>
    public async Task RefreshTrafficInfoAsync()
    {
        try
        {
            var info = await _localApiService.GetTrafficAsync();
            DirectPeers = info.DirectPeers;
            DerpPeers = info.DerpPeers;
        }
        catch (Exception ex)
        {
            // Failures are logged only at debug level and swallowed, so both peer counts keep
            // their previous values.
            _logger?.LogDebug(ex, "[Traffic] Failed to refresh traffic data");
        }
    }

    private static string FormatBytes(long bytes)
    {
        return Converters.Formatter.FormatBytes(bytes);
    }

    private static string FormatRate(long bitsPerSecond)
    {
        return Converters.Formatter.FormatRate(bitsPerSecond);
    }
}
