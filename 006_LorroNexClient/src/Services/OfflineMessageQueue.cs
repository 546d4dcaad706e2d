/*
 * Keeps a disk-backed queue of pending messages and delivers them to OfflineMessageReceived
 * handlers while the node is marked online. Delivery happens in batches of up to 50, every five
 * seconds, from a background loop started by Start. The in-memory concurrent queue is mirrored to
 * pending_messages.json in a queue folder next to the config file, and each save rewrites the
 * whole file under a semaphore. Delivered IDs are remembered with timestamps so repeats are
 * skipped, and that cache is trimmed by age and size. The same loop compares the configured
 * version with the last one seen and raises ConfigSyncRequired for changes seen while offline.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using LorroNex.Client.Models;
using Serilog;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// Offline message queue - Supports offline messaging and configuration sync
/// </summary>
public class OfflineMessageQueue : IAsyncDisposable
{
    private readonly IConfigService _configService;
    private readonly string _queueDirectory;
    private readonly ConcurrentQueue<PendingMessage> _pendingMessages = new();
    /// <summary>
    /// Maps message ID to the UtcNow ticks at which it was delivered; it drives both duplicate
    /// skipping and age-based eviction.
    /// </summary>
    private readonly ConcurrentDictionary<string, long> _processedMessageIds = new();
    private CancellationTokenSource? _processCts;
    private Task? _processTask;
    private readonly SemaphoreSlim _semaphore = new(1, 1);
    private bool _isOnline;
    private bool _disposed;
    /// <summary>
    /// Starting at "0" means the first loop pass treats any other loaded version as a change. If
    /// the node is still offline then, ConfigSyncRequired fires.
    /// </summary>
    private string _lastConfigVersion = "0";
    /// <summary>
    /// Both the loop and SyncOfflineChangesAsync call ProcessPendingMessagesAsync; this flag makes
    /// a call that arrives while a batch is running return at once.
    /// </summary>
    private volatile bool _isProcessing;

    /// <summary>Maximum processed message cache size before forced eviction</summary>
    private const int MaxProcessedMessageCache = 10000;

    /// <summary>
    /// Queue is running
    /// </summary>
    public bool IsRunning => _processTask != null && !_processTask.IsCompleted;

    /// <summary>
    /// Is online
    /// </summary>
    public bool IsOnline => _isOnline;

    /// <summary>
    /// Pending message count
    /// </summary>
    public int PendingMessagesCount => _pendingMessages.Count;

    /// <summary>
    /// Offline message received event
    /// </summary>
    public event EventHandler<LorroNex.Client.Models.OfflineMessageEventArgs>? OfflineMessageReceived;

    /// <summary>
    /// Config version changed event
    /// </summary>
    public event EventHandler<LorroNex.Client.Models.ConfigSyncEventArgs>? ConfigSyncRequired;

    public OfflineMessageQueue(IConfigService configService)
    {
        _configService = configService;
        _ = _configService.Config;

        // Get data directory
        var dataDir = Path.GetDirectoryName(_configService.ConfigPath)
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LorroNex");
        // The queue folder sits beside the config file, for example a config in C:\data gives
        // C:\data\queue. LocalApplicationData\LorroNex is used when the config path yields no
        // directory.
        _queueDirectory = Path.Combine(dataDir, "queue");

        // Ensure directory exists
        if (!Directory.Exists(_queueDirectory))
        {
            Directory.CreateDirectory(_queueDirectory);
        }

        // Load pending messages from disk
        LoadPendingMessages();
    }

    /// <summary>
    /// Async disposal
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed)
            return;
        _disposed = true;

        await StopAsync();
        _processCts?.Dispose();
        _semaphore.Dispose();
    }

    /// <summary>
    /// Start message queue
    /// </summary>
    public void Start()
    {
        if (_disposed)
        {
            Log.Warning("Offline message queue disposed, cannot start");
            return;
        }

        if (IsRunning)
            return;

        Log.Information("Starting offline message queue...");

        _processCts = new CancellationTokenSource();
        _processTask = Task.Run(async () =>
        {
            // Each pass delivers messages only while online, but the config-version check runs on
            // every pass regardless of status.
            while (!_processCts.Token.IsCancellationRequested)
            {
                try
                {
                    if (_isOnline)
                    {
                        await ProcessPendingMessagesAsync();
                    }

                    // Check for configuration changes
                    CheckOfflineConfigChanges();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Offline message queue loop error");
                }

                try
                {
                    // The delay observes the token, so StopAsync wakes the loop immediately
                    // instead of after up to five seconds.
                    await Task.Delay(TimeSpan.FromSeconds(5), _processCts.Token);
                }
                catch (OperationCanceledException)
                {
                    break;
                }
            }
        }, _processCts.Token);

        Log.Information("Offline message queue started");
    }

    /// <summary>
    /// Stop message queue
    /// </summary>
    public async Task StopAsync()
    {
        if (!IsRunning)
            return;

        Log.Information("Stopping offline message queue...");

        if (_processCts != null)
        {
            _processCts.Cancel();

            if (_processTask != null)
            {
                try
                {
                    // The wait is capped at 10 seconds; if a batch is still running then,
                    // StopAsync goes on and disposes the token source anyway.
                    await Task.WhenAny(_processTask, Task.Delay(TimeSpan.FromSeconds(10)));
                }
                catch (OperationCanceledException)
                {
                    // Normal cancellation exception, ignore safely
                }
            }

            _processCts.Dispose();
            _processCts = null;
            _processTask = null;
        }

        // Save pending messages to disk (even if empty to avoid stale data reloading causing duplicates)
        await SavePendingMessagesAsync();

        Log.Information("Offline message queue stopped");
    }

    /// <summary>
    /// Set online status
    /// </summary>
    public void SetOnlineStatus(bool isOnline)
    {
        // Repeated reports of the same status are ignored, so only a real offline-to-online change
        // starts a sync.
        if (_isOnline == isOnline)
            return;

        _isOnline = isOnline;

        if (isOnline)
        {
            Log.Information("Node online, starting configuration sync...");
            // The sync is not awaited, so SetOnlineStatus returns at once and sync errors only
            // reach the log.
            _ = Task.Run(async () =>
            {
                try
                {
                    await SyncOfflineChangesAsync();
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Configuration sync failed after coming online");
                }
            });
        }
        else
        {
            Log.Information("Node offline, entering offline mode");
        }
    }

    /// <summary>
    /// Enqueue message to be sent
    /// </summary>
    public async Task EnqueueMessageAsync(PendingMessage message)
    {
        if (string.IsNullOrEmpty(message.MessageId))
        {
            message.MessageId = Guid.NewGuid().ToString();
        }
        // CreatedAt is overwritten on every enqueue, even when the caller already set it.
        message.CreatedAt = DateTime.UtcNow;

        _pendingMessages.Enqueue(message);
        // Every enqueue rewrites the full file, so the save cost grows with the queue length.
        await SavePendingMessagesAsync();

        Log.Debug("Offline message enqueued: {MessageId}", message.MessageId);
    }

    /// <summary>
    /// Process pending messages
    /// </summary>
    private async Task ProcessPendingMessagesAsync()
    {
        if (_isProcessing)
            return;

        _isProcessing = true;
        try
        {
            // Fetch messages to process
            var messagesToProcess = new List<PendingMessage>();
            // Draining into a local list means messages enqueued during this batch stay in the
            // queue for the next pass.
            while (_pendingMessages.TryDequeue(out var message))
            {
                messagesToProcess.Add(message);
            }

            // Deduplication: discard processed and time-expired messages
            var deduplicatedMessages = messagesToProcess
                .Where(m => !_processedMessageIds.ContainsKey(m.MessageId))
                .Where(m => !m.ExpiresAt.HasValue || m.ExpiresAt.Value >= DateTime.UtcNow)
                .DistinctBy(m => m.MessageId)
                .ToList();

            // Skipped covers already-delivered IDs, expired messages and repeats within the batch.
            // Example: 60 drained, with 4 delivered before, 2 expired and 1 repeat, leaves 53 kept
            // and 7 skipped; 50 are delivered now and 3 go back to the queue.
            var skippedCount = messagesToProcess.Count - deduplicatedMessages.Count;
            if (skippedCount > 0)
            {
                Log.Information("Offline message dedup: {Total} -> {Kept} (skipped {Skipped} duplicates/processed)",
                    messagesToProcess.Count, deduplicatedMessages.Count, skippedCount);
            }

            // Keep messages beyond this batch for the next run
            foreach (var message in deduplicatedMessages.Skip(50))
            {
                // Overflow goes behind anything enqueued meanwhile, and ahead of this batch's
                // failed retries.
                _pendingMessages.Enqueue(message);
            }

            // Process deduplicated messages
            foreach (var message in deduplicatedMessages.Take(50))
            {
                try
                {
                    // This throws only when a subscriber throws. With several subscribers, the
                    // ones that already ran will run again on retry.
                    ProcessMessage(message);

                    // Record successfully processed messages (with timestamp for TTL cleanup)
                    _processedMessageIds[message.MessageId] = DateTime.UtcNow.Ticks;

                    Log.Information("Offline message processed: {MessageId}, Type={Type}",
                        message.MessageId, message.Type);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to process message {MessageId}", message.MessageId);
                    // RetryCount 1 to 3 re-enqueues and 4 drops, so a message gets at most four
                    // attempts. Example: fails at 0→1, 1→2 and 2→3, each re-queued; the next
                    // failure makes 4 and it is dropped.
                    message.RetryCount++;

                    // Re-enqueue for retry
                    if (message.RetryCount <= 3)
                    {
                        _pendingMessages.Enqueue(message);
                    }
                    else
                    {
                        Log.Error("Message {MessageId} exceeded retry limit, dropping", message.MessageId);
                    }
                }
            }

            // Cleanup expired processed message IDs
            ClearProcessedMessages();

            // Process complete, save to disk
            await SavePendingMessagesAsync();
        }
        finally
        {
            // Reset in finally so an exception cannot leave later batches blocked.
            _isProcessing = false;
        }
    }

    /// <summary>
    /// Process single message
    /// </summary>
    private void ProcessMessage(PendingMessage message)
    {
        Log.Information("Processing offline message: {MessageId}, Type={Type}, Sender={Sender}",
            message.MessageId, message.Type, message.SenderNodeId);

        // Dispatch to registered handlers
        var handler = OfflineMessageReceived;
        if (handler == null)
        {
            Log.Debug("No handler registered for offline messages, skipping {MessageId}", message.MessageId);
            return;
        }

        handler.Invoke(this, new LorroNex.Client.Models.OfflineMessageEventArgs
        {
            Message = message
        });

        // Mark as processed successfully
        message.ProcessedAt = DateTime.UtcNow;
    }

    /// <summary>
    /// Check for offline configuration changes
    /// </summary>
    private void CheckOfflineConfigChanges()
    {
        var config = _configService.Config;

        // Any string difference counts as a change; versions are not ordered, so a lower value
        // also triggers.
        if (config.Node.ConfigVersion != _lastConfigVersion)
        {
            Log.Information("Configuration changed while offline: {OldVersion} -> {NewVersion}",
                _lastConfigVersion, config.Node.ConfigVersion);

            var oldVersion = _lastConfigVersion;
            // The new version is stored before the event is raised, so each change is reported
            // only once.
            _lastConfigVersion = config.Node.ConfigVersion;

            // While online the new version is recorded silently, without raising the event.
            if (!_isOnline)
            {
                ConfigSyncRequired?.Invoke(this, new LorroNex.Client.Models.ConfigSyncEventArgs
                {
                    OldVersion = oldVersion,
                    NewVersion = _lastConfigVersion
                });
            }
        }
    }

    /// <summary>
    /// Sync changes made while offline
    /// </summary>
    private async Task SyncOfflineChangesAsync()
    {
        Log.Information("Starting offline configuration sync...");

        try
        {
            // First process pending messages
            if (_pendingMessages.Count > 0)
            {
                // This handles at most one batch of 50. It returns at once if the loop is already
                // mid-batch, and the loop handles the rest.
                await ProcessPendingMessagesAsync();
            }

            // Record current config version
            var config = _configService.Config;
            // Taking the current version here stops the loop from reporting it as an offline
            // change later.
            _lastConfigVersion = config.Node.ConfigVersion;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Offline configuration sync failed");
        }

        Log.Information("Offline configuration sync completed");
    }

    /// <summary>
    /// Get all pending messages
    /// </summary>
    public List<PendingMessage> GetPendingMessages()
    {
        // Returns a snapshot; changing the list does not affect the queue.
        return _pendingMessages.ToList();
    }

    /// <summary>
    /// Clear processed message cache (remove expired entries, evict if over capacity)
    /// </summary>
    public void ClearProcessedMessages()
    {
        // Entries older than seven days are purged first. Example: an ID delivered eight days ago
        // is removed, and one from yesterday stays.
        var cutoff = DateTime.UtcNow.AddDays(-7).Ticks;
        var keysToRemove = _processedMessageIds
            .Where(kvp => kvp.Value < cutoff)
            .Select(kvp => kvp.Key)
            .ToList();

        foreach (var key in keysToRemove)
        {
            _processedMessageIds.TryRemove(key, out _);
        }

        // Force-evict oldest entries if still over cache limit
        if (_processedMessageIds.Count > MaxProcessedMessageCache)
        {
            // Over the limit, eviction cuts the cache down to 5,000, not to 10,000. Example:
            // 10,400 entries after the age purge means the 5,400 oldest are removed.
            var needEvict = _processedMessageIds.Count - 5000;
            var oldest = _processedMessageIds
                .OrderBy(kvp => kvp.Value)
                .Take(needEvict)
                .Select(kvp => kvp.Key)
                .ToList();

            foreach (var key in oldest)
            {
                _processedMessageIds.TryRemove(key, out _);
            }
        }

        // The logged count covers only the age-based removals, not the size eviction.
        Log.Debug("Cleaned up {Count} old processed message records", keysToRemove.Count);
    }

    /// <summary>
    /// Load pending messages from disk
    /// </summary>
    private void LoadPendingMessages()
    {
        var file = Path.Combine(_queueDirectory, "pending_messages.json");
        if (!File.Exists(file))
            return;

        try
        {
            var json = File.ReadAllText(file);
            // The file holds one JSON list. If it is unreadable, the queue starts empty and the
            // file stays as it is until the next save overwrites it.
            var messages = JsonSerializer.Deserialize<List<PendingMessage>>(json);
            if (messages != null)
            {
                foreach (var msg in messages)
                {
                    _pendingMessages.Enqueue(msg);
                }
                Log.Information("Loaded {Count} pending messages from disk", messages.Count);
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to load pending messages from disk");
        }
    }

    /// <summary>
    /// Save pending messages to disk
    /// </summary>
    private async Task SavePendingMessagesAsync()
    {
        // The semaphore serialises saves so two writers never write the file at once. The snapshot
        // is taken inside it, so the later save writes the later state.
        await _semaphore.WaitAsync();
        try
        {
            var file = Path.Combine(_queueDirectory, "pending_messages.json");
            var messages = _pendingMessages.ToList();
            try
            {
                var json = JsonSerializer.Serialize(messages, new JsonSerializerOptions { WriteIndented = true });
                // The whole file is replaced each time, including with an empty list when nothing
                // is pending.
                await File.WriteAllTextAsync(file, json);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Failed to save pending messages to disk");
            }
        }
        finally
        {
            _semaphore.Release();
        }
    }
}
