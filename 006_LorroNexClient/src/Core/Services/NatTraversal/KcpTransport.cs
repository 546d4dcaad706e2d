using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Event arguments for received KCP packets.
/// </summary>
public class KcpPacketReceivedEventArgs : EventArgs
{
    /// <summary>
    /// Source endpoint of the packet.
    /// </summary>
    public IPEndPoint RemoteEndpoint { get; set; } = null!;
    
    /// <summary>
    /// Received data.
    /// </summary>
    public byte[] Data { get; set; } = Array.Empty<byte>();
}

/// <summary>
/// KCP session state for a remote peer.
/// </summary>
internal class KcpSession
{
    /// <summary>
    /// Connection/conversation ID.
    /// </summary>
    public int ConvId { get; set; }
    
    /// <summary>
    /// Remote endpoint.
    /// </summary>
    public IPEndPoint RemoteEndpoint { get; set; } = null!;
    
    /// <summary>
    /// Fragment buffer for reassembly.
    /// </summary>
    public Dictionary<uint, byte[]> Fragments { get; } = new();
    
    /// <summary>
    /// Sequence numbers of segments whose message was already delivered.
    /// </summary>
    public HashSet<uint> Delivered { get; } = new();
}

/// <summary>
/// KCP-style (Reliable UDP) transport implementation.
/// Provides reliability, fragmentation and congestion control.
/// </summary>
public class KcpTransport : IKcpTransport, IDisposable
{
    private UdpClient? _udpClient;
    private CancellationTokenSource? _cts;
    private readonly ILogger _logger;
    private bool _disposed;
    private bool _running;
    
    // KCP Protocol Constants
    private const int KcpHeaderSize = 28; // CONV(4) + CMD(1) + RSV(1) + SEQ(4) + LEN(4) + FRG_IDX(4) + FRG_CNT(4) + TS(4) + FLAGS(2)
    /// <summary>
    /// Payload per data packet is 1400 - 28 = 1372 bytes.
    /// </summary>
    private const int Mtu = 1400; // Standard MTU minus IP/UDP headers
    private const int MaxConvId = 100000;
    private const int MaxRetransmits = 5;
    private const int InitialRttMs = 200;
    private const int MinRttMs = 50;
    private const int MaxRttMs = 5000;
    private const int InitialCongestionWindow = 10;
    private const int MinCongestionWindow = 2;
    private const int MaxCongestionWindow = 1000;
    /// <summary>
    /// Pruning starts once a session remembers more than 32768 delivered sequences. It keeps only
    /// those within 16384 of the newest delivered one.
    /// </summary>
    private const int DeliveredWindow = 16384; // delivered sequences remembered per session
    
    // Reliability tracking
    private readonly ConcurrentDictionary<string, KcpSession> _sessions = new();
    /// <summary>
    /// Keyed by conversation id as a string. After each send it holds the next sequence SegmentData
    /// starts from.
    /// </summary>
    private readonly ConcurrentDictionary<string, long> _sequenceNumbers = new();
    /// <summary>
    /// Keys have the form "endpoint:convId:seq" and must match the string ProcessAck builds. The
    /// entry count is the in-flight total compared with the congestion window.
    /// </summary>
    private readonly ConcurrentDictionary<string, PendingPacket> _pendingAcks = new();
    private Timer? _retransmitTimer;
    private int _congestionWindow = InitialCongestionWindow;
    private double _smoothedRtt = InitialRttMs;
    private double _rttVariation = InitialRttMs / 4;
    private readonly object _congestionLock = new();
    
    // Statistics
    private long _packetsSent;
    private long _packetsReceived;
    private long _bytesSent;
    private long _bytesReceived;
    private long _packetsLost;
    private long _retransmits;

    /// <summary>
    /// Gets whether the transport is running.
    /// </summary>
    public bool IsRunning => _running;

    /// <summary>
    /// Event raised when a packet is received.
    /// </summary>
    public event EventHandler<KcpPacketReceivedEventArgs>? PacketReceived;

    /// <summary>
    /// Create a new KCP transport instance.
    /// </summary>
    public KcpTransport()
    {
        _logger = Log.ForContext<KcpTransport>();
    }

    /// <summary>
    /// Start the KCP transport on a local endpoint.
    /// </summary>
    /// <param name="localEndpoint">Local endpoint to bind to</param>
    /// <param name="cancellationToken">Cancellation token</param>
    public async Task StartAsync(IPEndPoint localEndpoint, CancellationToken cancellationToken = default)
    {
        // A second start while running does nothing, and the new endpoint is ignored.
        if (_running)
        {
            return;
        }

        _udpClient = new UdpClient(localEndpoint);
        _udpClient.Client.ReceiveBufferSize = 1024 * 1024; // 1MB buffer
        _udpClient.Client.SendBufferSize = 1024 * 1024;
        
        _cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        _running = true;
        
        // Start retransmit timer
        _retransmitTimer = new Timer(OnRetransmitCheck, null, TimeSpan.FromMilliseconds(100), TimeSpan.FromMilliseconds(100));
        
        // Start receive loop
        _ = ReceiveLoopAsync(_cts.Token);
        
        _logger.Information("KCP transport started on {Endpoint}", localEndpoint);
    }

    /// <summary>
    /// Stop the KCP transport.
    /// </summary>
    public void Stop()
    {
        if (!_running)
        {
            return;
        }

        _running = false;
        _retransmitTimer?.Dispose();
        _retransmitTimer = null;
        _cts?.Cancel();
        _udpClient?.Dispose();
        _udpClient = null;
        
        _logger.Information("KCP transport stopped");
    }

    /// <summary>
    /// Send data to a remote endpoint using KCP protocol with reliability.
    /// </summary>
    public async Task<int> SendAsync(IPEndPoint remoteEndpoint, byte[] data, CancellationToken cancellationToken = default)
    {
        if (!_running || _udpClient == null)
        {
            throw new InvalidOperationException("KCP transport is not running");
        }

        // One conversation id per remote endpoint, picked at random in [1, 99999] and kept as long
        // as the session entry exists.
        var convId = GetOrCreateConvId(remoteEndpoint);
        var packets = SegmentData(convId, data);
        var totalSent = 0;

        foreach (var packet in packets)
        {
            try
            {
                // Wait for congestion window to be available
                await WaitForCongestionWindowAsync(cancellationToken);
                
                var sent = await _udpClient.SendAsync(packet, packet.Length, remoteEndpoint);
                Interlocked.Increment(ref _packetsSent);
                Interlocked.Add(ref _bytesSent, sent);
                totalSent += sent;
                
                // Track for ACK and retransmit
                TrackPendingPacket(packet, remoteEndpoint);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, "Failed to send KCP packet to {Endpoint}", remoteEndpoint);
                // The remaining fragments are still sent, so the receiver can hold a message with
                // a gap.
                Interlocked.Increment(ref _packetsLost);
            }
        }

        return totalSent;
    }

    /// <summary>
    /// Get KCP transport statistics.
    /// </summary>
    public KcpTransportStatistics GetStatistics()
    {
        var (cwnd, rtt) = GetCongestionInfo();
        
        return new KcpTransportStatistics
        {
            PacketsSent = Interlocked.Read(ref _packetsSent),
            PacketsReceived = Interlocked.Read(ref _packetsReceived),
            BytesSent = Interlocked.Read(ref _bytesSent),
            BytesReceived = Interlocked.Read(ref _bytesReceived),
            PacketsLost = Interlocked.Read(ref _packetsLost),
            Retransmits = Interlocked.Read(ref _retransmits),
            CongestionWindow = cwnd,
            EstimatedRttMs = rtt
        };
    }

    #region Congestion Control

    /// <summary>
    /// Wait for congestion window to allow more data to be sent.
    /// </summary>
    private async Task WaitForCongestionWindowAsync(CancellationToken cancellationToken)
    {
        var maxWait = TimeSpan.FromSeconds(5);
        var startTime = DateTime.UtcNow;
        
        // After 5 seconds without a free slot the method returns anyway. The window delays a send
        // but never blocks it.
        while (DateTime.UtcNow - startTime < maxWait)
        {
            cancellationToken.ThrowIfCancellationRequested();
            
            lock (_congestionLock)
            {
                if (_pendingAcks.Count < _congestionWindow)
                {
                    return;
                }
            }
            
            await Task.Delay(10, cancellationToken);
        }
    }

    /// <summary>
    /// Track a pending packet for ACK tracking and retransmission.
    /// </summary>
    private void TrackPendingPacket(byte[] packet, IPEndPoint remoteEndpoint)
    {
        if (packet.Length < KcpHeaderSize)
        {
            return;
        }
        
        // Extract header fields from packet
        var seq = (uint)(packet[6] << 24 | packet[7] << 16 | packet[8] << 8 | packet[9]);
        var convId = packet[0] << 24 | packet[1] << 16 | packet[2] << 8 | packet[3];
        
        // convId comes back from the header just written, so this key matches the one ProcessAck
        // builds for the returning ACK.
        var packetId = $"{remoteEndpoint}:{convId}:{seq}";
        
        _pendingAcks[packetId] = new PendingPacket
        {
            Packet = packet,
            RemoteEndpoint = remoteEndpoint,
            SendTime = DateTime.UtcNow,
            RetransmitCount = 0,
            ConvId = convId,
            Seq = seq
        };
    }

    /// <summary>
    /// Timer callback to check for packets needing retransmit.
    /// </summary>
    private void OnRetransmitCheck(object? state)
    {
        if (!_running || _udpClient == null)
        {
            return;
        }

        var now = DateTime.UtcNow;
        var rtoMs = GetRtoMs();
        var packetsToRemove = new List<string>();

        // Enumerating a ConcurrentDictionary tolerates concurrent adds and removes. Removals are
        // collected and applied after the loop.
        foreach (var kvp in _pendingAcks)
        {
            var packet = kvp.Value;
            var elapsed = (now - packet.SendTime).TotalMilliseconds;
            
            if (elapsed > rtoMs)
            {
                // A packet is sent once plus up to 5 retransmits, for 6 transmissions in all,
                // before it is dropped and counted as lost.
                if (packet.RetransmitCount >= MaxRetransmits)
                {
                    // Max retransmits exceeded - mark as lost
                    packetsToRemove.Add(kvp.Key);
                    Interlocked.Increment(ref _packetsLost);
                    OnPacketLoss();
                }
                else
                {
                    // Retransmit
                    try
                    {
                        // System.Threading.Timer does not wait for a previous callback to finish.
                        // A tick that blocks here can run alongside the next one.
                        _udpClient.SendAsync(packet.Packet, packet.Packet.Length, packet.RemoteEndpoint).GetAwaiter().GetResult();
                        // SendTime is reset, so the next RTO is measured from this retransmit. Any
                        // later ACK also measures RTT from here.
                        packet.SendTime = now;
                        packet.RetransmitCount++;
                        Interlocked.Increment(ref _retransmits);
                        // Every retransmit halves the window, so several timeouts in one tick
                        // shrink it quickly toward 2.
                        OnRetransmitTimeout();
                    }
                    catch (Exception ex)
                    {
                        _logger.Debug(ex, "[KCP] Error during retransmit");
                    }
                }
            }
        }

        // Clean up lost packets
        foreach (var key in packetsToRemove)
        {
            _pendingAcks.TryRemove(key, out _);
        }
    }

    /// <summary>
    /// Process an ACK for a packet.
    /// </summary>
    private void ProcessAck(IPEndPoint remoteEndpoint, int convId, uint ackSeq)
    {
        var packetId = $"{remoteEndpoint}:{convId}:{ackSeq}";
        
        // Duplicate ACKs, and ACKs for packets already dropped as lost, find no entry and change
        // nothing.
        if (_pendingAcks.TryRemove(packetId, out var packet))
        {
            // Calculate RTT from this packet
            var elapsedMs = (DateTime.UtcNow - packet.SendTime).TotalMilliseconds;
            UpdateRtt(elapsedMs);
            OnAckReceived();
        }
    }

    /// <summary>
    /// Update RTT estimation using smoothed RTT algorithm.
    /// </summary>
    private void UpdateRtt(double measuredRtt)
    {
        lock (_congestionLock)
        {
            // RFC 6298: Smoothed RTT = (1 - alpha) * SRTT + alpha * RTT
            // Where alpha = 0.125
            _rttVariation = 0.75 * _rttVariation + 0.25 * Math.Abs(_smoothedRtt - measuredRtt);
            _smoothedRtt = 0.875 * _smoothedRtt + 0.125 * measuredRtt;
            
            // Clamp to valid range
            _smoothedRtt = Math.Clamp(_smoothedRtt, MinRttMs, MaxRttMs);
        }
    }

    /// <summary>
    /// Get current RTO (Retransmit Timeout) based on smoothed RTT.
    /// </summary>
    private double GetRtoMs()
    {
        lock (_congestionLock)
        {
            // RFC 6298: RTO = SRTT + 4*RTTVAR, clamped
            var rto = _smoothedRtt + 4 * _rttVariation;
            return Math.Clamp(rto, 100, 10000);
        }
    }

    /// <summary>
    /// Handle successful ACK - increase congestion window.
    /// </summary>
    private void OnAckReceived()
    {
        lock (_congestionLock)
        {
            // Additive increase after successful transmission
            _congestionWindow = Math.Min(_congestionWindow + 1, MaxCongestionWindow);
        }
    }

    /// <summary>
    /// Handle packet loss - multiplicative decrease.
    /// </summary>
    private void OnPacketLoss()
    {
        lock (_congestionLock)
        {
            // Multiplicative decrease to 50%
            _congestionWindow = Math.Max(_congestionWindow / 2, MinCongestionWindow);
        }
    }

    /// <summary>
    /// Handle retransmit timeout - reduce congestion window.
    /// </summary>
    private void OnRetransmitTimeout()
    {
        lock (_congestionLock)
        {
            // Reduce window on timeout (could indicate network congestion)
            _congestionWindow = Math.Max(_congestionWindow / 2, MinCongestionWindow);
        }
    }

    /// <summary>
    /// Get current congestion control information.
    /// </summary>
    private (int cwnd, double rttMs) GetCongestionInfo()
    {
        lock (_congestionLock)
        {
            return (_congestionWindow, _smoothedRtt);
        }
    }

    #endregion

    private async Task ReceiveLoopAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested && _udpClient != null)
        {
            try
            {
                // WaitAsync lets cancellation end a receive that would otherwise wait forever.
                // Disposing the client in Stop surfaces as ObjectDisposedException.
                var result = await _udpClient.ReceiveAsync().WaitAsync(cancellationToken);
                Interlocked.Increment(ref _packetsReceived);
                Interlocked.Add(ref _bytesReceived, result.Buffer.Length);
                
                // Check if this is an ACK packet (cmd=130)
                if (result.Buffer.Length >= 12 && result.Buffer[4] == 130)
                {
                    ProcessAckPacket(result.Buffer, result.RemoteEndPoint);
                    continue; // Don't forward ACK packets to application layer
                }
                
                // Process KCP packet and reassemble fragments
                var processed = ProcessIncomingPacket(result.Buffer, result.RemoteEndPoint);
                
                if (processed != null)
                {
                    // The handler runs on the receive loop. An exception it throws is caught below
                    // and logged, and receiving continues.
                    PacketReceived?.Invoke(this, new KcpPacketReceivedEventArgs
                    {
                        RemoteEndpoint = result.RemoteEndPoint,
                        Data = processed
                    });
                }
            }
            catch (OperationCanceledException)
            {
                break;
            }
            catch (ObjectDisposedException)
            {
                break;
            }
            catch (Exception ex)
            {
                _logger.Debug(ex, "KCP receive error");
            }
        }
    }

    /// <summary>
    /// Process an incoming ACK packet.
    /// </summary>
    private void ProcessAckPacket(byte[] buffer, IPEndPoint remoteEndpoint)
    {
        if (buffer.Length < 12)
        {
            return;
        }
        
        // ACK packet: CONV(4) + CMD(1) + RSV(1) + ACK_SEQ(4) + OPT(2)
        var convId = buffer[0] << 24 | buffer[1] << 16 | buffer[2] << 8 | buffer[3];
        var ackSeq = (uint)(buffer[6] << 24 | buffer[7] << 16 | buffer[8] << 8 | buffer[9]);
        
        ProcessAck(remoteEndpoint, convId, ackSeq);
    }

    /// <summary>
    /// Send an ACK packet for a received segment.
    /// </summary>
    private void SendAck(IPEndPoint remoteEndpoint, int convId, uint seq)
    {
        if (_udpClient == null)
        {
            return;
        }
        
        // Layout matches what ProcessAckPacket reads: conv at bytes 0-3, command at 4,
        // acknowledged seq at 6-9.
        var ackPacket = new byte[12];
        
        // Conversation ID
        ackPacket[0] = (byte)(convId >> 24);
        ackPacket[1] = (byte)(convId >> 16);
        ackPacket[2] = (byte)(convId >> 8);
        ackPacket[3] = (byte)convId;
        
        // CMD = ACK
        ackPacket[4] = 130;
        ackPacket[5] = 0;
        
        // ACK_SEQ (the sequence being acknowledged)
        ackPacket[6] = (byte)(seq >> 24);
        ackPacket[7] = (byte)(seq >> 16);
        ackPacket[8] = (byte)(seq >> 8);
        ackPacket[9] = (byte)seq;
        
        // Options (empty)
        ackPacket[^2] = 0;
        ackPacket[^1] = 0;
        
        try
        {
            _udpClient.SendAsync(ackPacket, ackPacket.Length, remoteEndpoint).GetAwaiter().GetResult();
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[KCP] Error sending ACK to {Endpoint}", remoteEndpoint);
        }
    }

    private int GetOrCreateConvId(IPEndPoint endpoint)
    {
        // Keyed by endpoint alone, while incoming sessions use "endpoint:convId". Both kinds share
        // _sessions without their keys colliding.
        var key = endpoint.ToString();
        var session = _sessions.GetOrAdd(key, _ => new KcpSession
        {
            ConvId = Random.Shared.Next(1, MaxConvId),
            RemoteEndpoint = endpoint
        });
        return session.ConvId;
    }

    private List<byte[]> SegmentData(int convId, byte[] data)
    {
        // A 3000-byte message becomes 3 fragments of 1372, 1372 and 256 bytes. Empty data yields
        // no packets, and SendAsync returns 0.
        var mtu = Mtu - KcpHeaderSize;
        var packets = new List<byte[]>();
        var fragmentCount = (data.Length + mtu - 1) / mtu;
        
        var seq = (int)_sequenceNumbers.AddOrUpdate(convId.ToString(), _ => 0, (_, v) => v + 1);
        
        int offset = 0;
        while (offset < data.Length)
        {
            var fragmentSize = Math.Min(mtu, data.Length - offset);
            var packet = new byte[KcpHeaderSize + fragmentSize];
            
            // The offset always advances by a whole payload size, so offset / mtu is the fragment
            // index.
            WriteKcpHeader(packet, convId, (uint)seq, (uint)(offset / mtu), (uint)fragmentCount, data.Length);
            Buffer.BlockCopy(data, offset, packet, KcpHeaderSize, fragmentSize);
            packets.Add(packet);
            
            seq++;
            offset += mtu;
        }
        
        _sequenceNumbers[convId.ToString()] = seq;
        return packets;
    }

    private void WriteKcpHeader(byte[] packet, int convId, uint seq, uint fragmentIndex, uint fragmentCount, int totalSize)
    {
        // Conversation ID (bytes 0-3)
        packet[0] = (byte)(convId >> 24);
        packet[1] = (byte)(convId >> 16);
        packet[2] = (byte)(convId >> 8);
        packet[3] = (byte)convId;
        
        // CMD = DATA (byte 4), reserved (byte 5)
        packet[4] = 129;
        packet[5] = 0;
        
        // SEQ (bytes 6-9)
        packet[6] = (byte)(seq >> 24);
        packet[7] = (byte)(seq >> 16);
        packet[8] = (byte)(seq >> 8);
        packet[9] = (byte)seq;
        
        // Total message size (bytes 10-13)
        packet[10] = (byte)(totalSize >> 24);
        packet[11] = (byte)(totalSize >> 16);
        packet[12] = (byte)(totalSize >> 8);
        packet[13] = (byte)totalSize;
        
        // Fragment index (bytes 14-17)
        packet[14] = (byte)(fragmentIndex >> 24);
        packet[15] = (byte)(fragmentIndex >> 16);
        packet[16] = (byte)(fragmentIndex >> 8);
        packet[17] = (byte)fragmentIndex;
        
        // Fragment count (bytes 18-21)
        packet[18] = (byte)(fragmentCount >> 24);
        packet[19] = (byte)(fragmentCount >> 16);
        packet[20] = (byte)(fragmentCount >> 8);
        packet[21] = (byte)fragmentCount;
        
        // Timestamp (not used, but reserve)
        var ts = (uint)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        packet[22] = (byte)(ts >> 24);
        packet[23] = (byte)(ts >> 16);
        packet[24] = (byte)(ts >> 8);
        packet[25] = (byte)ts;
        
        // Flags (byte 26) and Aux (byte 27)
        packet[26] = 0;
        packet[27] = 0;
    }

    private byte[]? ProcessIncomingPacket(byte[] buffer, IPEndPoint remoteEndpoint)
    {
        if (buffer.Length < KcpHeaderSize)
        {
            return null;
        }
        
        // Extract convId
        var convId = (buffer[0] << 24) | (buffer[1] << 16) | (buffer[2] << 8) | buffer[3];
        var seq = (uint)(buffer[6] << 24 | buffer[7] << 16 | buffer[8] << 8 | buffer[9]);
        
        // Extract fragment info
        var totalLength = (buffer[10] << 24) | (buffer[11] << 16) | (buffer[12] << 8) | buffer[13];
        var fragmentIndex = (uint)((buffer[14] << 24) | (buffer[15] << 16) | (buffer[16] << 8) | buffer[17]);
        var fragmentCount = (uint)((buffer[18] << 24) | (buffer[19] << 16) | (buffer[20] << 8) | buffer[21]);
        
        // Header must describe a segmentation that SegmentData could have produced
        var maxPayload = Mtu - KcpHeaderSize;
        // Rejects anything SegmentData could not have written. For example, a totalLength of 3000
        // requires fragmentCount 3 and at most 1372 payload bytes.
        if (totalLength <= 0 ||
            buffer.Length - KcpHeaderSize > maxPayload ||
            fragmentCount != (uint)((totalLength + (long)maxPayload - 1) / maxPayload) ||
            fragmentIndex >= fragmentCount)
        {
            return null;
        }
        
        // Send ACK for this segment
        SendAck(remoteEndpoint, convId, seq);
        
        // Extract payload (skip header)
        var payload = new byte[buffer.Length - KcpHeaderSize];
        Buffer.BlockCopy(buffer, KcpHeaderSize, payload, 0, payload.Length);
        
        // Get or create session
        var sessionKey = $"{remoteEndpoint}:{convId}";
        var session = _sessions.GetOrAdd(sessionKey, _ => new KcpSession
        {
            ConvId = convId,
            RemoteEndpoint = remoteEndpoint
        });
        
        lock (session)
        {
            // Segment belongs to a message that was already delivered
            if (session.Delivered.Contains(seq))
            {
                return null;
            }
            
            // Store fragment keyed by its sequence number
            session.Fragments[seq] = payload;
            // This relies on the fragments of one message having consecutive sequence numbers, as
            // SegmentData assigns them. Unsigned arithmetic wraps.
            var firstSeq = seq - fragmentIndex;
            
            // Check if we have all fragments
            if (session.Fragments.Count >= fragmentCount && fragmentCount > 0)
            {
                // Reassemble
                var result = new byte[totalLength];
                int offset = 0;
                
                for (uint i = 0; i < fragmentCount; i++)
                {
                    if (!session.Fragments.TryGetValue(firstSeq + i, out var fragment))
                    {
                        return null; // Missing fragment
                    }
                    
                    // Bounds the copy to the declared length. For 3000 bytes the last copy is 256.
                    var copySize = Math.Min(fragment.Length, totalLength - offset);
                    Buffer.BlockCopy(fragment, 0, result, offset, copySize);
                    offset += copySize;
                }
                
                for (uint i = 0; i < fragmentCount; i++)
                {
                    session.Fragments.Remove(firstSeq + i);
                    session.Delivered.Add(firstSeq + i);
                }
                
                // Forget sequences (and fragments of messages never completed) far behind this
                // one, so the records of a long session stay bounded
                if (session.Delivered.Count > 2 * DeliveredWindow)
                {
                    // The int cast of the unsigned difference survives wraparound. Sequences ahead
                    // of seq give negative values and are kept.
                    session.Delivered.RemoveWhere(s => (int)(seq - s) > DeliveredWindow);
                    foreach (var stale in session.Fragments.Keys.Where(s => (int)(seq - s) > DeliveredWindow).ToList())
                    {
                        session.Fragments.Remove(stale);
                    }
                }
                return result;
            }
        }
        
        return null; // Waiting for more fragments
    }

    public void Dispose()
    {
        if (_disposed)
        {
            return;
        }
        
        _disposed = true;
        // Dispose is idempotent. Stop runs before the maps are cleared.
        Stop();
        _sessions.Clear();
        _pendingAcks.Clear();
    }
}
