using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Channels;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// High-throughput userspace packet router that bridges between the WireGuard tunnel and the local machine.
///
/// Architecture:
/// - Incoming packets from peers are parsed and forwarded to the appropriate local connection
/// - Outgoing packets from local apps are captured, encapsulated, and sent to the peer
/// - TCP connections are proxied through a userspace TCP stack
/// - UDP datagrams are relayed through per-flow sessions
/// </summary>
public class UserspaceForwarder : IDisposable
{
    // LorroNex uses 100.100.0.0/16 CGNAT space
    // Userspace forwarder uses IP DESTINATION to decide whether to handle a packet,
    // NOT to set the virtual source IP.
    // However, some apps (e.g., nvidia-smi) check their own source IP binding when
    // connecting, using a raw socket to discover their IP, then binding a socket to it.
    // To support this, we respond to connections with source = the original destination
    // IP (e.g., actual router IP 192.168.1.115) rather than the virtual 100.100.x.x.
    // This way, when the app receives a packet with source 192.168.1.115 (matching its
    // observed local IP), it accepts the response.
    private static readonly byte[] LorroNexPrefix = { 100, 100 }; // 100.100.0.0/16 - destination filter only

    // Tunnel MTU — must match the WireGuard interface MTU to prevent fragmentation
    private const int TunnelMtu = 1280;
    // Maximum TCP segment size derived from the tunnel MTU
    // IP header (20) + TCP header (20) = 40 overhead
    // 1280 - 40 = 1240
    private const int MaxTcpSegmentSize = 1240;

    private readonly ConcurrentDictionary<string, TcpProxyConnection> _tcpConnections = new();
    private readonly ConcurrentDictionary<string, UdpProxySession> _udpSessions = new();
    private Action<byte[], byte[]>? _sendPacketToPeer; // (peerPublicKey, ipPacket)
    private bool _running;
    private CancellationTokenSource? _cts;
    private Timer? _cleanupTimer;
    private long _tcpConnectionsCreated;
    private long _udpSessionsCreated;
    private long _packetsHandled;
    private long _packetsForwarded;
    private int _nextIpId;
    private Channel<(byte[] Packet, byte[] PeerPublicKey)>? _packetChannel;
    private Task? _processingTask;

    /// <summary>
    /// Start the userspace forwarder.
    /// </summary>
    /// <param name="sendPacketToPeer">Callback to send an IP packet to a peer (peerPublicKey, ipPacket)</param>
    public void Start(Action<byte[], byte[]> sendPacketToPeer)
    {
        if (_running)
        {
            Log.Warning("UserspaceForwarder already running, ignoring Start()");
            return;
        }

        _sendPacketToPeer = sendPacketToPeer;
        _running = true;
        _cts = new CancellationTokenSource();

        // Initialize IP identification with random starting value to avoid collisions
        // across multiple forwarder instances (e.g., after reconnection)
        _nextIpId = Random.Shared.Next(1, 65535);

        // Initialize the packet processing channel
        _packetChannel = Channel.CreateBounded<(byte[] Packet, byte[] PeerPublicKey)>(
            new BoundedChannelOptions(8192)
            {
                SingleWriter = false,
                SingleReader = true,
                FullMode = BoundedChannelFullMode.DropOldest
            });

        // Start the background packet processing task
        _processingTask = Task.Run(() => ProcessPacketChannelAsync(_cts.Token));

        // The sweep runs every 30 seconds, first 30 seconds after start.
        _cleanupTimer = new Timer(_ => CleanupStaleConnections(), null,
            TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(30));

        Log.Information("UserspaceForwarder started");
    }

    /// <summary>
    /// Stop the userspace forwarder and clean up all connections.
    /// </summary>
    public void Stop()
    {
        if (!_running) return;

        // Clearing _running first stops HandlePacketFromPeer from enqueueing while shutdown
        // proceeds.
        _running = false;

        // Stop the packet processing channel
        _packetChannel?.Writer.TryComplete();
        // Completing the writer lets the reader drain what is already queued. The wait allows up
        // to 5 seconds for that before cancellation aborts the loop.
        if (_processingTask != null)
        {
            try { _processingTask.Wait(TimeSpan.FromSeconds(5)); } catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error waiting for processing task during stop"); }
        }

        // Cancellation comes after the wait so that queued packets are processed instead of
        // discarded, unless the wait timed out.
        _cts?.Cancel();

        // Close all TCP proxy connections
        foreach (var kvp in _tcpConnections)
        {
            try { kvp.Value.Dispose(); } catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error disposing TCP connection during stop"); }
        }
        _tcpConnections.Clear();

        // Close all UDP proxy sessions
        foreach (var kvp in _udpSessions)
        {
            try { kvp.Value.Dispose(); } catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error disposing UDP session during stop"); }
        }
        _udpSessions.Clear();

        _cleanupTimer?.Dispose();
        _cleanupTimer = null;

        Log.Information("UserspaceForwarder stopped. Stats: {TcpConns} TCP, {UdpSessions} UDP, {PacketsIn} packets in, {PacketsOut} packets out",
            Interlocked.Read(ref _tcpConnectionsCreated), Interlocked.Read(ref _udpSessionsCreated),
            Interlocked.Read(ref _packetsHandled), Interlocked.Read(ref _packetsForwarded));
    }

    /// <summary>
    /// Called by the WireGuard layer when a decrypted IP packet arrives from a peer.
    /// This is the main entry point for incoming traffic.
    /// </summary>
    /// <param name="packet">The raw IP packet bytes</param>
    /// <param name="peerPublicKey">The public key of the sending peer</param>
    public void HandlePacketFromPeer(byte[] packet, byte[] peerPublicKey)
    {
        // Anything shorter than a minimal IPv4 header is rejected before queuing, so the header
        // reads below stay inside the array.
        if (!_running || packet == null || packet.Length < 20)
            return;

        // Route packets to the channel for background processing.
        // TryWrite is non-blocking — if the channel is full, the oldest packet is dropped.
        if (_packetChannel != null && _packetChannel.Writer.TryWrite((packet, peerPublicKey)))
        {
            Interlocked.Increment(ref _packetsHandled);
        }
    }

    /// <summary>
    /// Background processing loop that continuously reads packets from the channel
    /// and processes them.
    /// </summary>
    private async Task ProcessPacketChannelAsync(CancellationToken cancellationToken)
    {
        if (_packetChannel == null) return;

        try
        {
            await foreach (var (packet, peerPublicKey) in _packetChannel.Reader.ReadAllAsync(cancellationToken))
            {
                try
                {
                    // Each packet is caught separately, so one malformed packet cannot end the
                    // processing loop.
                    ProcessPacketInternal(packet, peerPublicKey);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Error processing packet from channel");
                }
            }
        }
        catch (OperationCanceledException)
        {
            // Normal shutdown
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Packet channel processing loop error");
        }
    }

    /// <summary>
    /// Internal packet processing logic, called by the background processing task.
    /// </summary>
    private void ProcessPacketInternal(byte[] packet, byte[] peerPublicKey)
    {
        // Parse IPv4 header
        int version = (packet[0] >> 4) & 0xF;
        if (version != 4) return; // Only support IPv4 for now

        // IHL counts 32-bit words. For example, 5 gives 20 bytes and 15 gives 60.
        int headerLen = (packet[0] & 0xF) * 4;
        if (packet.Length < headerLen) return;

        byte protocol = packet[9];
        var srcIpBytes = new byte[4];
        var dstIpBytes = new byte[4];
        Buffer.BlockCopy(packet, 12, srcIpBytes, 0, 4);
        Buffer.BlockCopy(packet, 16, dstIpBytes, 0, 4);

        // Packets destined for our own virtual network are not forwarded here
        if (IsLorroNexIp(dstIpBytes))
        {
            return;
        }

        // Drop packets from unspecified source IP (0.0.0.0)
        // These are malformed packets and are not valid for establishing proxy connections
        if (srcIpBytes[0] == 0 && srcIpBytes[1] == 0 && srcIpBytes[2] == 0 && srcIpBytes[3] == 0)
        {
            return;
        }

        // Suppress LOOPBACK bounce - if packet destination is in 127.0.0.0/8,
        // drop it rather than trying to connect to localhost.
        if (dstIpBytes[0] == 127)
        {
            // Loopback bounce - drop it silently
            return;
        }

        // Check for unspecified destination IP (0.0.0.0) - malformed packet, drop silently
        if ((dstIpBytes[0] | dstIpBytes[1] | dstIpBytes[2] | dstIpBytes[3]) == 0)
        {
            return;
        }

        var srcIp = new IPAddress(srcIpBytes);
        var dstIp = new IPAddress(dstIpBytes);

        // Dispatch by protocol
        switch (protocol)
        {
            case 6: // TCP
                HandleTcpPacket(packet, headerLen, srcIpBytes, dstIpBytes, srcIp, dstIp, peerPublicKey);
                break;
            case 17: // UDP
                HandleUdpPacket(packet, headerLen, srcIpBytes, dstIpBytes, srcIp, dstIp, peerPublicKey);
                break;
            case 1: // ICMP
                HandleIcmpPacket(packet, headerLen, srcIpBytes, dstIpBytes, srcIp, dstIp, peerPublicKey);
                break;
        }
    }

    /// <summary>
    /// Handle an incoming TCP packet from a peer.
    /// </summary>
    private void HandleTcpPacket(byte[] packet, int ipHeaderLength, byte[] srcIpBytes, byte[] dstIpBytes,
        IPAddress srcIp, IPAddress dstIp, byte[] peerPublicKey)
    {
        // The fixed TCP header is 20 bytes. Options, if any, extend it to dataOffset.
        if (packet.Length < ipHeaderLength + 20) return; // Need at least TCP header (20 bytes)

        ushort srcPort = (ushort)((packet[ipHeaderLength] << 8) | packet[ipHeaderLength + 1]);
        ushort dstPort = (ushort)((packet[ipHeaderLength + 2] << 8) | packet[ipHeaderLength + 3]);
        uint seqNum = ReadUInt32BE(packet, ipHeaderLength + 4);
        uint ackNum = ReadUInt32BE(packet, ipHeaderLength + 8);
        // The data offset counts 32-bit words. For example, 8 means a 32-byte header with 12 bytes
        // of options.
        int dataOffset = ((packet[ipHeaderLength + 12] >> 4) & 0xF) * 4;
        byte flags = packet[ipHeaderLength + 13];
        ushort windowSize = ReadUInt16BE(packet, ipHeaderLength + 14);

        // Connection key: srcIp:srcPort -> dstIp:dstPort
        string connKey = $"{srcIp}:{srcPort}->{dstIp}:{dstPort}";

        // The flag bits are FIN=0x01, SYN=0x02, RST=0x04 and ACK=0x10.
        bool isSyn = (flags & 0x02) != 0;
        bool isAck = (flags & 0x10) != 0;
        bool isFin = (flags & 0x01) != 0;
        bool isRst = (flags & 0x04) != 0;

        // SYN without ACK = new connection
        if (isSyn && !isAck)
        {
            // Check if this is a retransmitted SYN for an existing connection
            if (_tcpConnections.TryGetValue(connKey, out var existingConn))
            {
                // Retransmitted SYN - resend SYN-ACK with same parameters
                Log.Debug("UserspaceForwarder: retransmitted SYN for {Key}, resending SYN-ACK", connKey);
                existingConn.ResendSynAck();
                return;
            }

            // Parse peer's window scale option from SYN packet (RFC 7323)
            byte peerWindowScale = 0;
            bool peerHasWindowScale = false;
            if (dataOffset > 20)  // Header longer than minimum 20 bytes = has options
            {
                int optionsLength = dataOffset - 20;  // 20 = minimum TCP header size
                peerHasWindowScale = TryParseWindowScaleOption(packet, ipHeaderLength + 20, optionsLength, out peerWindowScale);
            }

            Log.Debug("UserspaceForwarder: new TCP SYN {Src}:{SrcPort}->{Dst}:{DstPort} seq={Seq} winScale={WinScale} hasWinScale={HasWinScale}",
                srcIp, srcPort, dstIp, dstPort, seqNum, peerWindowScale, peerHasWindowScale);

            // Create a new proxy connection
            var conn = new TcpProxyConnection(srcIpBytes, dstIpBytes, srcPort, dstPort,
                peerPublicKey, seqNum, windowSize, peerHasWindowScale, peerWindowScale, this);
            if (_tcpConnections.TryAdd(connKey, conn))
            {
                Interlocked.Increment(ref _tcpConnectionsCreated);
                // Start runs only for the instance that was actually stored in the table.
                conn.Start(); // Completes SYN-ACK synchronously, kicks off outbound connect async
            }
        }
        else
        {
            // Existing connection handling
            if (isRst)
            {
                // A RST is honoured only if its sequence falls inside the peer's window. One
                // outside the window leaves the connection untouched.
                if (_tcpConnections.TryGetValue(connKey, out var conn) && conn.IsSeqInWindow(seqNum))
                {
                    conn.HandleRst();
                    // Removal follows HandleRst, so the connection is closed before it leaves the
                    // table.
                    _tcpConnections.TryRemove(connKey, out _);
                }
            }
            else if (isFin)
            {
                if (_tcpConnections.TryGetValue(connKey, out var conn))
                {
                    // Deliver any data carried together with the FIN before handling the FIN itself
                    int payloadStart = ipHeaderLength + dataOffset;
                    // If the data offset runs past the end of the packet, the payload length is 0
                    // rather than negative.
                    int payloadLen = Math.Max(packet.Length - payloadStart, 0);
                    var payload = payloadLen > 0 ? new byte[payloadLen] : Array.Empty<byte>();
                    if (payloadLen > 0)
                        Buffer.BlockCopy(packet, payloadStart, payload, 0, payloadLen);
                    // The payload is delivered first so that _peerSeqNumNext has advanced before
                    // HandleFin compares the FIN's sequence against it. This call also counts as
                    // the client's handshake ACK if none has been seen yet.
                    conn.HandleAck(seqNum, ackNum, windowSize, payload);
                    // A FIN's sequence number comes after any data carried in the same segment.
                    // For example, seq=5000 with 300 payload bytes puts the FIN at 5300.
                    conn.HandleFin(seqNum + (uint)payloadLen, ackNum, windowSize);
                    // The connection is removed now only if both FINs have been exchanged.
                    // Otherwise it stays until its own FIN goes out or cleanup removes it.
                    if (conn.IsClosed) _tcpConnections.TryRemove(connKey, out _);
                }
            }
            else if (isAck)
            {
                // Extract payload if present
                int payloadStart = ipHeaderLength + dataOffset;
                int payloadLen = packet.Length - payloadStart;
                byte[] payload;
                // A negative length from an oversized data offset also lands here and means no
                // payload.
                if (payloadLen > 0)
                {
                    payload = new byte[payloadLen];
                    Buffer.BlockCopy(packet, payloadStart, payload, 0, payloadLen);
                }
                else
                {
                    payload = Array.Empty<byte>();
                }

                if (_tcpConnections.TryGetValue(connKey, out var conn))
                    conn.HandleAck(seqNum, ackNum, windowSize, payload);
            }
        }
    }

    /// <summary>
    /// Parse the Window Scale option from TCP options (kind=3, length=3, RFC 7323).
    /// </summary>
    private static bool TryParseWindowScaleOption(byte[] packet, int optionsOffset, int optionsLength, out byte windowScale)
    {
        windowScale = 0;
        int pos = optionsOffset;
        int optionsEnd = optionsOffset + optionsLength;

        // Scanning stops when fewer than two bytes remain, since every option other than NOP and
        // End needs a kind and a length byte.
        while (pos < optionsEnd - 1)
        {
            byte kind = packet[pos];
            if (kind == 0) // End of option list
                break;
            if (kind == 1) // No operation (NOP, single byte)
            {
                pos++;
                continue;
            }

            // Read option length (byte at pos+1), need at least 2 bytes for kind+length
            if (pos + 1 >= optionsEnd) break;
            byte optionLen = packet[pos + 1];
            // A length below 2 would never advance pos, and one running past the options area
            // would read outside it. Both stop the scan.
            if (optionLen < 2 || pos + optionLen > optionsEnd) break;

            if (kind == 3 && optionLen == 3) // Window Scale option
            {
                // For a length-3 option this check is already covered by the bound above. The
                // shift byte sits at pos+2.
                if (pos + 2 < optionsEnd)
                {
                    windowScale = packet[pos + 2];
                    return true;
                }
            }

            pos += optionLen;
        }

        return false;
    }

    /// <summary>
    /// Handle an incoming UDP packet from a peer.
    /// </summary>
    private void HandleUdpPacket(byte[] packet, int ipHeaderLength, byte[] srcIpBytes, byte[] dstIpBytes,
        IPAddress srcIp, IPAddress dstIp, byte[] peerPublicKey)
    {
        if (packet.Length < ipHeaderLength + 8) return; // Need at least UDP header

        ushort srcPort = ReadUInt16BE(packet, ipHeaderLength);
        ushort dstPort = ReadUInt16BE(packet, ipHeaderLength + 2);
        ushort length = ReadUInt16BE(packet, ipHeaderLength + 4);

        int payloadStart = ipHeaderLength + 8;
        // The UDP length field includes the 8-byte header, and the result is capped at the bytes
        // actually present. Zero-length datagrams are therefore dropped, as in length=8 giving 0.
        int payloadLen = Math.Min(length - 8, packet.Length - payloadStart);
        if (payloadLen <= 0) return;

        byte[] payload = new byte[payloadLen];
        Buffer.BlockCopy(packet, payloadStart, payload, 0, payloadLen);

        string sessionKey = $"{srcIp}:{srcPort}->{dstIp}:{dstPort}";

        if (!_udpSessions.TryGetValue(sessionKey, out var session))
        {
            Log.Debug("UserspaceForwarder: new UDP session {Src}:{SrcPort}->{Dst}:{DstPort}",
                srcIp, srcPort, dstIp, dstPort);

            session = new UdpProxySession(srcIpBytes, dstIpBytes, srcPort, dstPort,
                peerPublicKey, this);
            // Only a session stored in the table is counted. The datagram is sent through the
            // session either way.
            if (_udpSessions.TryAdd(sessionKey, session))
                Interlocked.Increment(ref _udpSessionsCreated);
        }

        session.SendToDestination(payload);
    }

    /// <summary>
    /// Handle an incoming ICMP packet from a peer.
    /// For ICMP Echo Requests (pings), performs an actual network ping to the destination.
    /// Returns an ICMP Echo Reply to the peer if the destination answers.
    /// </summary>
    private void HandleIcmpPacket(byte[] packet, int ipHeaderLength, byte[] srcIpBytes, byte[] dstIpBytes,
        IPAddress srcIp, IPAddress dstIp, byte[] peerPublicKey)
    {
        if (packet.Length < ipHeaderLength + 8) return; // Need at least ICMP header (8 bytes)

        byte icmpType = packet[ipHeaderLength];
        byte icmpCode = packet[ipHeaderLength + 1];

        // ICMP Echo Request (ping): type=8, code=0
        if (icmpType == 8 && icmpCode == 0)
        {
            ushort identifier = ReadUInt16BE(packet, ipHeaderLength + 4);
            ushort sequence = ReadUInt16BE(packet, ipHeaderLength + 6);

            // Copy payload from incoming packet
            int payloadStart = ipHeaderLength + 8;
            int payloadLen = packet.Length - payloadStart;
            var payload = payloadLen > 0 ? new byte[payloadLen] : Array.Empty<byte>();
            if (payloadLen > 0)
                Buffer.BlockCopy(packet, payloadStart, payload, 0, payloadLen);

            Log.Debug("UserspaceForwarder: ICMP Echo Request {Src}->{Dst} id={Id} seq={Seq} len={Len}",
                srcIp, dstIp, identifier, sequence, payload.Length);

            // Perform actual network ping asynchronously — do NOT block the processing loop
            _ = Task.Run(async () =>
            {
                try
                {
                    // The probe's payload size is limited to 1 through 1024 bytes. The reply below
                    // still echoes the full original payload.
                    var reply = await IcmpEchoProbe.SendAsync(
                        dstIp.ToString(),
                        5000,
                        Math.Clamp(payload.Length, 1, 1024)
                    ).ConfigureAwait(false);

                    if (reply.Success)
                    {
                        // Build and send ICMP Echo Reply back to peer
                        var replyPayload = payload; // Echo reply typically contains same payload
                        // The addresses are swapped, so the reply's source is the address that was
                        // pinged.
                        var icmpReply = BuildIcmpEchoReply(dstIpBytes, srcIpBytes,
                            identifier, sequence, replyPayload);
                        SendPacketToPeer(peerPublicKey, icmpReply);
                        Interlocked.Increment(ref _packetsForwarded);

                        Log.Debug("UserspaceForwarder: ICMP Echo Reply sent {Dst}->{Src} id={Id} seq={Seq} rtt={Rtt}ms",
                            dstIp, srcIp, identifier, sequence, reply.RoundtripTime);
                    }
                    else
                    {
                        Log.Debug("UserspaceForwarder: ICMP ping to {DstIp} failed: TimedOut",
                            dstIp);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "ICMP ping to {DstIp} failed", dstIp);
                }
            }, _cts?.Token ?? CancellationToken.None);
        }
    }

    /// <summary>
    /// Send an IP packet to the specified WireGuard peer.
    /// </summary>
    internal void SendPacketToPeer(byte[] peerPublicKey, byte[] ipPacket)
    {
        try
        {
            _sendPacketToPeer?.Invoke(peerPublicKey, ipPacket);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to send packet to peer");
        }
    }

    /// <summary>
    /// Generate a unique IP packet ID using Interlocked for thread safety.
    /// </summary>
    internal ushort AllocateIpId()
    {
        // Interlocked.Increment wraps from int.MaxValue to int.MinValue. Masking keeps only the
        // low 16 bits, so the IDs run on continuously through 65535 and back to 0.
        return (ushort)(Interlocked.Increment(ref _nextIpId) & 0xFFFF);
    }

    /// <summary>
    /// Clean up stale TCP and UDP connections.
    /// TCP connections are removed once closed or after 5 minutes without activity;
    /// UDP sessions are removed after 2 minutes without activity.
    /// </summary>
    private void CleanupStaleConnections()
    {
        try
        {
            var now = DateTime.UtcNow;

            // Clean up closed or idle TCP connections (5 minutes)
            foreach (var kvp in _tcpConnections)
            {
                // Closed TCP connections are removed on the next sweep. Open ones are removed
                // after 5 idle minutes.
                if (kvp.Value.IsClosed || (now - kvp.Value.LastActivity).TotalMinutes > 5)
                {
                    try { kvp.Value.Dispose(); } catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error disposing stale TCP connection"); }
                    // ConcurrentDictionary allows removal while it is being enumerated.
                    _tcpConnections.TryRemove(kvp.Key, out _);
                }
            }

            // Clean up idle UDP sessions (2 minutes)
            foreach (var kvp in _udpSessions)
            {
                // UDP has no close signal, so idleness is the only way a session ends.
                if ((now - kvp.Value.LastActivity).TotalMinutes > 2)
                {
                    try { kvp.Value.Dispose(); } catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error disposing stale UDP session"); }
                    _udpSessions.TryRemove(kvp.Key, out _);
                }
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Error cleaning up stale connections");
        }
    }

    /// <summary>
    /// Check if an IP address belongs to the LorroNex 100.100.0.0/16 range.
    /// </summary>
    private static bool IsLorroNexIp(byte[] ipBytes)
    {
        if (ipBytes.Length < 4) return false;
        // Only the first two octets are compared, which makes this a /16 match.
        return ipBytes[0] == LorroNexPrefix[0] && ipBytes[1] == LorroNexPrefix[1];
    }

    // =============================================
    // IP/TCP/UDP Packet Building Utilities
    // =============================================

    /// <summary>
    /// Build a TCP SYN-ACK packet to respond to an incoming connection request.
    /// The source is the ORIGINAL destination IP to allow apps like nvidia-smi
    /// that check their own source binding to accept responses.
    /// </summary>
    internal static byte[] BuildTcpSynAck(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, uint seqNum, uint ackNum, ushort windowSize,
        ushort ipId, bool includeWindowScale, byte windowScaleFactor)
    {
        // Build TCP options: MSS (4 bytes) + NOP + optional Window Scale (kind=3 length=3 shift + 1 NOP byte)
        // TCP options are padded to 4-byte alignment
        var options = new List<byte>();

        // MSS (4 bytes): kind=2, length=4, max segment size (2 bytes)
        options.Add(2); options.Add(4);
        // BitConverter returns host byte order. On a little-endian host, Reverse yields network
        // order, so 1240 = 0x04D8 is written as 04 D8.
        options.AddRange(BitConverter.GetBytes((ushort)MaxTcpSegmentSize).Reverse());
        options.Add(1); // NOP

        // Window Scale (RFC 7323): kind=3, length=3, shift, NOP
        if (includeWindowScale)
        {
            options.Add(3); options.Add(3); options.Add(windowScaleFactor);
            options.Add(1); // NOP
        }
        else
        {
            // SACK Permitted as fallback (2 bytes)
            options.Add(4); options.Add(2); // kind=4, length=2
        }

        // Pad to 4-byte alignment (tcpOptionsBytes must satisfy len % 4 == 0)
        while (options.Count % 4 != 0) options.Add(0);

        // Calculate lengths
        int tcpOptionsBytes = options.Count;            // 12 with Window Scale, 8 without
        int tcpHeaderLen = 20 + tcpOptionsBytes;        // TCP data offset * 4, must be 4-byte aligned
        int ipTotalLen = 20 + tcpHeaderLen;
        var packet = new byte[ipTotalLen];

        // IPv4 header (20 bytes)
        packet[0] = 0x45; // Version=4, IHL=5 (20 bytes)
        packet[1] = 0x00; // DSCP/ECN
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        // 0x40 in the flags byte sets Don't Fragment with fragment offset 0.
        packet[6] = 0x40; packet[7] = 0x00; // DF flag set, no fragmentation
        packet[8] = 64; // TTL
        packet[9] = 6;  // Protocol: TCP
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        // IP checksum
        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // TCP header
        int tcpOffset = 20;
        WriteUInt16BE(packet, tcpOffset, srcPort);
        WriteUInt16BE(packet, tcpOffset + 2, dstPort);
        WriteUInt32BE(packet, tcpOffset + 4, seqNum);
        WriteUInt32BE(packet, tcpOffset + 8, ackNum);
        // The data offset is in 32-bit words in the high nibble. For example, a 32-byte header
        // gives 8 << 4 = 0x80.
        packet[tcpOffset + 12] = (byte)((tcpHeaderLen / 4) << 4); // Data offset
        packet[tcpOffset + 13] = 0x12; // SYN + ACK
        WriteUInt16BE(packet, tcpOffset + 14, windowSize);
        packet[tcpOffset + 18] = 0; packet[tcpOffset + 19] = 0; // Urgent pointer
        if (options.Count > 0)
        {
            Buffer.BlockCopy(options.ToArray(), 0, packet, tcpOffset + 20, options.Count);
        }

        // TCP checksum (pseudo-header + TCP header)
        ushort tcpChecksum = CalculateTcpChecksum(srcIp, dstIp, packet, tcpOffset, tcpHeaderLen);
        WriteUInt16BE(packet, tcpOffset + 16, tcpChecksum);

        return packet;
    }

    /// <summary>
    /// Build a TCP ACK packet.
    /// The source is the ORIGINAL destination IP (same as SYN-ACK) to allow apps
    /// like nvidia-smi to accept the response.
    /// </summary>
    internal static byte[] BuildTcpAck(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, uint seqNum, uint ackNum, ushort windowSize,
        ushort ipId)
    {
        int tcpHeaderLen = 20;
        int ipTotalLen = 20 + tcpHeaderLen;
        var packet = new byte[ipTotalLen];

        // IPv4 header
        packet[0] = 0x45; packet[1] = 0x00;
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        packet[6] = 0x40; packet[7] = 0x00;
        packet[8] = 64; packet[9] = 6;
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // TCP header
        int tcpOffset = 20;
        WriteUInt16BE(packet, tcpOffset, srcPort);
        WriteUInt16BE(packet, tcpOffset + 2, dstPort);
        WriteUInt32BE(packet, tcpOffset + 4, seqNum);
        WriteUInt32BE(packet, tcpOffset + 8, ackNum);
        packet[tcpOffset + 12] = (byte)((tcpHeaderLen / 4) << 4);
        packet[tcpOffset + 13] = 0x10; // ACK flag
        WriteUInt16BE(packet, tcpOffset + 14, windowSize);

        ushort tcpChecksum = CalculateTcpChecksum(srcIp, dstIp, packet, tcpOffset, tcpHeaderLen);
        WriteUInt16BE(packet, tcpOffset + 16, tcpChecksum);

        return packet;
    }

    /// <summary>
    /// Build a TCP data packet (PSH + ACK) to send data to the peer.
    /// Source IP is the ORIGINAL destination (same as SYN-ACK/ACK) to allow apps
    /// like nvidia-smi to accept the response.
    /// </summary>
    internal static byte[] BuildTcpData(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, uint seqNum, uint ackNum, ushort windowSize,
        byte[] payload, ushort ipId, bool push = true)
    {
        int tcpHeaderLen = 20;
        int ipTotalLen = 20 + tcpHeaderLen + payload.Length;
        var packet = new byte[ipTotalLen];

        // IPv4 header
        packet[0] = 0x45; packet[1] = 0x00;
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        packet[6] = 0x40; packet[7] = 0x00;
        packet[8] = 64; packet[9] = 6;
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // TCP header
        int tcpOffset = 20;
        WriteUInt16BE(packet, tcpOffset, srcPort);
        WriteUInt16BE(packet, tcpOffset + 2, dstPort);
        WriteUInt32BE(packet, tcpOffset + 4, seqNum);
        WriteUInt32BE(packet, tcpOffset + 8, ackNum);
        packet[tcpOffset + 12] = (byte)((tcpHeaderLen / 4) << 4);
        // 0x18 is PSH+ACK and 0x10 is ACK alone.
        packet[tcpOffset + 13] = (byte)(push ? 0x18 : 0x10); // PSH + ACK
        WriteUInt16BE(packet, tcpOffset + 14, windowSize);

        // Copy payload
        Buffer.BlockCopy(payload, 0, packet, tcpOffset + 20, payload.Length);

        // TCP checksum (include pseudo-header + TCP header + payload)
        ushort tcpChecksum = CalculateTcpChecksum(srcIp, dstIp, packet, tcpOffset, tcpHeaderLen + payload.Length);
        WriteUInt16BE(packet, tcpOffset + 16, tcpChecksum);

        return packet;
    }

    /// <summary>
    /// Build a TCP FIN packet to close a connection.
    /// </summary>
    internal static byte[] BuildTcpFin(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, uint seqNum, uint ackNum, ushort windowSize,
        ushort ipId)
    {
        int tcpHeaderLen = 20;
        int ipTotalLen = 20 + tcpHeaderLen;
        var packet = new byte[ipTotalLen];

        // IPv4 header
        packet[0] = 0x45; packet[1] = 0x00;
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        packet[6] = 0x40; packet[7] = 0x00;
        packet[8] = 64; packet[9] = 6;
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // TCP header
        int tcpOffset = 20;
        WriteUInt16BE(packet, tcpOffset, srcPort);
        WriteUInt16BE(packet, tcpOffset + 2, dstPort);
        WriteUInt32BE(packet, tcpOffset + 4, seqNum);
        WriteUInt32BE(packet, tcpOffset + 8, ackNum);
        packet[tcpOffset + 12] = (byte)((tcpHeaderLen / 4) << 4);
        packet[tcpOffset + 13] = 0x11; // FIN + ACK
        WriteUInt16BE(packet, tcpOffset + 14, windowSize);

        ushort tcpChecksum = CalculateTcpChecksum(srcIp, dstIp, packet, tcpOffset, tcpHeaderLen);
        WriteUInt16BE(packet, tcpOffset + 16, tcpChecksum);

        return packet;
    }

    /// <summary>
    /// Build a TCP RST packet to terminate a connection (used when outbound connect fails).
    /// </summary>
    internal static byte[] BuildTcpRst(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, uint seqNum, ushort ipId)
    {
        int tcpHeaderLen = 20;
        int ipTotalLen = 20 + tcpHeaderLen;
        var packet = new byte[ipTotalLen];

        // IPv4 header
        packet[0] = 0x45; packet[1] = 0x00;
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        packet[6] = 0x40; packet[7] = 0x00;
        packet[8] = 64; packet[9] = 6;
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // TCP header
        int tcpOffset = 20;
        WriteUInt16BE(packet, tcpOffset, srcPort);
        WriteUInt16BE(packet, tcpOffset + 2, dstPort);
        WriteUInt32BE(packet, tcpOffset + 4, seqNum);
        WriteUInt32BE(packet, tcpOffset + 8, 0);
        packet[tcpOffset + 12] = (byte)((tcpHeaderLen / 4) << 4);
        // RST+ACK is sent with acknowledgement number 0 and window 0.
        packet[tcpOffset + 13] = 0x14; // RST + ACK
        WriteUInt16BE(packet, tcpOffset + 14, 0);

        ushort tcpChecksum = CalculateTcpChecksum(srcIp, dstIp, packet, tcpOffset, tcpHeaderLen);
        WriteUInt16BE(packet, tcpOffset + 16, tcpChecksum);

        return packet;
    }

    /// <summary>
    /// Build a UDP packet.
    /// Source IP is the ORIGINAL destination to allow apps like nvidia-smi to accept
    /// response packets based on their own source binding.
    /// </summary>
    internal static byte[] BuildUdpPacket(byte[] srcIp, byte[] dstIp,
        ushort srcPort, ushort dstPort, byte[] payload, ushort ipId)
    {
        // Despite the name, this holds the 8-byte UDP header length.
        int tcpHeaderLen = 8; // UDP header is 8 bytes
        int ipTotalLen = 20 + tcpHeaderLen + payload.Length;
        var packet = new byte[ipTotalLen];

        // IPv4 header
        packet[0] = 0x45; packet[1] = 0x00;
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        WriteUInt16BE(packet, 4, ipId);
        packet[6] = 0x40; packet[7] = 0x00; // DF flag set
        packet[8] = 64; packet[9] = 17; // Protocol: UDP
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // UDP header
        int udpOffset = 20;
        WriteUInt16BE(packet, udpOffset, srcPort);
        WriteUInt16BE(packet, udpOffset + 2, dstPort);
        WriteUInt16BE(packet, udpOffset + 4, (ushort)(8 + payload.Length));
        // For IPv4, a UDP checksum of 0 means none was computed.
        WriteUInt16BE(packet, udpOffset + 6, 0); // Checksum (0 = disabled)

        Buffer.BlockCopy(payload, 0, packet, udpOffset + 8, payload.Length);

        return packet;
    }

    /// <summary>
    /// Build an ICMP Echo Reply packet to respond to a ping from a peer.
    /// Constructs IPv4 header + ICMP Echo Reply (type=0, code=0) + payload.
    /// </summary>
    private static byte[] BuildIcmpEchoReply(byte[] srcIp, byte[] dstIp,
        ushort identifier, ushort sequence, byte[] payload)
    {
        int icmpLen = 8 + payload.Length; // 8-byte ICMP header + payload
        int ipTotalLen = 20 + icmpLen;    // IPv4 header + ICMP
        var packet = new byte[ipTotalLen];

        // IPv4 header (no IP options)
        packet[0] = 0x45; // Version=4, IHL=5 (20 bytes)
        packet[1] = 0x00; // DSCP/ECN
        WriteUInt16BE(packet, 2, (ushort)ipTotalLen);
        // The reply is built with identification 0.
        WriteUInt16BE(packet, 4, 0); // Identification (0 is fine for Echo)
        packet[6] = 0x40; packet[7] = 0x00; // DF flag set
        packet[8] = 64;  // TTL
        packet[9] = 1;   // Protocol: ICMP (1)
        Buffer.BlockCopy(srcIp, 0, packet, 12, 4);
        Buffer.BlockCopy(dstIp, 0, packet, 16, 4);

        // IP header checksum
        ushort ipChecksum = CalculateChecksum(packet, 0, 20);
        WriteUInt16BE(packet, 10, ipChecksum);

        // ICMP header at offset 20
        int icmpOffset = 20;
        packet[icmpOffset] = 0; // Type: Echo Reply (0)
        packet[icmpOffset + 1] = 0; // Code: 0
        // Checksum at icmpOffset+2 (filled after computing)
        WriteUInt16BE(packet, icmpOffset + 4, identifier);
        WriteUInt16BE(packet, icmpOffset + 6, sequence);

        // Copy ICMP payload
        if (payload.Length > 0)
            Buffer.BlockCopy(payload, 0, packet, icmpOffset + 8, payload.Length);

        // ICMP checksum (over entire ICMP message including header and payload)
        ushort icmpChecksum = CalculateChecksum(packet, icmpOffset, icmpLen);
        WriteUInt16BE(packet, icmpOffset + 2, icmpChecksum);

        return packet;
    }

    /// <summary>
    /// Calculate IP/TCP/UDP checksum (one's complement sum).
    /// </summary>
    private static ushort CalculateChecksum(byte[] buffer, int offset, int length)
    {
        uint sum = 0;
        int end = offset + length;

        // The bound end-1 keeps a trailing odd byte from being read as the first half of a pair.
        for (int i = offset; i < end - 1; i += 2)
        {
            sum += (uint)((buffer[i] << 8) | buffer[i + 1]);
        }
        // A trailing odd byte counts as the high half of a word whose low byte is zero.
        if ((length & 1) != 0) // Odd length
        {
            sum += (uint)(buffer[end - 1] << 8);
        }

        // Carries are folded back into the low 16 bits. For example, 0x2A1B3 becomes 0xA1B3 + 0x2
        // = 0xA1B5.
        while (sum >> 16 != 0)
        {
            sum = (sum & 0xFFFF) + (sum >> 16);
        }

        return (ushort)~sum;
    }

    /// <summary>
    /// Calculate TCP checksum with pseudo-header.
    /// </summary>
    private static ushort CalculateTcpChecksum(byte[] srcIp, byte[] dstIp, byte[] packet,
        int tcpOffset, int tcpLength)
    {
        uint sum = 0;

        // Pseudo-header: src IP (4) + dst IP (4) + reserved (1) + protocol (1) + TCP length (2)
        sum += (uint)((srcIp[0] << 8) | srcIp[1]);
        sum += (uint)((srcIp[2] << 8) | srcIp[3]);
        sum += (uint)((dstIp[0] << 8) | dstIp[1]);
        sum += (uint)((dstIp[2] << 8) | dstIp[3]);
        // The pseudo-header contributes the zero byte and protocol 6 as the word 0x0006, plus the
        // TCP length covering header and payload.
        sum += 6; // TCP protocol number
        sum += (uint)tcpLength;

        // TCP header + payload
        int end = tcpOffset + tcpLength;
        for (int i = tcpOffset; i < end - 1; i += 2)
        {
            // Skipping the checksum word keeps the result correct whatever that field holds.
            if (i == tcpOffset + 16) continue; // Skip checksum field itself
            sum += (uint)((packet[i] << 8) | packet[i + 1]);
        }
        if ((tcpLength & 1) != 0)
        {
            sum += (uint)(packet[end - 1] << 8);
        }

        while (sum >> 16 != 0)
        {
            sum = (sum & 0xFFFF) + (sum >> 16);
        }

        return (ushort)~sum;
    }

    // =============================================
    // Buffer Helpers
    // =============================================

    private static ushort ReadUInt16BE(byte[] buffer, int offset)
    {
        return (ushort)((buffer[offset] << 8) | buffer[offset + 1]);
    }

    private static uint ReadUInt32BE(byte[] buffer, int offset)
    {
        return (uint)(
            (buffer[offset] << 24) |
            (buffer[offset + 1] << 16) |
            (buffer[offset + 2] << 8) |
            buffer[offset + 3]);
    }

    private static void WriteUInt16BE(byte[] buffer, int offset, ushort value)
    {
        buffer[offset] = (byte)(value >> 8);
        buffer[offset + 1] = (byte)(value & 0xFF);
    }

    private static void WriteUInt32BE(byte[] buffer, int offset, uint value)
    {
        buffer[offset] = (byte)(value >> 24);
        buffer[offset + 1] = (byte)((value >> 16) & 0xFF);
        buffer[offset + 2] = (byte)((value >> 8) & 0xFF);
        buffer[offset + 3] = (byte)(value & 0xFF);
    }

    /// <summary>
    /// Dispose all resources.
    /// </summary>
    public void Dispose()
    {
        Stop();
        // The CTS is disposed only after Stop has cancelled it.
        _cts?.Dispose();
    }

    /// <summary>
    /// Represents a proxied TCP connection between a peer and this machine.
    /// Handles the full TCP/IP lifecycle: connect, data flow, close.
    /// </summary>
    private class TcpProxyConnection : IDisposable
    {
        private readonly object _lock = new();
        private readonly byte[] _srcIp;
        private readonly byte[] _dstIp;
        private readonly ushort _srcPort;
        private readonly ushort _dstPort;
        private readonly byte[] _peerPublicKey;
        private readonly UserspaceForwarder _forwarder;

        private TcpClient? _outboundClient;
        private NetworkStream? _outboundStream;
        private uint _ourSeqNum;          // Our sequence number (tracks bytes sent, used for SEQ in outgoing packets)
        private uint _ourSeqNumAcked;     // Highest ACK we've received from client for our sent data
        /// <summary>
        /// This stays at the initial sequence number. A SYN-ACK resent for a retransmitted SYN must
        /// carry the same sequence as the first one, even after _ourSeqNum has moved past it.
        /// </summary>
        private uint _synAckSeqNum;       // Fixed seq number for initial SYN-ACK (for retransmits)
        private DateTime _lastActivity = DateTime.UtcNow;
        private readonly Queue<byte[]> _pendingData = new();
        private readonly SemaphoreSlim _flushLock = new(1, 1);
        private uint _peerSeqNum;         // Peer's initial sequence (ISS from SYN)
        private uint _peerSeqNumNext;     // Next expected sequence from peer
        private ushort _peerWindowSize;
        private byte _peerWindowScale;          // From peer's SYN options (RFC 7323)
        private bool _peerHasWindowScale;       // Whether peer sent Window Scale option in SYN
        private bool _finSent;
        private bool _finReceived;
        private bool _outboundSendShutdown;
        private bool _closed;
        private bool _clientAckReceived;
        private Task? _readTask;
        private CancellationTokenSource? _readCts;
        private const int MaxPendingDataCount = 1024;

        /// <summary>
        /// Whether the outbound TCP connection has been established.
        /// Connect is async (even for localhost) to avoid blocking packet processing loops.
        /// </summary>
        private bool _outboundConnected;

        // Window scale factor we advertise in SYN-ACK (2^8 = 256)
        private const byte OurWindowScale = 8;
        // Raw window size we advertise - we want to allow large data transfers without stalling
        private const ushort RawWindowSize = 65535;

        public DateTime LastActivity => _lastActivity;

        public bool IsClosed => _closed;

        public TcpProxyConnection(byte[] srcIp, byte[] dstIp, ushort srcPort, ushort dstPort,
            byte[] peerPublicKey, uint peerSeqNum, ushort peerWindowSize,
            bool peerHasWindowScale, byte peerWindowScale,
            UserspaceForwarder forwarder)
        {
            _srcIp = srcIp;
            _dstIp = dstIp;
            _srcPort = srcPort;
            _dstPort = dstPort;
            _peerPublicKey = peerPublicKey;
            _forwarder = forwarder;
            _peerSeqNum = peerSeqNum;
            // The peer's SYN consumes one sequence number. Its first data byte is therefore
            // expected at ISN+1, and that is also the ACK value in our SYN-ACK.
            _peerSeqNumNext = peerSeqNum + 1;
            _peerWindowSize = peerWindowSize;
            _peerHasWindowScale = peerHasWindowScale;
            _peerWindowScale = peerWindowScale;
            // The initial sequence number falls in 1 through int.MaxValue-1, so its top bit is
            // clear.
            _ourSeqNum = (uint)Random.Shared.Next(1, int.MaxValue);
            _ourSeqNumAcked = _ourSeqNum;
            _synAckSeqNum = _ourSeqNum;
        }

        /// <summary>
        /// Check if a sequence number falls within the peer's advertised receive window.
        /// Used to validate incoming RST/FIN packets per RFC 793.
        /// Scale peer's raw window by its window scale option (RFC 7323).
        /// </summary>
        public bool IsSeqInWindow(uint seqNum)
        {
            if (_peerHasWindowScale)
            {
                // Peer sent Window Scale option: effective window = rawWindow << peerWindowShift
                uint effectiveWindow = (uint)_peerWindowSize << _peerWindowScale;
                // Clamp to max possible window
                if (effectiveWindow > uint.MaxValue / 2)
                    effectiveWindow = uint.MaxValue / 2;
                // Unsigned subtraction makes this one test cover both edges. A sequence number
                // before _peerSeqNumNext wraps to a value near 2^32 and fails. For example,
                // next=1000, seq=999 gives 4294967295. A number at or past next plus the window
                // also fails.
                return seqNum - _peerSeqNumNext < effectiveWindow;
            }
            // No Window Scale option from peer: use raw window as-is
            return seqNum - _peerSeqNumNext < _peerWindowSize;
        }

        /// <summary>
        /// Start the proxy: immediately send SYN-ACK, connect outbound in background.
        /// This avoids blocking the packet processing loop for the TCP handshake timeout.
        /// </summary>
        public void Start()
        {
            _lastActivity = DateTime.UtcNow;

            Log.Debug("TcpProxyConnection: sending SYN-ACK {DstIp}:{DstPort}->{SrcIp}:{SrcPort} seq={Seq} ack={Ack} winScale={IncludeWinScale}",
                new IPAddress(_dstIp), _dstPort, new IPAddress(_srcIp), _srcPort,
                _ourSeqNum, _peerSeqNumNext, _peerHasWindowScale);

            // Send SYN-ACK with window scale option derived from peer's SYN (RFC 7323)
            var synAck = UserspaceForwarder.BuildTcpSynAck(_dstIp, _srcIp, _dstPort, _srcPort,
                _ourSeqNum, _peerSeqNumNext, RawWindowSize, _forwarder.AllocateIpId(),
                _peerHasWindowScale, OurWindowScale);
            _forwarder.SendPacketToPeer(_peerPublicKey, synAck);

            // The SYN consumes one sequence number, so the first data byte we send uses ISN+1. The
            // RST sent after a failed connect also uses this value.
            _ourSeqNum++;
            _ourSeqNumAcked = _ourSeqNum;  // Data begins after SYN

            // Connect to outbound target asynchronously
            _ = ConnectOutboundAsync();
        }

        /// <summary>
        /// Resend the SYN-ACK for this connection (used when client retransmits SYN).
        /// </summary>
        public void ResendSynAck()
        {
            var synAck = UserspaceForwarder.BuildTcpSynAck(_dstIp, _srcIp, _dstPort, _srcPort,
                _synAckSeqNum, _peerSeqNumNext, RawWindowSize, _forwarder.AllocateIpId(),
                _peerHasWindowScale, OurWindowScale);
            _forwarder.SendPacketToPeer(_peerPublicKey, synAck);
        }

        /// <summary>
        /// Connect to the outbound TCP destination asynchronously.
        /// Called from Start() as fire-and-forget to avoid blocking HandlePacketFromPeer.
        /// </summary>
        private async Task ConnectOutboundAsync()
        {
            try
            {
                // NoDelay sends relayed segments without Nagle batching.
                _outboundClient = new TcpClient
                {
                    SendBufferSize = 65536,
                    ReceiveBufferSize = 65536,
                    NoDelay = true
                };

                // Connect to the original destination address of the packet.
                var dstAddr = new IPAddress(_dstIp);

                Log.Debug("TcpProxyConnection: connecting outbound to {DstIp}:{DstPort}", dstAddr, _dstPort);
                await _outboundClient.ConnectAsync(dstAddr, _dstPort);
                _outboundStream = _outboundClient.GetStream();
                _lastActivity = DateTime.UtcNow;

                // The flag is set under the lock so that HandleAck's start check sees a consistent
                // pair of flags.
                lock (_lock) { _outboundConnected = true; }

                // Flush any pending data that arrived before connection completed
                await FlushPendingDataAsync();

                Log.Debug("TcpProxyConnection: outbound connected to {DstIp}:{DstPort}, pending={Pending} clientAckReceived={ClientAck}",
                    dstAddr, _dstPort, _pendingData.Count, _clientAckReceived);

                // Only start reading outbound data after the client's final handshake ACK.
                // Sending data before handshake completion shifts sequence numbers and causes 
                // the client to respond with RST (invalid due to wrong seq numbers), which we 
                // can't distinguish from a real rejection. Check under lock to avoid TOCTOU.
                lock (_lock)
                {
                    // _outboundConnected and _clientAckReceived are set under the same lock that
                    // HandleAck uses. Whichever of the two events comes second starts the read
                    // task, so it is started exactly once.
                    if (_clientAckReceived && !_closed)
                    {
                        _readCts = new CancellationTokenSource();
                        _readTask = ReadFromOutboundAsync(_readCts.Token);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "TcpProxyConnection: outbound connection to {DstIp}:{DstPort} failed",
                    new IPAddress(_dstIp), _dstPort);

                var rst = UserspaceForwarder.BuildTcpRst(_dstIp, _srcIp, _dstPort, _srcPort,
                    _ourSeqNum, _forwarder.AllocateIpId());
                _forwarder.SendPacketToPeer(_peerPublicKey, rst);
                // The closed connection stays in the table until the cleanup sweep finds IsClosed.
                CloseInternal();
            }
        }

        /// <summary>
        /// Flush pending data buffered from the peer before outbound connection was established.
        /// </summary>
        private async Task FlushPendingDataAsync()
        {
            // Data queued while another caller held the lock was skipped by that caller; keep
            // draining until nothing is left
            while (await FlushPendingDataOnceAsync())
            {
                bool more;
                // The loop also runs one more pass when a FIN is pending and the send side is
                // still open. That pass performs the half-close even when no data is left in the
                // queue.
                lock (_lock) { more = _pendingData.Count > 0 || (_finReceived && !_outboundSendShutdown); }
                if (!more || _closed) return;
            }
        }

        /// <summary>
        /// One drain of the pending queue; false when there is no stream, another flush holds the
        /// lock, or a write failed.
        /// </summary>
        private async Task<bool> FlushPendingDataOnceAsync()
        {
            // Before the connect completes there is no stream. Queued data waits for
            // ConnectOutboundAsync.
            if (_outboundStream == null) return false;

            // Guard against two concurrent flush calls (e.g. duplicate ACK packets)
            // — only one flush loop should drain the Queue at a time
            if (!await _flushLock.WaitAsync(0)) return false;

            try
            {
                while (TryDequeuePending(out var data))
                {
                    try
                    {
                        await _outboundStream.WriteAsync(data, 0, data.Length);
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "Failed to flush pending data to outbound");
                        CloseInternal();
                        return false;
                    }
                }
                await _outboundStream.FlushAsync();

                // Once the peer has sent FIN and all its data is written, half-close the outbound side
                if (_finReceived && !_outboundSendShutdown)
                {
                    bool drained;
                    // The queue is checked again under the lock because HandleAck may have
                    // enqueued more data after the dequeue loop ended.
                    lock (_lock) { drained = _pendingData.Count == 0; }
                    if (drained)
                    {
                        _outboundSendShutdown = true;
                        try { _outboundClient?.Client.Shutdown(SocketShutdown.Send); } catch (Exception ex) { Log.Debug(ex, "TcpProxyConnection: error shutting down outbound send"); }
                    }
                }
            }
            finally
            {
                _flushLock.Release();
            }
            return true;
        }

        private bool TryDequeuePending([MaybeNullWhen(false)] out byte[] data)
        {
            lock (_lock) { return _pendingData.TryDequeue(out data); }
        }

        /// <summary>
        /// Read data from the outbound TCP connection and forward it to the peer.
        /// </summary>
        private async Task ReadFromOutboundAsync(CancellationToken cancellationToken)
        {
            // Each read fills at most one segment. 20 IP bytes + 20 TCP bytes + 1240 payload bytes
            // = 1280, the tunnel MTU.
            byte[] buffer = new byte[MaxTcpSegmentSize];
            try
            {
                while (!cancellationToken.IsCancellationRequested && _outboundStream != null)
                {
                    int bytesRead = await _outboundStream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);
                    if (bytesRead == 0) break; // Connection closed gracefully

                    _lastActivity = DateTime.UtcNow;

                    // Copy from the read buffer to an appropriately-sized payload (avoids aliasing the shared read buffer)
                    var payload = new byte[bytesRead];
                    Buffer.BlockCopy(buffer, 0, payload, 0, bytesRead);

                    // Building, sending and advancing the sequence under one lock keeps outgoing
                    // sequence numbers in the order the packets are handed to the peer.
                    lock (_lock)
                    {
                        var dataPacket = UserspaceForwarder.BuildTcpData(
                            _dstIp, _srcIp, _dstPort, _srcPort,
                            _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                            payload, _forwarder.AllocateIpId());
                        _forwarder.SendPacketToPeer(_peerPublicKey, dataPacket);
                        // The sequence number advances by the bytes sent. For example, 1240 bytes
                        // at seq=7000 makes the next seq 8240.
                        _ourSeqNum += (uint)payload.Length;
                        Interlocked.Increment(ref _forwarder._packetsForwarded);
                    }
                }
            }
            catch (OperationCanceledException) { }
            catch (IOException) { }
            catch (Exception ex)
            {
                Log.Debug(ex, "TCP read from outbound {DstIp}:{DstPort} error", new IPAddress(_dstIp), _dstPort);
            }

            // Outbound connection closed — send FIN to the peer
            try
            {
                lock (_lock)
                {
                    if (!_closed && !_finSent)
                    {
                        var fin = UserspaceForwarder.BuildTcpFin(
                            _dstIp, _srcIp, _dstPort, _srcPort,
                            _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                            _forwarder.AllocateIpId());
                        _forwarder.SendPacketToPeer(_peerPublicKey, fin);
                        // The FIN consumes one sequence number.
                        _ourSeqNum++;
                        _finSent = true;
                        // Both directions are finished once the peer has also sent FIN
                        if (_finReceived) CloseInternal();
                    }
                }
            }
            catch (Exception ex) { Log.Debug(ex, "[UserspaceForwarder] Error sending FIN after read loop"); }
        }

        /// <summary>
        /// Handle an ACK from the peer (data acknowledgment).
        /// </summary>
        public void HandleAck(uint seqNum, uint ackNum, ushort windowSize, byte[] payload)
        {
            _lastActivity = DateTime.UtcNow;
            _peerWindowSize = windowSize;

            // This is a plain unsigned comparison, and the recorded value only ever increases.
            if (ackNum > _ourSeqNumAcked)
            {
                _ourSeqNumAcked = ackNum;  // Track bytes acknowledged by client
            }

            // Mark that client has completed the handshake, and start read task if needed
            lock (_lock)
            {
                // Any ACK from the peer counts here, including one that carries data or a FIN.
                if (!_clientAckReceived)
                {
                    _clientAckReceived = true;
                    Log.Debug("TcpProxyConnection: first ACK received from client, outboundConnected={Connected}", _outboundConnected);

                    // Start reading outbound data now that handshake is complete
                    if (_outboundConnected && !_closed && _readTask == null)
                    {
                        _readCts = new CancellationTokenSource();
                        _readTask = ReadFromOutboundAsync(_readCts.Token);
                    }
                }
            }

            // If there's more payload, write it to the outbound socket
            // (only forward if this is a new segment that advances our view of the peer's sequence)
            if (payload.Length > 0)
            {
                // Skip retransmitted segments we've already seen (common on lossy links)
                if (seqNum < _peerSeqNumNext)
                {
                    var retransmitAck = UserspaceForwarder.BuildTcpAck(
                        _dstIp, _srcIp, _dstPort, _srcPort,
                        _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                        _forwarder.AllocateIpId());
                    _forwarder.SendPacketToPeer(_peerPublicKey, retransmitAck);
                    return;
                }

                // Out-of-order segment — we skipped a gap. Send ACK to request retransmit.
                // Without this, the peer's TCP stack won't know which segment to resend,
                // leading to silent data loss and potential hangs.
                if (seqNum != _peerSeqNumNext)
                {
                    var oooAck = UserspaceForwarder.BuildTcpAck(
                        _dstIp, _srcIp, _dstPort, _srcPort,
                        _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                        _forwarder.AllocateIpId());
                    _forwarder.SendPacketToPeer(_peerPublicKey, oooAck);
                    return;
                }

                // The expected sequence advances by the payload length. For example, seq=1001 with
                // 500 bytes makes the next expected 1501.
                _peerSeqNumNext = seqNum + (uint)payload.Length;

                // Send ACK first with advanced sequence number
                var ackPacket = UserspaceForwarder.BuildTcpAck(
                    _dstIp, _srcIp, _dstPort, _srcPort,
                    _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                    _forwarder.AllocateIpId());
                _forwarder.SendPacketToPeer(_peerPublicKey, ackPacket);

                // Then write data to outbound if connection is ready
                if (_outboundConnected && _outboundStream != null)
                {
                    lock (_lock)
                    {
                        // Bound pending data queue to prevent OOM
                        if (_pendingData.Count >= MaxPendingDataCount)
                        {
                            Log.Warning("TcpProxyConnection: pending data queue overflow ({Count}), dropping connection {Src}->{Dst}",
                                _pendingData.Count, new IPAddress(_srcIp), new IPAddress(_dstIp));
                            // Send RST to peer and close to free resources
                            var rst = UserspaceForwarder.BuildTcpRst(_dstIp, _srcIp, _dstPort, _srcPort, _ourSeqNum, _forwarder.AllocateIpId());
                            _forwarder.SendPacketToPeer(_peerPublicKey, rst);
                            CloseInternal();
                            return;
                        }
                        _pendingData.Enqueue(payload);
                    }

                    // Fire-and-forget: write pending data to outbound in background
                    // Use the connection's read CTS token so write tasks are canceled on close
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await FlushPendingDataAsync();
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "TCP write to outbound failed");
                            // Remote side probably closed — send RST
                            try
                            {
                                var rst = UserspaceForwarder.BuildTcpRst(_dstIp, _srcIp, _dstPort, _srcPort,
                                    _ourSeqNum, _forwarder.AllocateIpId());
                                _forwarder.SendPacketToPeer(_peerPublicKey, rst);
                            }
                            catch (Exception rstEx) { Log.Debug(rstEx, "[UserspaceForwarder] Error sending RST after write failure"); }
                            CloseInternal();
                        }
                    }, _readCts?.Token ?? CancellationToken.None);
                }
                else if (!_closed)
                {
                    // Outbound not connected yet — buffer the data for when connection completes
                    lock (_lock) { _pendingData.Enqueue(payload); }
                }
            }
        }

        /// <summary>
        /// Handle a FIN from the peer (connection close).
        /// </summary>
        public void HandleFin(uint seqNum, uint ackNum, ushort windowSize)
        {
            _lastActivity = DateTime.UtcNow;
            _finReceived = true;

            Log.Debug("TcpProxyConnection: FIN received {Src}->{Dst} seq={Seq} ack={Ack}",
                new IPAddress(_srcIp), new IPAddress(_dstIp), seqNum, ackNum);

            // Track client's ACK of our data
            if (ackNum > _ourSeqNumAcked)
            {
                _ourSeqNumAcked = ackNum;
            }

            // Increment peer seq for the FIN
            if (seqNum == _peerSeqNumNext)
            {
                _peerSeqNumNext = seqNum + 1;
            }

            // ACK the FIN
            var finAck = UserspaceForwarder.BuildTcpAck(
                _dstIp, _srcIp, _dstPort, _srcPort,
                _ourSeqNum, _peerSeqNumNext, RawWindowSize,
                _forwarder.AllocateIpId());
            _forwarder.SendPacketToPeer(_peerPublicKey, finAck);

            // Close fully if we already sent our FIN; otherwise deliver queued data and
            // half-close the outbound side so the server's reply is still relayed
            bool bothClosed;
            // If our FIN went out earlier, both directions are done after this ACK.
            lock (_lock) { bothClosed = _finSent; }
            if (bothClosed)
            {
                CloseInternal();
            }
            else if (_outboundConnected && !_closed)
            {
                // The flush here writes any remaining queued data and then half-closes the
                // outbound send side.
                _ = Task.Run(async () =>
                {
                    try { await FlushPendingDataAsync(); }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "TCP write to outbound failed after FIN");
                        CloseInternal();
                    }
                });
            }
        }

        /// <summary>
        /// Handle a RST from the peer (force close).
        /// </summary>
        public void HandleRst()
        {
            _lastActivity = DateTime.UtcNow;
            Log.Debug("TcpProxyConnection: RST received {Src}->{Dst}",
                new IPAddress(_srcIp), new IPAddress(_dstIp));
            CloseInternal();
        }

        private void CloseInternal()
        {
            // This is idempotent. Read-loop exit, write failure, RST and Dispose may all call it.
            if (_closed) return;
            _closed = true;

            Log.Debug("TcpProxyConnection: closing {Src}:{SrcPort}->{Dst}:{DstPort} seq={Seq} acked={Acked} finSent={FinSent} finRecv={FinRecv}",
                new IPAddress(_srcIp), _srcPort, new IPAddress(_dstIp), _dstPort,
                _ourSeqNum, _ourSeqNumAcked, _finSent, _finReceived);

            // The read is cancelled before the stream closes, so the read loop ends through
            // cancellation where it can.
            try { _readCts?.Cancel(); } catch (Exception ex) { Log.Debug(ex, "TcpProxyConnection: error cancelling read CTS"); }
            try { _outboundStream?.Close(); } catch (Exception ex) { Log.Debug(ex, "TcpProxyConnection: error closing outbound stream"); }
            try { _outboundClient?.Close(); } catch (Exception ex) { Log.Debug(ex, "TcpProxyConnection: error closing outbound client"); }
        }

        public void Dispose()
        {
            CloseInternal();
            _readCts?.Dispose();
        }
    }

    /// <summary>
    /// Represents a proxied UDP session between a peer and this machine.
    /// </summary>
    private class UdpProxySession : IDisposable
    {
        private readonly byte[] _srcIp;
        private readonly byte[] _dstIp;
        private readonly ushort _srcPort;
        private readonly ushort _dstPort;
        private readonly byte[] _peerPublicKey;
        private readonly UserspaceForwarder _forwarder;

        private UdpClient? _udpClient;
        private Task? _receiveTask;
        private CancellationTokenSource? _receiveCts;
        private volatile bool _disposed;
        private DateTime _lastActivity = DateTime.UtcNow;
        private IPEndPoint? _cachedDstEndpoint;

        public DateTime LastActivity => _lastActivity;

        public UdpProxySession(byte[] srcIp, byte[] dstIp, ushort srcPort, ushort dstPort,
            byte[] peerPublicKey, UserspaceForwarder forwarder)
        {
            _srcIp = srcIp;
            _dstIp = dstIp;
            _srcPort = srcPort;
            _dstPort = dstPort;
            _peerPublicKey = peerPublicKey;
            _forwarder = forwarder;
        }

        /// <summary>
        /// Send a UDP datagram to the outbound destination.
        /// </summary>
        public void SendToDestination(byte[] payload)
        {
            _lastActivity = DateTime.UtcNow;

            try
            {
                // Create UDP client on first use
                if (_udpClient == null)
                {
                    _udpClient = new UdpClient();
                    // Binding to port 0 gives each session its own ephemeral port, and replies for
                    // this flow arrive on that port.
                    _udpClient.Client.Bind(new IPEndPoint(IPAddress.Any, 0)); // Let OS assign port
                    _udpClient.DontFragment = false;

                    // Cache the destination endpoint to avoid per-packet allocation
                    _cachedDstEndpoint = new IPEndPoint(new IPAddress(_dstIp), _dstPort);

                    // Start receiving responses
                    _receiveCts = new CancellationTokenSource();
                    _receiveTask = ReceiveFromDestinationAsync(_receiveCts.Token);
                }

                // The endpoint is cached once per session because the destination never changes.
                _udpClient.Send(payload, payload.Length, _cachedDstEndpoint);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "UDP send to {DstIp}:{DstPort} failed",
                    new IPAddress(_dstIp), _dstPort);
            }
        }

        /// <summary>
        /// Receive UDP responses from the destination and forward back to peer.
        /// </summary>
        private async Task ReceiveFromDestinationAsync(CancellationToken cancellationToken)
        {
            try
            {
                while (!cancellationToken.IsCancellationRequested && _udpClient != null)
                {
                    // The receive takes no token. Closing the client in Dispose is what ends a
                    // pending receive, and that exception is caught below.
                    var result = await _udpClient.ReceiveAsync();
                    _lastActivity = DateTime.UtcNow;

                    // Build UDP response packet with source = original destination
                    // This allows apps like nvidia-smi to accept the response based on
                    // their own source binding checks
                    var responseIp = UserspaceForwarder.BuildUdpPacket(
                        _dstIp, _srcIp,
                        _dstPort, _srcPort, result.Buffer, _forwarder.AllocateIpId());

                    _forwarder.SendPacketToPeer(_peerPublicKey, responseIp);
                    Interlocked.Increment(ref _forwarder._packetsForwarded);
                }
            }
            catch (OperationCanceledException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex)
            {
                Log.Debug(ex, "UDP receive from {DstIp}:{DstPort} error",
                    new IPAddress(_dstIp), _dstPort);
            }
        }

        public void Dispose()
        {
            // Repeated calls from Stop and the cleanup sweep are harmless.
            if (_disposed) return;
            _disposed = true;
            try { _receiveCts?.Cancel(); } catch (Exception ex) { Log.Debug(ex, "UdpProxySession: error cancelling receive CTS"); }
            try { _udpClient?.Close(); } catch (Exception ex) { Log.Debug(ex, "UdpProxySession: error closing UDP client"); }
            _receiveCts?.Dispose();
        }
    }
}
