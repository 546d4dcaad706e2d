using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace LorroNex.Client.Tests;

/// <summary>
/// Runs coturn's turnserver (Debian package coturn) on 127.0.0.1 for the TURN/STUN tests;
/// Available is false when the binary is not installed.
/// </summary>
public sealed class TurnServerFixture : IDisposable
{
    public const string User = "alice";
    public const string Password = "secret";

    private Process? _process;
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "lnx-turn-" + Guid.NewGuid().ToString("N"));

    public IPEndPoint Endpoint { get; } = new(IPAddress.Loopback, 0);
    public bool Available => _process is { HasExited: false };

    public TurnServerFixture()
    {
        var exe = new[] { "/usr/bin/turnserver", "/usr/sbin/turnserver" }.FirstOrDefault(File.Exists);
        if (exe == null) return;

        Directory.CreateDirectory(_dir);
        // turnserver does not give up on a port someone else holds, it retries the bind and stays
        // silent; so a server that answers no STUN binding request is replaced on a fresh port.
        // UDP only (--no-tcp): a TCP socket on the port, even in TIME_WAIT, would block its start.
        // One relay thread: with more, listener sockets join the port one by one and a client's
        // packets can move to a thread that does not know its allocation.
        for (var attempt = 1; ; attempt++)
        {
            var port = FreeUdpPort();
            Endpoint = new IPEndPoint(IPAddress.Loopback, port);
            var args = $"-n --listening-ip=127.0.0.1 --listening-port={port} --relay-ip=127.0.0.1 --relay-threads=1 " +
                       $"--lt-cred-mech --user={User}:{Password} --realm=lorronex.test --no-tcp --no-tls --no-dtls --no-cli " +
                       $"--allow-loopback-peers --userdb={Path.Combine(_dir, $"turndb{attempt}")} --pidfile={Path.Combine(_dir, "pid")} --log-file=stdout";
            _process = Process.Start(new ProcessStartInfo(exe, args) { RedirectStandardOutput = true, RedirectStandardError = true });
            _process!.OutputDataReceived += (_, _) => { };
            _process.ErrorDataReceived += (_, _) => { };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
            if (AnswersStunBinding(Endpoint) || attempt == 3) return;
            Stop();
        }
    }

    private static int FreeUdpPort()
    {
        using var s = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)s.Client.LocalEndPoint!).Port;
    }

    private static bool AnswersStunBinding(IPEndPoint server)
    {
        var request = new byte[20]; // Binding request: type 0x0001, length 0, magic cookie, transaction id
        request[1] = 1;
        new byte[] { 0x21, 0x12, 0xA4, 0x42 }.CopyTo(request, 4);
        Random.Shared.NextBytes(request.AsSpan(8));
        using var client = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        client.Client.ReceiveTimeout = 200;
        for (var sw = Stopwatch.StartNew(); sw.Elapsed < TimeSpan.FromSeconds(10);)
        {
            try
            {
                client.Send(request, request.Length, server);
                IPEndPoint? from = null;
                if (client.Receive(ref from).Length >= 20) return true;
            }
            catch (SocketException) { }
        }
        return false;
    }

    private void Stop()
    {
        try
        {
            if (_process is { HasExited: false })
            {
                _process.Kill();
                _process.WaitForExit(3000);
            }
        }
        catch (InvalidOperationException) { }
        _process?.Dispose();
        _process = null;
    }

    public void Dispose()
    {
        Stop();
        try { Directory.Delete(_dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}
