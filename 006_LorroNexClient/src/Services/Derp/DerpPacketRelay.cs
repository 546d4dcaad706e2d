using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Serilog;

namespace LorroNex.Client.Services.Derp
{
    /// <summary>
    /// DERP Packet Relay Service
    /// Implements actual packet forwarding between WireGuard and DERP server
    /// </summary>
    public class DerpPacketRelay : IDisposable
    {
        /// <summary>
        /// Logger bound to this type so relay messages can be filtered by source context.
        /// </summary>
        private static readonly ILogger Log = Serilog.Log.ForContext<DerpPacketRelay>();

        /// <summary>
        /// Performs the actual DERP writes and raises inbound frames. It is required; the
        /// constructor rejects null.
        /// </summary>
        private readonly IDerpClient _derpClient;
        private CancellationTokenSource? _cts;
        /// <summary>
        /// volatile because SendPacket and the inbound handler read this flag on other threads than
        /// Start, Stop and Dispose. It gates both directions.
        /// </summary>
        private volatile bool _isRunning;
        /// <summary>
        /// Kept so StopAsync and Dispose can wait, at most 3 seconds, for the loop to end.
        /// </summary>
        private Task? _sendLoopTask;

        /// <summary>
        /// Event fired when a packet is received from a peer via DERP
        /// Parameters: sourcePeerPublicKey, packetData
        /// </summary>
        public event EventHandler<(string sourcePeerPublicKey, byte[] packetData)>? PacketReceived;

        /// <summary>
        /// Mapping of registered peer public keys
        /// </summary>
        private readonly ConcurrentDictionary<string, string> _peerPublicKeys = new(StringComparer.OrdinalIgnoreCase);

        // Peers that the DERP server has already reported as not connected ("peer gone" event).
        // Once a peer is in this set, we skip forwarding data packets to it for a cooldown period.
        // This prevents flooding the DERP server with packets for peers it will immediately drop.
        private readonly ConcurrentDictionary<string, DateTime> _gonePeers = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// A peer marked gone is skipped for 30 s. The first check after that removes the mark and
        /// sends resume. An inbound frame from the peer clears the mark sooner.
        /// </summary>
        private static readonly TimeSpan GonePeerCooldown = TimeSpan.FromSeconds(30);

        // Outbound packet queue. WireGuard's packet pump previously called
        // SendPacket synchronously, which awaited a WebSocket write per packet
        // — at high PPS this stalled the pump and caused Windows WinTun
        // backpressure on all outbound IP traffic. Encouraging the pump to
        // drop fast (and do the work here in a dedicated loop) fixes that.
        private Channel<(string PeerPublicKey, byte[] Packet)> _sendChannel =
            Channel.CreateBounded<(string, byte[])>(new BoundedChannelOptions(4096)
            {
                SingleReader = true,   // Only our send loop reads
                SingleWriter = false,  // Multiple peers can write concurrently
                FullMode = BoundedChannelFullMode.DropNewest
            });

        /// <summary>
        /// Initializes a new instance of the <see cref="DerpPacketRelay"/> class
        /// </summary>
        public DerpPacketRelay(IDerpClient derpClient)
        {
            _derpClient = derpClient ?? throw new ArgumentNullException(nameof(derpClient));
        }

        /// <summary>
        /// Gets a value indicating whether the relay is running
        /// </summary>
        public bool IsRunning => _isRunning;

        /// <summary>
        /// Starts the packet relay service
        /// </summary>
        public Task StartAsync(int localWireGuardPort)
        {
            // A second start only warns, so no second subscription or send loop is created.
            if (_isRunning)
            {
                Log.Warning("DERP packet relay is already running");
                return Task.CompletedTask;
            }

            try
            {
                // _isRunning is set before subscribing. Otherwise frames arriving right after the
                // subscription would fail the running check in the handler and be dropped.
                _cts = new CancellationTokenSource();
                // A previous stop completed the old channel, so each start gets a fresh queue.
                _sendChannel = Channel.CreateBounded<(string, byte[])>(new BoundedChannelOptions(4096)
                {
                    SingleReader = true,
                    SingleWriter = false,
                    FullMode = BoundedChannelFullMode.DropNewest
                });
                _isRunning = true;

                // Subscribe to DERP packet received event
                _derpClient.PacketReceived += OnDerpPacketReceived;

                // Start dedicated send loop so WG's packet pump never blocks on WS.
                _sendLoopTask = Task.Run(() => SendLoopAsync(_cts.Token));

                // No socket is opened here. The port only appears in this log line.
                Log.Information("DERP packet relay started (callback mode, port {Port})", localWireGuardPort);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to start DERP packet relay");
                // Logged and rethrown so the caller sees the start failure.
                throw;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Stops the packet relay service
        /// </summary>
        public async Task StopAsync()
        {
            // Stopping a relay that isn't running returns at once.
            if (!_isRunning)
                return;

            try
            {
                // Cleared first so SendPacket stops enqueuing and inbound frames stop being
                // forwarded while teardown runs.
                _isRunning = false;
                // Cancellation ends ReadAllAsync and any in-flight write, so packets still queued
                // are not sent.
                _cts?.Cancel();

                // Close the send channel before unsubscribing so SendLoop exits cleanly.
                _sendChannel.Writer.TryComplete();

                // Unsubscribe from DERP packet event
                _derpClient.PacketReceived -= OnDerpPacketReceived;

                // Wait briefly for the send loop to drain. A slow DERP WS must not
                // hang the caller during disconnect/shutdown, so cap the wait at 3s.
                if (_sendLoopTask != null)
                {
                    try
                    {
                        // On timeout WaitAsync only stops waiting. The loop keeps running until
                        // the cancellation reaches it.
                        await _sendLoopTask.WaitAsync(TimeSpan.FromSeconds(3));
                    }
                    catch (TimeoutException)
                    {
                        Log.Debug("[DERP-RELAY] Send loop did not complete within 3s during stop");
                    }
                    catch (OperationCanceledException)
                    {
                        // Expected when the send loop was cancelled.
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "[DERP-RELAY] Error waiting for send loop during stop");
                    }
                    finally
                    {
                        // Cleared even after a timeout, so a later stop does not wait on this task
                        // again.
                        _sendLoopTask = null;
                    }
                }

                Log.Information("DERP packet relay stopped");
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error stopping DERP packet relay");
            }
            finally
            {
                // Released in finally even if waiting failed. It is then nulled so later calls see
                // no token source.
                _cts?.Dispose();
                _cts = null;
            }
        }

        /// <summary>
        /// Register a peer's public key for packet routing
        /// </summary>
        public void RegisterPeer(string peerPublicKey)
        {
            // Null or empty keys are ignored silently. UnregisterPeer, MarkPeerGone and
            // ClearPeerGone use the same guard.
            if (string.IsNullOrEmpty(peerPublicKey))
                return;

            // Assignment makes re-registration a no-op. Keys compare ignoring case, so "AbC" and
            // "abc" are one entry.
            _peerPublicKeys[peerPublicKey] = peerPublicKey;
            // Logs at most the first 20 characters. Math.Min keeps Substring in range for shorter
            // keys, which are logged whole.
            Log.Debug("Registered peer {PublicKey} for DERP relay (total: {Count})",
                peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...",
                _peerPublicKeys.Count);
        }

        /// <summary>
        /// Unregister a peer's public key
        /// </summary>
        public void UnregisterPeer(string peerPublicKey)
        {
            if (string.IsNullOrEmpty(peerPublicKey))
                return;

            _peerPublicKeys.TryRemove(peerPublicKey, out _);
            Log.Debug("Unregistered peer {PublicKey} from DERP relay",
                peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...");
        }

        /// <summary>
        /// Mark a peer as unreachable via DERP (server reported peer gone).
        /// The peer will be skipped for packet sending during the cooldown period.
        /// This prevents flooding the DERP server with packets it will drop.
        /// </summary>
        public void MarkPeerGone(string peerPublicKey)
        {
            if (string.IsNullOrEmpty(peerPublicKey))
                return;

            // Marking an already-gone peer again restarts its 30 s window from now.
            _gonePeers[peerPublicKey] = DateTime.UtcNow;
            Log.Debug("Marked peer {PublicKey} as gone from DERP server (cooldown: {Cooldown}s)",
                peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...",
                GonePeerCooldown.TotalSeconds);
        }

        /// <summary>
        /// Clear the gone status for a peer (e.g., if it reconnects)
        /// </summary>
        public void ClearPeerGone(string peerPublicKey)
        {
            if (string.IsNullOrEmpty(peerPublicKey))
                return;

            _gonePeers.TryRemove(peerPublicKey, out _);
        }

        /// <summary>
        /// Check if a peer is marked as gone (within cooldown period)
        /// </summary>
        private bool IsPeerGone(string peerPublicKey)
        {
            // Peers never marked are never treated as gone.
            if (!_gonePeers.TryGetValue(peerPublicKey, out var goneTime))
                return false;

            // The comparison is strict. Marked at t=0, a send at t=30 s is still skipped, and one
            // at t=31 s removes the mark and proceeds.
            if (DateTime.UtcNow - goneTime > GonePeerCooldown)
            {
                // Cooldown expired, remove from gone list
                _gonePeers.TryRemove(peerPublicKey, out _);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Send a packet to a peer (fire-and-forget).
        /// Enqueues the packet and returns immediately so WG's packet pump
        /// never blocks on the DERP WebSocket write.
        /// </summary>
        public void SendPacket(string peerPublicKey, byte[] packet)
        {
            // Packets offered while stopped are discarded, not queued for a later start.
            if (!_isRunning)
                return;

            // Missing keys and null or empty packets are dropped without logging.
            if (string.IsNullOrEmpty(peerPublicKey) || packet == null || packet.Length == 0)
                return;

            // Skip if peer was marked as gone by DERP server (cooldown period)
            if (IsPeerGone(peerPublicKey))
            {
                Log.Debug("[DERP-RELAY] Skipping send to gone peer {PeerKey}",
                    peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...");
                return;
            }

            // Register if not known
            if (!_peerPublicKeys.ContainsKey(peerPublicKey))
            {
                // Any peer that is sent to becomes registered, even without a RegisterPeer call.
                _peerPublicKeys[peerPublicKey] = peerPublicKey;
            }

            // Try non-blocking enqueue. If the channel is full (should be rare
            // given the bounded capacity), the packet drops — WG overflow policy
            // is "DropNewest" so TCP retransmits cover any loss.
            if (!_sendChannel.Writer.TryWrite((peerPublicKey, packet)))
            {
                Log.Debug("[DERP-RELAY] Send channel full, dropping packet for {PeerKey}",
                    peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...");
            }
        }

        /// <summary>
        /// Asynchronous variant kept for backward compatibility.
        /// Delegates to the non-blocking fire-and-forget path so no caller
        /// will block on the underlying WebSocket write.
        /// </summary>
        public Task SendPacketAsync(string peerPublicKey, byte[] packet)
        {
            // The returned task is already complete. It does not mean the packet reached DERP.
            SendPacket(peerPublicKey, packet);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Dedicated loop that drains the outbound channel and writes packets
        /// to DERP. Runs on its own task so WG's read/write never blocks here.
        /// </summary>
        private async Task SendLoopAsync(CancellationToken cancellationToken)
        {
            try
            {
                // A single reader sends one packet at a time in queue order, so packets to one
                // peer keep their order. The loop ends when the writer is completed and the queue
                // is empty, or on cancellation.
                await foreach (var (peerPublicKey, packet) in _sendChannel.Reader
                    .ReadAllAsync(cancellationToken))
                {
                    try
                    {
                        await _derpClient.SendPacketAsync(peerPublicKey, packet, cancellationToken);
                    }
                    catch (OperationCanceledException)
                    {
                        // Cancellation or a disposed client ends the loop for good. Packets still
                        // queued are left unsent.
                        break;
                    }
                    catch (ObjectDisposedException)
                    {
                        break;
                    }
                    catch (Exception ex)
                    {
                        // Any other send failure loses only this packet. The loop moves on to the
                        // next.
                        Log.Debug(ex, "[DERP-RELAY] Failed to send packet via DERP to peer {PeerKey}",
                            peerPublicKey.Substring(0, Math.Min(20, peerPublicKey.Length)) + "...");
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Shutdown requested — normal path.
            }
            catch (Exception ex)
            {
                // After this the loop has exited. Nothing in this class starts it again.
                Log.Debug(ex, "[DERP-RELAY] Send loop exited with error");
            }
        }

        /// <summary>
        /// Event handler called when a packet is received from DERP
        /// Routes the packet to the packet received event for WireGuard interface
        /// </summary>
        private void OnDerpPacketReceived(object? sender, DerpPacketEventArgs e)
        {
            try
            {
                // Frames raised after stop are dropped. The handler can still run briefly, because
                // unsubscribing happens after _isRunning is cleared.
                if (!_isRunning)
                    return;

                // Only WireGuard and SignedData frames reach the tunnel. Other DERP frame types
                // are ignored here.
                if (e.PacketType != DerpPacketType.Data &&
                    e.PacketType != DerpPacketType.SignedData)
                {
                    return;
                }

                // Frames lacking a source key or data are dropped silently.
                if (e.SourcePublicKey != null && e.Data != null)
                {
                    // Peer is confirmed reachable - clear gone/failure status
                    // so future sends proceed normally
                    ClearPeerGone(e.SourcePublicKey);

                    Log.Debug("Received {PacketType} from DERP from {PeerKey}, size={Size}",
                        e.PacketType,
                        e.SourcePublicKey.Substring(0, Math.Min(20, e.SourcePublicKey.Length)) + "...",
                        e.Data.Length);

                    // Forward to packet received event
                    PacketReceived?.Invoke(this, (e.SourcePublicKey, e.Data));
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including those thrown by PacketReceived subscribers, end here and
                // do not propagate to the DERP client that raised the event.
                Log.Debug(ex, "Error processing incoming DERP packet");
            }
        }

        /// <summary>
        /// Dispose the packet relay service
        /// </summary>
        public void Dispose()
        {
            // When not running there is no loop or subscription to undo, so only the token source
            // is released.
            if (!_isRunning)
            {
                _cts?.Dispose();
                return;
            }

            try
            {
                _isRunning = false;
                // Same teardown order as StopAsync: stop accepting packets, cancel, complete the
                // channel, then unsubscribe.
                _cts?.Cancel();

                // Close the send channel so the send loop exits promptly.
                _sendChannel.Writer.TryComplete();

                // Unsubscribe from DERP packet event
                _derpClient.PacketReceived -= OnDerpPacketReceived;

                // Synchronous dispose can only poll so briefly — the async StopAsync
                // path is the real graceful path. Cap the wait at 3s so we never
                // stall the UI thread on teardown.
                _sendLoopTask?.Wait(TimeSpan.FromSeconds(3));
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error during DerpPacketRelay dispose cleanup");
            }
            finally
            {
                _cts?.Dispose();
            }
        }
    }
}
