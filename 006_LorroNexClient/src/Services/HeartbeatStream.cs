using LorroNex.Coordination.V1;
using Grpc.Core;
using Serilog;
using System.Diagnostics;

namespace LorroNex.Client.Services;

/// <summary>
/// Heartbeat stream management. Encapsulates heartbeat stream sending/receiving logic.
/// </summary>
public class HeartbeatStream : IAsyncDisposable
{
    private readonly AsyncDuplexStreamingCall<HeartbeatRequest, HeartbeatResponse> _call;
    private readonly string _nodeToken;
    private readonly Func<(long BytesSent, long BytesReceived)>? _getTrafficStats;
    private readonly Func<string>? _getRulesHash;

    /// <summary>
    /// Client version, sent with the heartbeat.
    /// </summary>
    private readonly string _clientVersion;

    /// <summary>Client operating system name, sent with the heartbeat for backend visibility.</summary>
    private readonly string _osName;

    /// <summary>Client operating system version, sent with the heartbeat for backend visibility.</summary>
    private readonly string _osVersion;
    private CancellationTokenSource? _cancellationTokenSource;
    private volatile bool _isRunning;
    private volatile bool _disposed;

    /// <summary>
    /// The interval is stored as ticks and accessed through Interlocked. The response task writes
    /// it while the send loop and external callers read it.
    /// </summary>
    private long _currentHeartbeatIntervalTicks;
    private TimeSpan CurrentHeartbeatIntervalValue
    {
        get => TimeSpan.FromTicks(Interlocked.Read(ref _currentHeartbeatIntervalTicks));
        set => Interlocked.Exchange(ref _currentHeartbeatIntervalTicks, value.Ticks);
    }

    private int _consecutiveWriteFailures;
    private int _consecutiveSuccessfulHeartbeats;
    private DateTime _lastSuccessfulWrite = DateTime.UtcNow;
    private DateTime _lastResponseReceived = DateTime.UtcNow;

    private readonly TimeSpan _staleConnectionThreshold = TimeSpan.FromSeconds(120);
    private readonly TimeSpan _responseStaleThreshold = TimeSpan.FromSeconds(180);

    private readonly TimeSpan _minHeartbeatInterval = TimeSpan.FromSeconds(5);
    private readonly TimeSpan _maxHeartbeatInterval = TimeSpan.FromMinutes(5);
    /// <summary>
    /// The degraded interval is used both for a new connection and for the first five successful
    /// writes after a failure.
    /// </summary>
    private readonly TimeSpan _degradedHeartbeatInterval = TimeSpan.FromSeconds(10);
    private readonly object _startLock = new();
    /// <summary>
    /// This is used only from the send loop, so it is never shared between threads.
    /// </summary>
    private readonly Random _jitterRandom = new();

    /// <summary>
    /// Disconnection event: triggered when heartbeat stream is disconnected.
    /// External callers should subscribe to this event for disconnection detection.
    /// </summary>
    public event EventHandler? HeartbeatDisconnected;

    /// <summary>
    /// Heartbeat interval changed event: triggered when heartbeat interval is updated.
    /// The BackgroundService uses this event to proactively adjust its timer interval.
    /// </summary>
    public event EventHandler<TimeSpan>? HeartbeatIntervalChanged;

    /// <summary>
    /// Current heartbeat interval. Exposed to external callers (e.g., BackgroundService)
    /// so it can trigger a Delay timer promptly after receiving NextHeartbeatIn.
    /// </summary>
    public TimeSpan CurrentHeartbeatInterval => CurrentHeartbeatIntervalValue;

    /// <summary>
    /// Connection stale flag. When the server does not respond within the response
    /// timeout period plus one send interval, the connection may be dead (e.g., server-side TCP
    /// idle timeout).
    /// </summary>
    public bool IsResponseStale => DateTime.UtcNow - _lastResponseReceived > _responseStaleThreshold + GetEffectiveHeartbeatInterval();

    public HeartbeatStream(
        AsyncDuplexStreamingCall<HeartbeatRequest, HeartbeatResponse> call,
        string nodeToken,
        Func<(long BytesSent, long BytesReceived)>? getTrafficStats = null,
        Func<string>? getRulesHash = null,
        string clientVersion = "",
        string osName = "",
        string osVersion = "")
    {
        _call = call;
        _nodeToken = nodeToken;
        _getTrafficStats = getTrafficStats;
        _getRulesHash = getRulesHash;
        // Null is replaced with "" because these values go into protobuf string fields, which
        // reject null.
        _clientVersion = clientVersion ?? "";
        _osName = osName ?? "";
        _osVersion = osVersion ?? "";
        // The starting value of 3 s is below the 5 s minimum that SetHeartbeatInterval and
        // UpdateHeartbeatInterval accept, so it can only be replaced, never restored. Until then
        // the transition interval is (3 s + 10 s) / 2 = 6.5 s.
        Interlocked.Exchange(ref _currentHeartbeatIntervalTicks, TimeSpan.FromSeconds(3).Ticks);
    }

    /// <summary>
    /// Start heartbeat send and receive loops. This method does not return until the heartbeat stream ends.
    /// Callers can run this in a Task parallel with business logic.
    /// </summary>
    public async Task StartSendingHeartbeatsAsync(
        Func<Task<List<string>>> getEndpoints,
        Func<HeartbeatResponse, Task> onResponse,
        CancellationToken cancellationToken = default)
    {
        // Thread-safe start check
        lock (_startLock)
        {
            // A second call while a stream is running returns at once. It does not wait for the
            // first call to finish.
            if (_isRunning || _disposed)
            {
                return;
            }
            _isRunning = true;
        }

        // Note: Separate linked from parent token for independent cancellation control
        _cancellationTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        CancellationTokenSource? responseCts = null;
        try
        {
            // Move the sending loop inside the try block to ensure exceptions are handled
            responseCts = CancellationTokenSource.CreateLinkedTokenSource(_cancellationTokenSource.Token);
            var responseTask = Task.Run(async () =>
            {
                try
                {
                    await foreach (var response in _call.ResponseStream.ReadAllAsync(responseCts.Token))
                    {
                        // This is checked for each response, so a stream disposed mid-read stops
                        // without calling onResponse.
                        if (_disposed)
                        {
                            break;
                        }
                        _lastResponseReceived = DateTime.UtcNow;
                        UpdateHeartbeatInterval(response);
                        await onResponse(response);
                    }
                    Log.Information("Heartbeat response stream completed normally");
                }
                catch (ObjectDisposedException)
                {
                    Log.Information("Heartbeat response stream object disposed");
                    OnHeartbeatDisconnected();
                }
                catch (Exception ex) when (HandleStreamException(ex, "响应"))
                {
                    OnHeartbeatDisconnected();
                }
            }, _cancellationTokenSource.Token);

            // Wait for the heartbeat sending loop (while waiting for the response stream to end)
            await SendHeartbeatsLoopAsync(getEndpoints);

            // Cancel the response loop: cancel both the shared and the response token sources
            try
            {
                _cancellationTokenSource?.Cancel();
                responseCts.Cancel();
            }
            catch (ObjectDisposedException)
            {
                Log.Debug("CancellationTokenSource already disposed");
            }

            // Wait for the response task to complete (graceful cancellation: 5-second timeout handles exceptions)
            try
            {
                // WhenAny never throws for a faulted task, so this wait is bounded at 5 s. The
                // response task may still be running when the finally block disposes responseCts.
                await Task.WhenAny(responseTask, Task.Delay(TimeSpan.FromSeconds(5)));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error waiting for response processing task completion");
            }

            // Observe the exception of responseTask to avoid unobserved task exception warnings
            if (responseTask.IsFaulted)
            {
                try
                {
                    await responseTask;
                }
                catch (Exception ex)
                {
                    // Exception already observed, no further handling needed
                    Log.Debug(ex, "Heartbeat response task exception observed");
                }
            }
        }
        finally
        {
            responseCts?.Dispose();
            await CleanupAsync();
        }
    }

    /// <summary>
    /// Send heartbeat request loop.
    /// </summary>
    private async Task SendHeartbeatsLoopAsync(Func<Task<List<string>>> getEndpoints)
    {
        // Capture the token reference locally to avoid race condition with CleanupAsync
        // which may set _cancellationTokenSource to null during our await
        var cts = _cancellationTokenSource;
        if (cts == null)
        {
            Log.Debug("Heartbeat send loop skipped: CancellationTokenSource is null (already disposed)");
            return;
        }

        while (!cts.Token.IsCancellationRequested)
        {
            try
            {
                // [P13-3] Connection liveness detection: detect dead connections
                var sinceLastSuccess = DateTime.UtcNow - _lastSuccessfulWrite;
                // Both conditions are needed. The time alone is not enough, because a long server
                // interval between successful writes can exceed 120 s. _lastSuccessfulWrite starts
                // at construction time, so the 120 s also counts from there.
                if (sinceLastSuccess > _staleConnectionThreshold && _consecutiveWriteFailures > 0)
                {
                    Log.Warning("Heartbeat connection may be dead: no successful write for {Seconds}s, {Failures} consecutive failures",
                        (int)sinceLastSuccess.TotalSeconds, _consecutiveWriteFailures);
                    OnHeartbeatDisconnected();
                    return;
                }

                // Detect lack of server response (server-side connection idle timeout, e.g., TCP RST)
                var sinceLastResponse = DateTime.UtcNow - _lastResponseReceived;
                // _lastResponseReceived also starts at construction, so a server that never
                // replies trips this once the threshold has passed since the object was created,
                // not since the first write. The threshold allows one full send interval on top.
                var responseThreshold = _responseStaleThreshold + GetEffectiveHeartbeatInterval();
                if (sinceLastResponse > responseThreshold)
                {
                    Log.Warning("Heartbeat response timeout: no response for {Seconds}s, connection may be lost",
                        (int)sinceLastResponse.TotalSeconds);
                    OnHeartbeatDisconnected();
                    return;
                }

                // An exception from getEndpoints goes to the catch filter below and ends the loop.
                var lanEndpoints = await getEndpoints();
                var request = new HeartbeatRequest
                {
                    NodeToken = _nodeToken,
                    Endpoints = { lanEndpoints },
                    ClientVersion = _clientVersion,
                    OsName = _osName,
                    OsVersion = _osVersion,
                };

                // Merge traffic statistics
                if (_getTrafficStats != null)
                {
                    // A failing stats callback does not cancel the beat. The byte counts are then
                    // left unset.
                    try
                    {
                        var (bytesSent, bytesReceived) = _getTrafficStats();
                        request.BytesSent = bytesSent;
                        request.BytesReceived = bytesReceived;
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "Failed to get traffic stats for heartbeat");
                    }
                }

                // Merge rules hash
                if (_getRulesHash != null)
                {
                    try
                    {
                        // Generated protobuf string setters reject null, hence the fallback to "".
                        request.RulesHash = _getRulesHash() ?? "";
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "Failed to get rules hash for heartbeat");
                    }
                }

                // Use Task.WhenAny to avoid blocking indefinitely
                var writeTask = _call.RequestStream.WriteAsync(request);
                // The timeout delay is tied to cts. On cancellation it completes first, so the
                // beat is counted as a failure here, and then WaitAsync below throws
                // OperationCanceledException and the loop exits.
                var timeoutTask = Task.Delay(TimeSpan.FromSeconds(10), cts.Token);
                var completedTask = await Task.WhenAny(writeTask, timeoutTask);
                if (completedTask == timeoutTask)
                {
                    _consecutiveWriteFailures++;
                    // Any failure resets the success count, so after recovery the send loop starts
                    // over at the 10 s interval.
                    _consecutiveSuccessfulHeartbeats = 0;
                    Log.Warning("Heartbeat write timed out ({Count} consecutive), connection may be lost", _consecutiveWriteFailures);
                    // [C10-2] Timeout grace: WriteAsync may still be pending (slow network, not dead).
                    // Give the pending write a short grace period to complete before declaring the stream dead,
                    // to avoid false disconnect detection on transient network hiccups.
                    try
                    {
                        // WaitAsync throws TimeoutException when the grace period runs out,
                        // OperationCanceledException on cancellation, and otherwise rethrows the
                        // write's own exception.
                        await writeTask.WaitAsync(TimeSpan.FromSeconds(5), cts.Token);
                    }
                    catch (TimeoutException)
                    {
                        // Grace period expired: write truly hung. Observe the pending task's exception
                        // to prevent unobserved task exception warnings before declaring stream dead.
                        Log.Warning("Heartbeat pending write did not complete within grace period, declaring stream dead");
                        // NotOnRanToCompletion combined with NotOnCanceled runs this only when the
                        // write faulted. Reading Exception marks the fault as observed.
                        _ = writeTask.ContinueWith(static t => { _ = t.Exception; },
                            CancellationToken.None,
                            TaskContinuationOptions.NotOnRanToCompletion |
                            TaskContinuationOptions.NotOnCanceled |
                            TaskContinuationOptions.ExecuteSynchronously,
                            TaskScheduler.Default);
                        OnHeartbeatDisconnected();
                        break;
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation requested during grace wait; exit gracefully
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Write eventually failed; will be handled on next iteration
                        Log.Debug(ex, "Heartbeat pending write ultimately failed (exception observed)");
                    }
                    // Do NOT break here: keep loop alive to retry later (transient failures).
                    // Break only when consecutive failures indicate a dead connection.
                    if (_consecutiveWriteFailures >= 5)
                    {
                        OnHeartbeatDisconnected();
                        break;
                    }
                    // This skips the Task.Delay at the end of the loop, so the next beat is
                    // written right away. Each timed-out attempt costs 10 s plus up to 5 s of
                    // grace.
                    continue;
                }
                // If the write faulted, awaiting it rethrows into the catch filter below, which
                // normally raises the disconnect event.
                await writeTask;
                _consecutiveWriteFailures = 0;
                _consecutiveSuccessfulHeartbeats++;
                _lastSuccessfulWrite = DateTime.UtcNow;

                // Adaptive heartbeat interval: read-only access (no concurrent write path since
                // SendHeartbeatsLoopAsync is the sole writer of _consecutiveWriteFailures)
                var effectiveInterval = GetEffectiveHeartbeatInterval();

                // Random jitter: 0-10% of interval to avoid fleet-wide synchronization
                var jitterMs = _jitterRandom.Next(0, (int)(effectiveInterval.TotalMilliseconds * 0.1));
                await Task.Delay(effectiveInterval.Add(TimeSpan.FromMilliseconds(jitterMs)), cts.Token);
            }
            catch (OperationCanceledException)
            {
                Log.Debug("Heartbeat request loop canceled");
                break;
            }
            catch (Exception ex) when (HandleStreamException(ex, "请求"))
            {
                OnHeartbeatDisconnected();
                break;
            }
        }
    }

    /// <summary>
    /// Compute the effective heartbeat interval based on connection health.
    /// Connection healthy → return the configured interval.
    /// Connection degrading → shorten interval to detect true network recovery sooner.
    /// </summary>
    private TimeSpan GetEffectiveHeartbeatInterval()
    {
        // Recent write failure → use the degraded interval.
        if (_consecutiveWriteFailures > 0)
        {
            return _degradedHeartbeatInterval;
        }

        // Sustained healthy connection → use server-specified interval
        if (_consecutiveSuccessfulHeartbeats > 10)
        {
            return CurrentHeartbeatIntervalValue;
        }

        // Transition state: gradually increase interval
        if (_consecutiveSuccessfulHeartbeats > 5)
        {
            // This is the midpoint of the server interval and the degraded interval. For example,
            // a 60 s server interval gives (60 s + 10 s) / 2 = 35 s. It applies for the 6th to
            // 10th consecutive successful write, and from the 11th write on the full server
            // interval is used.
            return TimeSpan.FromTicks((CurrentHeartbeatIntervalValue.Ticks + _degradedHeartbeatInterval.Ticks) / 2);
        }

        // Brand new connection → use short interval for fast detection
        return _degradedHeartbeatInterval;
    }

    /// <summary>
    /// Handle stream exceptions.
    /// </summary>
    private bool HandleStreamException(Exception ex, string streamType)
    {
        // A true result means the caller raises the disconnect event. False leaves the exception
        // uncaught by the filter.
        if (ex is OperationCanceledException)
        {
            Log.Information("Heartbeat {StreamType} stream canceled", streamType);
            return false;
        }

        if (ex is ObjectDisposedException)
        {
            Log.Information("Heartbeat {StreamType} stream object disposed", streamType);
            return true;
        }

        if (ex is RpcException rpc)
        {
            // StreamClosed means the peer gracefully closed the stream, not a network failure
            if (GrpcExceptionHelper.IsStreamClosed(rpc.StatusCode))
            {
                Log.Information("Heartbeat {StreamType} stream closed by server (status code: {StatusCode})",
                    streamType, rpc.StatusCode);
                return true;
            }
            // For other gRPC status codes, the helper decides whether this counts as a disconnect.
            return GrpcExceptionHelper.HandleRpcException(rpc, $"心跳{streamType}", streamType);
        }

        if (ex is System.IO.IOException)
        {
            Log.Warning(ex, "Heartbeat {StreamType} I/O error", streamType);
            return true;
        }

        Log.Error(ex, "Heartbeat {StreamType} stream error", streamType);
        return true;
    }

    /// <summary>
    /// Updates the heartbeat interval based on the server's suggestion.
    /// </summary>
    private void UpdateHeartbeatInterval(HeartbeatResponse response)
    {
        // Check if NextHeartbeatIn is set
        if (response.NextHeartbeatIn == null)
        {
            return;
        }

        // Convert to TimeSpan
        var suggestedInterval = response.NextHeartbeatIn.ToTimeSpan();

        // Validate the interval is within reasonable bounds
        if (suggestedInterval < _minHeartbeatInterval || suggestedInterval > _maxHeartbeatInterval)
        {
            Log.Warning("Server-suggested heartbeat interval {Interval}s out of valid range ({Min}s-{Max}s), ignoring",
                suggestedInterval.TotalSeconds, _minHeartbeatInterval.TotalSeconds, _maxHeartbeatInterval.TotalSeconds);
            return;
        }

        // Update the current interval if it changed
        var currentInterval = CurrentHeartbeatIntervalValue;
        if (currentInterval != suggestedInterval)
        {
            var oldInterval = currentInterval;
            // The send loop picks up the new value only once more than 5 consecutive writes have
            // succeeded.
            CurrentHeartbeatIntervalValue = suggestedInterval;
            Log.Information("Heartbeat interval updated by server from {OldInterval}s to {NewInterval}s",
                oldInterval.TotalSeconds, suggestedInterval.TotalSeconds);

            // Notify listeners so any external adaptive scheduler can respond
            // immediately rather than waiting for the next loop boundary.
            HeartbeatIntervalChanged?.Invoke(this, suggestedInterval);
        }
    }

    /// <summary>
    /// Set heartbeat interval manually.
    /// </summary>
    public void SetHeartbeatInterval(TimeSpan interval)
    {
        if (interval < _minHeartbeatInterval || interval > _maxHeartbeatInterval)
        {
            throw new ArgumentOutOfRangeException(nameof(interval),
                $"心跳间隔必须在 {_minHeartbeatInterval.TotalSeconds}s 和 {_maxHeartbeatInterval.TotalSeconds}s 之间");
        }

        // Unlike a server update, this does not raise HeartbeatIntervalChanged.
        if (CurrentHeartbeatIntervalValue != interval)
        {
            CurrentHeartbeatIntervalValue = interval;
            Log.Information("Heartbeat interval set to {Interval}s", interval.TotalSeconds);
        }
    }

    /// <summary>
    /// Heartbeat disconnected.
    /// </summary>
    private void OnHeartbeatDisconnected()
    {
        // Both the send loop and the response loop can raise this, so one stream may produce more
        // than one event.
        Log.Warning("Heartbeat stream disconnected");
        HeartbeatDisconnected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Clean up resources.
    /// </summary>
    private async Task CleanupAsync()
    {
        // Only mark request stream as complete, do not dispose _call here.
        // _call disposal is unified in DisposeAsync to avoid double-dispose.
        try
        {
            // Completion is skipped after disposal. DisposeAsync sets _disposed only after its own
            // call to this method.
            if (!_disposed)
            {
                var completeTask = _call.RequestStream.CompleteAsync();
                var timeoutTask = Task.Delay(TimeSpan.FromSeconds(5));
                var completedTask = await Task.WhenAny(completeTask, timeoutTask);
                if (completedTask == timeoutTask)
                {
                    Log.Warning("Heartbeat request stream completion operation timed out");
                }
            }
        }
        catch (ObjectDisposedException)
        {
            Log.Debug("Heartbeat request stream disposed");
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error completing heartbeat request stream");
        }

        // Clearing the flag allows StartSendingHeartbeatsAsync to be called again unless the
        // object has been disposed.
        _isRunning = false;
    }

    /// <summary>
    /// Release resources.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;

        _isRunning = false;
        try
        {
            // Cancelling ends the send delays and the response read. A running
            // StartSendingHeartbeatsAsync then runs its own CleanupAsync as well.
            _cancellationTokenSource?.Cancel();
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error canceling heartbeat CancellationTokenSource");
        }

        // Give ongoing operations a short grace period
        await Task.Delay(TimeSpan.FromMilliseconds(100));

        try
        {
            await CleanupAsync();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error cleaning up heartbeat stream");
        }

        // This is set only after CleanupAsync, because CleanupAsync skips completing the request
        // stream once _disposed is true.
        _disposed = true;

        // Release CancellationTokenSource to prevent memory leaks
        _cancellationTokenSource?.Dispose();
        // SendHeartbeatsLoopAsync keeps its own reference, and the other readers use ?., so
        // clearing the field is tolerated.
        _cancellationTokenSource = null;

        // Unified disposal of _call stream handle (CleanupAsync only marks
        // RequestStream complete).
        try
        {
            // The call is disposed only here, so CleanupAsync can run more than once without
            // disposing it twice.
            _call.Dispose();
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error disposing heartbeat stream");
        }

        // Clear event subscriptions to prevent memory leaks
        HeartbeatDisconnected = null;
        HeartbeatIntervalChanged = null;
    }
}
