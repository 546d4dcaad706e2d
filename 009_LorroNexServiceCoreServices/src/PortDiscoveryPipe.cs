/*
 * Answers port-discovery requests over a named pipe whose name includes the current process's
 * session ID. Start launches a loop that creates a pipe server instance, waits for a client, hands
 * the connected stream to its own task and immediately creates the next instance. Each client must
 * send the line DISCOVER within two seconds. It gets back one JSON line with the constructor's
 * port, a protocol version and the process ID, or an error line for any other request. Dispose
 * cancels the shared token, waits briefly for the loop and releases the token source.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using Serilog;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Named Pipe 实现端口发现机制。
/// Service 启动后监听 Named Pipe，Host 通过握手获取实际端口。
/// </summary>
public sealed class PortDiscoveryPipe : IDisposable
{
    private const string PipeNamePrefix = "LorroNex-Service-Discovery";
    private readonly int _port;
    private readonly string _pipeName;
    private readonly ILogger<PortDiscoveryPipe> _logger;
    private readonly CancellationTokenSource _cts = new();
    private Task? _acceptLoop;
    /// <summary>
    /// 0 until Dispose runs; Interlocked.Exchange makes the disposal body run at most once.
    /// </summary>
    private int _disposed;

    public PortDiscoveryPipe(int port, ILogger<PortDiscoveryPipe> logger)
    {
        _port = port;
        _logger = logger;
        // 会话隔离：按会话 ID 命名，确保不同用户会话有独立管道
        var sessionId = Process.GetCurrentProcess().SessionId;
        // For example, session 1 gives the name LorroNex-Service-Discovery-1.
        _pipeName = $"{PipeNamePrefix}-{sessionId}";
    }

    public string PipeName => _pipeName;

    public void Start()
    {
        // A second call returns without starting another loop.
        if (_acceptLoop != null) return;
        _acceptLoop = Task.Run(() => AcceptLoopAsync(_cts.Token));
        Log.Information("PortDiscoveryPipe started: {PipeName}", _pipeName);
    }

    private async Task AcceptLoopAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            NamedPipeServerStream? server = null;
            try
            {
                // -1 allows any number of instances, so a new one can listen while earlier clients
                // are still being answered.
                server = new NamedPipeServerStream(
                    _pipeName,
                    PipeDirection.InOut,
                    maxNumberOfServerInstances: -1,
                    PipeTransmissionMode.Byte,
                    PipeOptions.Asynchronous);

                // Cancellation here ends the loop. Any other failure disposes the instance, waits
                // 1 second and tries again.
                await server.WaitForConnectionAsync(cancellationToken).ConfigureAwait(false);

                // 每个连接独立处理，server 的所有权转交给 HandleClientAsync
                _ = Task.Run(() => HandleClientAsync(server, cancellationToken), cancellationToken);
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                server?.Dispose();
                return;
            }
            catch (Exception ex)
            {
                server?.Dispose();
                Log.Debug(ex, "PortDiscoveryPipe: accept loop exception, retrying in 1s");
                try { await Task.Delay(TimeSpan.FromSeconds(1), cancellationToken).ConfigureAwait(false); }
                catch (OperationCanceledException) { return; }
            }
        }
    }

    private async Task HandleClientAsync(NamedPipeServerStream server, CancellationToken cancellationToken)
    {
        using (server)
        using (var clientCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
        {
            // A single 2-second budget covers both reading the request and writing the reply. It
            // also ends early when the shared token cancels.
            clientCts.CancelAfter(TimeSpan.FromSeconds(2));
            var clientToken = clientCts.Token;

            try
            {
                using var reader = new StreamReader(server, Encoding.ASCII, detectEncodingFromByteOrderMarks: false, bufferSize: 64, leaveOpen: true);
                var sb = new StringBuilder();
                var buf = new char[1];
                // Reads one character at a time until a newline, end of stream or 64 characters.
                // Example: "discover\r\n" stops at '\n', Trim drops the '\r', and the
                // case-insensitive compare accepts it.
                while (sb.Length < 64)
                {
                    if (clientToken.IsCancellationRequested) return;
                    var read = await reader.ReadAsync(buf, clientToken).ConfigureAwait(false);
                    if (read == 0 || buf[0] == '\n') break;
                    sb.Append(buf[0]);
                }

                var request = sb.ToString().Trim();
                if (!string.Equals(request, "DISCOVER", StringComparison.OrdinalIgnoreCase))
                {
                    await WriteLineAsync(server, "ERR unknown_request", clientToken).ConfigureAwait(false);
                    return;
                }

                // 握手：返回实际监听端口与协议版本
                var payload = JsonSerializer.Serialize(new
                {
                    port = _port,
                    protocolVersion = "1.0.0",
                    pid = Process.GetCurrentProcess().Id
                });
                // The reply is one JSON object, for example
                // {"port":5000,"protocolVersion":"1.0.0","pid":…}, followed by a newline.
                await WriteLineAsync(server, payload, clientToken).ConfigureAwait(false);
            }
            catch (OperationCanceledException)
            {
                Log.Debug("PortDiscoveryPipe: client timed out or server shutting down");
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "PortDiscoveryPipe: client handling exception");
            }
        }
    }

    private static async Task WriteLineAsync(NamedPipeServerStream server, string line, CancellationToken cancellationToken)
    {
        // Replies are UTF-8 with a trailing '\n', while requests are decoded as ASCII.
        var bytes = Encoding.UTF8.GetBytes(line + "\n");
        await server.WriteAsync(bytes, cancellationToken).ConfigureAwait(false);
        await server.FlushAsync(cancellationToken).ConfigureAwait(false);
    }

    public void Dispose()
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0) return;
        try { _cts.Cancel(); } catch (Exception ex) { Log.Debug(ex, "[PortDiscoveryPipe] Error cancelling CTS during dispose"); }
        // Waits at most 1 second for the accept loop. Client handlers are not awaited; they stop
        // through the cancelled linked token.
        try { _acceptLoop?.Wait(TimeSpan.FromSeconds(1)); } catch (Exception ex) { Log.Debug(ex, "[PortDiscoveryPipe] Error awaiting accept loop during dispose"); }
        _cts.Dispose();
    }
}
