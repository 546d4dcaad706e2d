namespace WireGuard.NET.Tun;

using System.Net;

/// <summary>
/// Mock TUN device for testing. Queues packets for reception and records sent packets.
/// </summary>
public class MockTunDevice : ITunDevice
{
    /// <summary>
    /// Start and Stop toggle this under the lock, so repeated calls of either one are no-ops.
    /// </summary>
    private bool _running;
    private CancellationTokenSource? _cts;
    private readonly List<byte[]> _sentPackets = new();
    private readonly Queue<byte[]> _receiveQueue = new();
    private readonly object _lock = new();

    public string Name { get; } = "mock-tun0";
    public int Mtu { get; } = 1420;
    public IPAddress? Address { get; private set; }
    public int PrefixLength { get; private set; }

    public void Start()
    {
        lock (_lock)
        {
            if (_running) return;
            _running = true;
            _cts = new CancellationTokenSource();
        }
    }

    public void Stop()
    {
        lock (_lock)
        {
            if (!_running) return;
            _running = false;
            _cts?.Cancel();
            _cts?.Dispose();
        }
    }

    /// <summary>
    /// Polls every 10 ms and releases the lock before awaiting. On an empty queue it waits until a
    /// packet is enqueued or the token is cancelled, which throws from Task.Delay.
    /// </summary>
    public async Task<byte[]> ReadPacketAsync(CancellationToken cancellationToken = default)
    {
        while (true)
        {
            lock (_lock)
            {
                if (_receiveQueue.Count > 0)
                {
                    return _receiveQueue.Dequeue();
                }
            }
            await Task.Delay(10, cancellationToken);
        }
    }

    public Task WritePacketAsync(byte[] packet, CancellationToken cancellationToken = default)
    {
        lock (_lock)
        {
            // Cloned so later changes to the caller's buffer do not alter the recorded packet.
            _sentPackets.Add((byte[])packet.Clone());
        }
        return Task.CompletedTask;
    }

    public void SetAddress(string address, int prefixLength)
    {
        // IPAddress.Parse accepts both IPv4 and IPv6 text and throws FormatException on anything
        // else.
        Address = IPAddress.Parse(address);
        PrefixLength = prefixLength;
    }

    public void SetAddressIPv6(string address, int prefixLength)
    {
        // For mock, just store the address
        SetAddress(address, prefixLength);
    }

    public void AddRoute(string cidrDestination, string? gateway = null)
    {
        // No-op for mock
    }

    public void DeleteRoute(string cidrDestination)
    {
        // No-op for mock
    }

    /// <summary>
    /// Enqueues a packet to be returned by ReadPacketAsync.
    /// </summary>
    public void EnqueueReceivedPacket(byte[] packet)
    {
        lock (_lock)
        {
            _receiveQueue.Enqueue((byte[])packet.Clone());
        }
    }

    /// <summary>
    /// Returns a copy of all packets written to this device.
    /// </summary>
    public byte[][] GetSentPackets()
    {
        lock (_lock)
        {
            // Only the list is copied; the packet arrays returned are the stored instances.
            return _sentPackets.ToArray();
        }
    }

    /// <summary>
    /// Clears the list of sent packets.
    /// </summary>
    public void ClearSentPackets()
    {
        lock (_lock)
        {
            _sentPackets.Clear();
        }
    }

    public void Dispose()
    {
        Stop();
    }
}
