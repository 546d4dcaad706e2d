/*
 * Keeps at most one client WebSocket link and moves binary messages across it. ConnectAsync tears
 * down any earlier link, opens a new socket, and publishes the socket, its cancellation source and
 * its URL together under a lock. It then starts a background receive loop that reassembles each
 * message and raises PacketReceived with a copy of the bytes. SendAsync writes each array as one
 * complete binary message, one send at a time. Disconnect detaches the published socket and source
 * under the same lock, cancels the loop and aborts the socket, and Dispose calls it.
 */
using System.Net.WebSockets;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Carries WireGuard packets over one WebSocket link (one binary message per packet),
/// the last fallback when UDP and TCP are both blocked.
/// </summary>
public class WebSocketTransportService : IWebSocketTransportService, IDisposable
{
    /// <summary>
    /// Starting receive buffer of 64 KiB; the receive loop doubles it whenever a message fills it,
    /// and keeps the larger buffer for later messages.
    /// </summary>
    private const int ReceiveBufferSize = 64 * 1024;

    /// <summary>
    /// Serialises SendAsync calls so two sends never overlap on one socket.
    /// </summary>
    private readonly SemaphoreSlim _sendLock = new(1, 1);
    /// <summary>
    /// Guards _socket, _receiveCts and _url, which ConnectAsync and Disconnect swap as one unit.
    /// </summary>
    private readonly object _gate = new();
    private ClientWebSocket? _socket;
    private CancellationTokenSource? _receiveCts;
    private string? _url;

    public event EventHandler<WebSocketPacketReceivedEventArgs>? PacketReceived;

    public bool IsConnected => _socket?.State == WebSocketState.Open;

    public async Task<bool> ConnectAsync(string url, CancellationToken cancellationToken = default)
    {
        // Connecting again to the same URL, compared case-insensitively, while the link is open
        // changes nothing and reports success.
        if (IsConnected && string.Equals(_url, url, StringComparison.OrdinalIgnoreCase))
            return true;

        // The previous link is torn down first, even if the new connect then fails.
        Disconnect();
        var socket = new ClientWebSocket();
        socket.Options.KeepAliveInterval = TimeSpan.FromSeconds(20);
        try
        {
            await socket.ConnectAsync(new Uri(url), cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is WebSocketException or UriFormatException or System.Net.Http.HttpRequestException or OperationCanceledException)
        {
            socket.Dispose();
            // A cancellation through the caller's own token is rethrown; every other listed
            // failure is logged and returns false.
            if (ex is OperationCanceledException && cancellationToken.IsCancellationRequested) throw;
            Log.Debug("[WS-Transport] Connect to {Url} failed: {Message}", url, ex.Message);
            return false;
        }

        // A fresh cancellation source for each link, which Disconnect later cancels and disposes.
        var cts = new CancellationTokenSource();
        lock (_gate)
        {
            _socket = socket;
            _receiveCts = cts;
            _url = url;
        }
        // Fire-and-forget: the loop receives this socket and token directly, so it keeps working
        // on this link even after the fields are replaced.
        _ = ReceiveLoopAsync(socket, url, cts.Token);
        Log.Information("[WS-Transport] Connected to {Url}", url);
        return true;
    }

    public async Task<int> SendAsync(byte[] data, CancellationToken cancellationToken = default)
    {
        // Reads the field once so a concurrent Disconnect cannot null it mid-call; a closed socket
        // or an empty array returns 0 without sending.
        var socket = _socket;
        if (socket == null || socket.State != WebSocketState.Open || data.Length == 0)
            return 0;
        await _sendLock.WaitAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            await socket.SendAsync(data, WebSocketMessageType.Binary, true, cancellationToken).ConfigureAwait(false);
            // The whole array went out as one message, so its length is the byte count; failures
            // below return 0 instead of throwing.
            return data.Length;
        }
        catch (Exception ex) when (ex is WebSocketException or ObjectDisposedException or InvalidOperationException)
        {
            Log.Debug("[WS-Transport] Send failed: {Message}", ex.Message);
            return 0;
        }
        finally
        {
            _sendLock.Release();
        }
    }

    public void Disconnect()
    {
        ClientWebSocket? socket;
        CancellationTokenSource? cts;
        lock (_gate)
        {
            socket = _socket;
            cts = _receiveCts;
            _socket = null;
            _receiveCts = null;
            _url = null;
        }
        // Cancelling wakes the pending ReceiveAsync in the loop; Abort then drops the connection
        // without a close handshake.
        try { cts?.Cancel(); } catch (ObjectDisposedException) { }
        socket?.Abort();
        socket?.Dispose();
        cts?.Dispose();
    }

    public void Dispose()
    {
        Disconnect();
        GC.SuppressFinalize(this);
    }

    private async Task ReceiveLoopAsync(ClientWebSocket socket, string url, CancellationToken token)
    {
        var buffer = new byte[ReceiveBufferSize];
        try
        {
            // The loop ends on cancellation, on a socket leaving Open or on a Close message, and
            // the listed exceptions also end it quietly.
            while (!token.IsCancellationRequested && socket.State == WebSocketState.Open)
            {
                var count = 0;
                WebSocketReceiveResult result;
                do
                {
                    // Grows only when the fragments read so far fill the buffer exactly; a 100 KiB
                    // message reads 64 KiB, then the buffer doubles to 128 KiB and the remaining
                    // 36 KiB lands at offset 65536.
                    if (count == buffer.Length)
                        Array.Resize(ref buffer, buffer.Length * 2);
                    result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer, count, buffer.Length - count), token).ConfigureAwait(false);
                    count += result.Count;
                } while (!result.EndOfMessage && result.MessageType != WebSocketMessageType.Close);

                if (result.MessageType == WebSocketMessageType.Close)
                    break;
                // Text messages and empty binary messages are skipped without ending the link.
                if (result.MessageType != WebSocketMessageType.Binary || count == 0)
                    continue;

                try
                {
                    // Copies the bytes so handlers keep a stable array while the buffer is reused
                    // for the next message.
                    PacketReceived?.Invoke(this, new WebSocketPacketReceivedEventArgs { Data = buffer.AsSpan(0, count).ToArray() });
                }
                catch (Exception ex)
                {
                    // A throwing handler is logged and receiving continues.
                    Log.Debug(ex, "[WS-Transport] PacketReceived handler failed");
                }
            }
        }
        catch (Exception ex) when (ex is WebSocketException or OperationCanceledException or ObjectDisposedException)
        {
            // Link ended.
        }
        Log.Debug("[WS-Transport] Link to {Url} closed", url);
    }
}
