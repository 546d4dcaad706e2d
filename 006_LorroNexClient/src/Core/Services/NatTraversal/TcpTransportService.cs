using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Carries WireGuard packets over TCP when UDP is blocked. Each packet is one frame:
/// a 2-byte big-endian length followed by the packet. Accepts inbound connections on the
/// listen port and dials out on request; peers are mapped to connections by public key.
/// </summary>
public class TcpTransportService : ITcpTransportService, IDisposable
{
    /// <summary>
    /// The 2-byte header caps a payload at 65535 bytes. Larger sends write nothing and return 0.
    /// </summary>
    private const int MaxFrameSize = ushort.MaxValue;

    private sealed class Connection
    {
        public required TcpClient Client { get; init; }
        public required NetworkStream Stream { get; init; }
        public required IPEndPoint Remote { get; init; }
        /// <summary>
        /// Serializes writes so that two frames can never interleave on the stream.
        /// </summary>
        public SemaphoreSlim WriteLock { get; } = new(1, 1);
        public CancellationTokenSource Cts { get; } = new();
    }

    /// <summary>
    /// Keyed by normalized endpoint, with one connection per remote. A newer connection replaces an
    /// older one.
    /// </summary>
    private readonly ConcurrentDictionary<IPEndPoint, Connection> _connections = new();
    private readonly ConcurrentDictionary<string, IPEndPoint> _peerEndpoints = new();
    private TcpListener? _listener;
    private CancellationTokenSource? _listenCts;
    /// <summary>
    /// Default target for SendAsync without a key. It is set only by ConnectAsync.
    /// </summary>
    private IPEndPoint? _lastOutbound;

    public event EventHandler<TcpPacketReceivedEventArgs>? PacketReceived;

    public event EventHandler<TcpConnectionClosedEventArgs>? ConnectionClosed;

    /// <summary>True while listening or while any connection is open.</summary>
    public bool IsRunning => _listener != null || !_connections.IsEmpty;

    public Task<bool> StartAsync(int listenPort, CancellationToken cancellationToken = default)
    {
        // A second start returns true without rebinding, even if the port differs.
        if (_listener != null) return Task.FromResult(true);
        try
        {
            var listener = new TcpListener(IPAddress.IPv6Any, listenPort);
            // Dual mode on IPv6Any also accepts IPv4. Such peers arrive IPv4-mapped, which is why
            // endpoints are normalized.
            listener.Server.DualMode = true;
            listener.Start();
            _listener = listener;
            _listenCts = new CancellationTokenSource();
            _ = AcceptLoopAsync(listener, _listenCts.Token);
            Log.Information("[TCP-Transport] Listening on port {Port}", listenPort);
            return Task.FromResult(true);
        }
        catch (SocketException ex)
        {
            Log.Warning(ex, "[TCP-Transport] Could not listen on port {Port}", listenPort);
            return Task.FromResult(false);
        }
    }

    public async Task<bool> ConnectAsync(IPEndPoint remoteEndpoint, CancellationToken cancellationToken = default)
    {
        var key = Normalize(remoteEndpoint);
        // Reuses any existing connection to this endpoint, inbound or outbound, and makes it the
        // default send target.
        if (_connections.ContainsKey(key))
        {
            _lastOutbound = key;
            return true;
        }

        var client = new TcpClient(remoteEndpoint.AddressFamily) { NoDelay = true };
        try
        {
            await client.ConnectAsync(remoteEndpoint, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is SocketException or OperationCanceledException)
        {
            client.Dispose();
            // Cancellation by the caller is rethrown. Any other cancellation counts as a failed
            // connect.
            if (ex is OperationCanceledException && cancellationToken.IsCancellationRequested) throw;
            Log.Debug("[TCP-Transport] Connect to {Endpoint} failed: {Message}", remoteEndpoint, ex.Message);
            return false;
        }

        AddConnection(client, key);
        _lastOutbound = key;
        return true;
    }

    public void RegisterPeerEndpoint(string publicKey, IPEndPoint endpoint)
    {
        if (string.IsNullOrEmpty(publicKey)) return;
        // Only records the mapping. Keyed sends return 0 until a connection to that endpoint
        // exists.
        _peerEndpoints[publicKey] = Normalize(endpoint);
    }

    public Task<int> SendAsync(byte[] data, CancellationToken cancellationToken = default)
    {
        // Falls back to any open connection once the last outbound one has closed, and returns 0
        // when none is open.
        var target = _lastOutbound != null && _connections.TryGetValue(_lastOutbound, out var last)
            ? last
            : _connections.Values.FirstOrDefault();
        return target == null ? Task.FromResult(0) : WriteFrameAsync(target, data, cancellationToken);
    }

    public Task<int> SendAsync(string publicKey, byte[] data, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrEmpty(publicKey) ||
            !_peerEndpoints.TryGetValue(publicKey, out var endpoint) ||
            !_connections.TryGetValue(endpoint, out var connection))
            return Task.FromResult(0);
        return WriteFrameAsync(connection, data, cancellationToken);
    }

    public void Disconnect(IPEndPoint remoteEndpoint)
    {
        if (_connections.TryGetValue(Normalize(remoteEndpoint), out var connection))
            Close(connection);
    }

    public void Stop()
    {
        try { _listenCts?.Cancel(); } catch (ObjectDisposedException) { }
        _listener?.Stop();
        _listener = null;
        _listenCts?.Dispose();
        _listenCts = null;
        // Copied first because Close removes entries from the dictionary. Each connection still
        // raises ConnectionClosed.
        foreach (var c in _connections.Values.ToList())
            Close(c);
        _peerEndpoints.Clear();
    }

    public void Dispose()
    {
        Stop();
        GC.SuppressFinalize(this);
    }

    private static IPEndPoint Normalize(IPEndPoint ep)
        => ep.Address.IsIPv4MappedToIPv6 ? new IPEndPoint(ep.Address.MapToIPv4(), ep.Port) : ep;

    private async Task AcceptLoopAsync(TcpListener listener, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync(token).ConfigureAwait(false);
            }
            catch (Exception) when (token.IsCancellationRequested) { return; }
            catch (ObjectDisposedException) { return; }
            catch (SocketException ex)
            {
                Log.Debug(ex, "[TCP-Transport] Accept failed");
                // A failed accept does not stop listening.
                continue;
            }
            client.NoDelay = true;
            var remote = Normalize((IPEndPoint)client.Client.RemoteEndPoint!);
            Log.Debug("[TCP-Transport] Inbound connection from {Endpoint}", remote);
            AddConnection(client, remote);
        }
    }

    private void AddConnection(TcpClient client, IPEndPoint remote)
    {
        var connection = new Connection { Client = client, Stream = client.GetStream(), Remote = remote };
        // The replaced connection is closed without an event, so subscribers do not see the
        // endpoint as gone. Removing it before inserting keeps its later Close from evicting the
        // new one.
        if (_connections.TryRemove(remote, out var old))
            Close(old, raise: false);
        _connections[remote] = connection;
        _ = ReadLoopAsync(connection);
    }

    private async Task ReadLoopAsync(Connection c)
    {
        var header = new byte[2];
        try
        {
            while (!c.Cts.IsCancellationRequested)
            {
                // A peer that closes mid-frame or between frames ends the loop with
                // EndOfStreamException.
                await c.Stream.ReadExactlyAsync(header, c.Cts.Token).ConfigureAwait(false);
                var length = BinaryPrimitives.ReadUInt16BigEndian(header);
                // Zero-length frames carry nothing and are skipped. WriteFrameAsync never sends
                // them.
                if (length == 0) continue;
                var payload = new byte[length];
                await c.Stream.ReadExactlyAsync(payload, c.Cts.Token).ConfigureAwait(false);
                try
                {
                    PacketReceived?.Invoke(this, new TcpPacketReceivedEventArgs { Data = payload, RemoteEndpoint = c.Remote });
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "[TCP-Transport] PacketReceived handler failed");
                }
            }
        }
        catch (Exception ex) when (ex is EndOfStreamException or IOException or OperationCanceledException or ObjectDisposedException or SocketException)
        {
            // Connection ended.
        }
        // Every way out of the loop closes the connection. The event is raised unless another path
        // already closed it.
        Close(c);
    }

    private async Task<int> WriteFrameAsync(Connection c, byte[] data, CancellationToken cancellationToken)
    {
        // Example: a 1420-byte packet gets header 0x05 0x8C, giving a 1422-byte frame.
        if (data.Length == 0 || data.Length > MaxFrameSize) return 0;
        var frame = new byte[2 + data.Length];
        BinaryPrimitives.WriteUInt16BigEndian(frame, (ushort)data.Length);
        data.CopyTo(frame, 2);
        await c.WriteLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await c.Stream.WriteAsync(frame, cancellationToken).ConfigureAwait(false);
            return data.Length;
        }
        catch (Exception ex) when (ex is IOException or ObjectDisposedException or SocketException)
        {
            Log.Debug("[TCP-Transport] Write to {Endpoint} failed: {Message}", c.Remote, ex.Message);
            // A failed write closes the connection, which also ends its read loop.
            Close(c);
            return 0;
        }
        finally
        {
            c.WriteLock.Release();
        }
    }

    private void Close(Connection c, bool raise = true)
    {
        // Removal matches both endpoint and instance, so a stale connection cannot evict its
        // replacement. Only the call that actually removes it raises the event. With raise false
        // the caller has already removed it.
        if (!_connections.TryRemove(new KeyValuePair<IPEndPoint, Connection>(c.Remote, c)) && raise)
            return; // already closed
        try { c.Cts.Cancel(); } catch (ObjectDisposedException) { }
        // Disposing the client aborts any pending read or write on the stream.
        c.Client.Dispose();
        if (!raise) return;
        try
        {
            ConnectionClosed?.Invoke(this, new TcpConnectionClosedEventArgs { RemoteEndpoint = c.Remote });
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[TCP-Transport] ConnectionClosed handler failed");
        }
    }
}
