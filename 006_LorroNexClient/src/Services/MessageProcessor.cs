/*
 * Buffers coordination messages in a bounded channel and handles them one at a time on a
 * background loop that the constructor starts. Callers push items with TryEnqueue or EnqueueAsync.
 * The loop matches each payload's runtime type and raises PeerUpdated, ConfigUpdated or
 * OfflineMessageReceived. Network settings are merged into the shared client config, and offline
 * messages are acknowledged through the coordination client. CompleteAsync stops intake and lets
 * queued items drain within a timeout, while DisposeAsync cancels the loop and abandons whatever
 * is still queued.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Channels;
using LorroNex.Client.Models;
using LorroNex.Coordination.V1;
using NodeStatus = LorroNex.Coordination.V1.NodeStatus;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Message processor (with bounded queue)
/// </summary>
public class MessageProcessor : IAsyncDisposable
{
    private readonly Channel<MessageItem> _messageChannel;
    private readonly Task _processingTask;
    /// <summary>
    /// Cancelled only by DisposeAsync; it stops ReadAllAsync even when items remain, unlike
    /// completing the writer, which lets the reader drain first.
    /// </summary>
    private readonly CancellationTokenSource _cts = new();
    private readonly ICoordinationClient _client;
    private readonly LorroNex.Client.Models.Config.ClientConfig _config;
    /// <summary>
    /// Set once by DisposeAsync; after that TryEnqueue returns false and EnqueueAsync throws
    /// ObjectDisposedException.
    /// </summary>
    private bool _disposed;

    /// <summary>
    /// Number of messages processed
    /// </summary>
    public long ProcessedCount { get; private set; }

    /// <summary>
    /// Number of dropped messages
    /// </summary>
    public long DroppedCount { get; private set; }

    /// <summary>
    /// Queue count
    /// </summary>
    public int QueueCount => _messageChannel.Reader.Count;

    /// <summary>
    /// Peer update event (LorroNex.Coordination.V1.PeerInfo)
    /// </summary>
    public event EventHandler<PeerUpdateEventArgs>? PeerUpdated;

    /// <summary>
    /// Configuration update event
    /// </summary>
    public event EventHandler<ConfigUpdateEventArgs>? ConfigUpdated;

    /// <summary>
    /// Offline message event
    /// </summary>
    public event EventHandler<OfflineMessageEventArgs>? OfflineMessageReceived;

    public MessageProcessor(ICoordinationClient client, LorroNex.Client.Models.Config.ClientConfig config)
    {
        _client = client ?? throw new ArgumentNullException(nameof(client));
        _config = config ?? throw new ArgumentNullException(nameof(config));

        // Under DropOldest a full queue makes room by discarding its oldest item instead of
        // waiting or failing the write. SingleReader matches the one processing loop, and
        // SingleWriter is false because enqueue calls may come from several threads.
        var options = new BoundedChannelOptions(config.Connection.MessageQueueCapacity)
        {
            FullMode = BoundedChannelFullMode.DropOldest,
            SingleReader = true,
            SingleWriter = false
        };

        _messageChannel = Channel.CreateBounded<MessageItem>(options);

        // Start message processing loop
        _processingTask = Task.Run(ProcessMessagesAsync);

        Log.Information("Message processor initialized, queue capacity: {Capacity}",
            config.Connection.MessageQueueCapacity);
    }

    /// <summary>
    /// Enqueue a message for processing
    /// </summary>
    public bool TryEnqueue(object message, MessagePriority priority = MessagePriority.Normal)
    {
        if (_disposed)
            return false;

        var item = new MessageItem
        {
            Message = message,
            Priority = priority,
            EnqueueTime = DateTime.UtcNow
        };

        // With DropOldest a full queue does not reject the write, so TryWrite returns false once
        // the writer has been completed by CompleteAsync or DisposeAsync; that case is what
        // DroppedCount counts.
        if (!_messageChannel.Writer.TryWrite(item))
        {
            DroppedCount++;
            Log.Warning("Message queue full, dropping message. Dropped: {DroppedCount}", DroppedCount);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Async message enqueue
    /// </summary>
    public async Task EnqueueAsync(
        object message,
        MessagePriority priority = MessagePriority.Normal,
        CancellationToken cancellationToken = default)
    {
        if (_disposed)
            throw new ObjectDisposedException(nameof(MessageProcessor));

        var item = new MessageItem
        {
            Message = message,
            Priority = priority,
            EnqueueTime = DateTime.UtcNow
        };

        // With DropOldest this write never waits for space; it finishes at once, or throws if the
        // writer is completed or the token is already cancelled.
        await _messageChannel.Writer.WriteAsync(item, cancellationToken);
    }

    /// <summary>
    /// Message processing loop
    /// </summary>
    private async Task ProcessMessagesAsync()
    {
        // Items come out in arrival order, and Priority is not read anywhere in this processing.
        // The loop ends normally once the writer is completed and the channel is empty, or with
        // OperationCanceledException when _cts is cancelled.
        await foreach (var item in _messageChannel.Reader.ReadAllAsync(_cts.Token))
        {
            try
            {
                // ProcessedCount rises whenever ProcessMessageAsync returns without throwing.
                // Errors caught inside the per-type handlers therefore still count as processed,
                // and only errors escaping to the catch below do not.
                await ProcessMessageAsync(item);
                ProcessedCount++;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error processing message");
            }
        }
    }

    /// <summary>
    /// Process a single message
    /// </summary>
    private async Task ProcessMessageAsync(MessageItem item)
    {
        // Wait time is measured at dequeue: an item enqueued at t=0s and dequeued at t=7s gives
        // 7000 ms, which is over the 5-second threshold, so a warning is logged, but the item is
        // still processed.
        var waitTime = DateTime.UtcNow - item.EnqueueTime;
        if (waitTime > TimeSpan.FromSeconds(5))
        {
            Log.Warning("Message waited {WaitTimeMs}ms in queue", waitTime.TotalMilliseconds);
        }

        // Dispatch is by the payload's runtime type; an unmatched type is only logged at Debug and
        // still counts as processed.
        switch (item.Message)
        {
            case LorroNex.Coordination.V1.PeerInfo peerInfo:
                await ProcessPeerUpdateAsync(peerInfo);
                break;

            case LorroNex.Client.Models.Config.NetworkConfig config:
                await ProcessConfigUpdateAsync(config);
                break;

            case OfflineMessage offlineMsg:
                await ProcessOfflineMessageAsync(offlineMsg);
                break;

            default:
                Log.Debug("Unknown message type: {Type}", item.Message.GetType().Name);
                break;
        }
    }

    /// <summary>
    /// Peer update - pass LorroNex.Coordination.V1.PeerInfo directly to event handler
    /// </summary>
    private Task ProcessPeerUpdateAsync(LorroNex.Coordination.V1.PeerInfo peerInfo)
    {
        Log.Information("Processing peer update: {NodeId}, Hostname={Hostname}, Status={Status}",
            peerInfo.NodeId, peerInfo.Hostname, peerInfo.Status);

        // Subscribers run synchronously on the processing loop, so a slow one delays every queued
        // item. A throwing subscriber stops any later subscribers, skips the status log and is
        // logged here.
        try
        {
            // Pass the Protobuf PeerInfo directly on the update event
            PeerUpdated?.Invoke(this, new PeerUpdateEventArgs { PeerInfo = peerInfo });

            // Log status changes
            if (peerInfo.Status == NodeStatus.Online)
            {
                Log.Information("Peer online: {NodeId} ({Hostname})", peerInfo.NodeId, peerInfo.Hostname);
            }
            else
            {
                // Every status other than Online is logged as offline.
                Log.Information("Peer offline: {NodeId} ({Hostname})", peerInfo.NodeId, peerInfo.Hostname);
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to process peer update: {NodeId}", peerInfo.NodeId);
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Configuration update
    /// </summary>
    private Task ProcessConfigUpdateAsync(LorroNex.Client.Models.Config.NetworkConfig config)
    {
        Log.Information("Processing configuration update: NetworkId={NetworkId}, Subnet={Subnet}",
            config.NetworkId, config.SubnetCidr);

        // Subscribers get the incoming NetworkConfig before it is merged, so reading
        // _config.Network from a handler still gives the previous values.
        try
        {
            // Trigger configuration update event
            ConfigUpdated?.Invoke(this, new ConfigUpdateEventArgs { Config = config });

            // Update configuration
            if (!string.IsNullOrEmpty(config.NetworkId))
            {
                _config.Network.NetworkId = config.NetworkId;
            }
            if (!string.IsNullOrEmpty(config.SubnetCidr))
            {
                _config.Network.SubnetCidr = config.SubnetCidr;
            }
            if (config.DnsServers != null && config.DnsServers.Count > 0)
            {
                // Clear then AddRange changes the existing list in place, so any code holding the
                // same list instance sees the new servers.
                _config.Network.DnsServers.Clear();
                _config.Network.DnsServers.AddRange(config.DnsServers);
            }

            Log.Information("Configuration update applied: NetworkId={NetworkId}", config.NetworkId);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to process configuration update");
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Process offline message
    /// </summary>
    private async Task ProcessOfflineMessageAsync(OfflineMessage message)
    {
        Log.Information("Processing offline message: {MessageId}, Type={Type}, Sender={Sender}",
            message.MessageId, message.MessageType, message.SenderNodeId);

        try
        {
            // Trigger offline message event
            OfflineMessageReceived?.Invoke(this, new OfflineMessageEventArgs { Message = message });

            // Acknowledge message processing
            if (_client.IsConnected)
            {
                // An ack is attempted only while connected. When disconnected nothing is sent, and
                // a failed ack is logged without retry.
                try
                {
                    // The ack is sent only after every subscriber has returned; if one throws, the
                    // outer catch logs it and no ack is sent.
                    await _client.AcknowledgeMessageAsync(new LorroNex.Coordination.V1.AcknowledgeMessageRequest
                    {
                        MessageId = message.MessageId
                    });
                    Log.Debug("Offline message acknowledged: {MessageId}", message.MessageId);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to acknowledge offline message: {MessageId}", message.MessageId);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to process offline message: {MessageId}", message.MessageId);
        }
    }

    /// <summary>
    /// Wait for processing to complete
    /// </summary>
    public async Task CompleteAsync(TimeSpan timeout)
    {
        // Completing the writer lets the loop finish the items already queued and then end, and
        // later TryEnqueue calls return false.
        _messageChannel.Writer.Complete();

        using var cts = new CancellationTokenSource(timeout);
        try
        {
            // The timeout cancels only this wait, not the loop, which keeps draining in the
            // background after the warning.
            await _processingTask.WaitAsync(cts.Token);
        }
        catch (OperationCanceledException)
        {
            Log.Warning("Timed out waiting for message processing to complete");
        }
    }

    /// <summary>
    /// Async disposal
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed)
            return;
        _disposed = true;

        // Cancelling before completing means queued items are abandoned rather than drained; call
        // CompleteAsync first to flush them.
        _cts.Cancel();
        _messageChannel.Writer.TryComplete();

        try
        {
            // A cancelled loop surfaces here as OperationCanceledException, and one still busy
            // after 5 seconds as TimeoutException. Both are logged as warnings and disposal
            // continues.
            await _processingTask.WaitAsync(TimeSpan.FromSeconds(5));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Error waiting for message processing task completion");
        }

        _cts.Dispose();

        Log.Information("Message processor disposed. Processed: {Processed}, Dropped: {Dropped}",
            ProcessedCount, DroppedCount);
    }
}
