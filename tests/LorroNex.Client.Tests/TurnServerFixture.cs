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

    private readonly Process? _process;
    private readonly string _dir = Path.Combine(Path.GetTempPath(), "lnx-turn-" + Guid.NewGuid().ToString("N"));

    public IPEndPoint Endpoint { get; }
    public bool Available => _process is { HasExited: false };

    public TurnServerFixture()
    {
        var port = FreeUdpPort();
        Endpoint = new IPEndPoint(IPAddress.Loopback, port);
        var exe = new[] { "/usr/bin/turnserver", "/usr/sbin/turnserver" }.FirstOrDefault(File.Exists);
        if (exe == null) return;

        Directory.CreateDirectory(_dir);
        var args = $"-n --listening-ip=127.0.0.1 --listening-port={port} --relay-ip=127.0.0.1 " +
                   $"--lt-cred-mech --user={User}:{Password} --realm=lorronex.test --no-tls --no-dtls --no-cli " +
                   $"--allow-loopback-peers --userdb={Path.Combine(_dir, "turndb")} --pidfile={Path.Combine(_dir, "pid")} --log-file=stdout";
        _process = Process.Start(new ProcessStartInfo(exe, args) { RedirectStandardOutput = true, RedirectStandardError = true });
        _process!.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        WaitUntilListening(port);
    }

    private static int FreeUdpPort()
    {
        using var s = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)s.Client.LocalEndPoint!).Port;
    }

    private static void WaitUntilListening(int port)
    {
        for (var i = 0; i < 50; i++)
        {
            try
            {
                using var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            }
            catch (SocketException)
            {
                return; // port taken: the server has bound it
            }
            Thread.Sleep(100);
        }
    }

    public void Dispose()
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
        try { Directory.Delete(_dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}
