using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace LorroNex.Gui.Core.Tests;

/// <summary>
/// Runs the coordination stand-in and the LorroNex service (010) as their own processes on free
/// loopback ports, the service with its own data directory. This test process points
/// LORRONEX_DATA_DIR (where the GUI finds the service's port and token files) and
/// XDG_CONFIG_HOME (the GUI's own settings) at temporary directories.
/// </summary>
public sealed class ServiceFixture : IDisposable
{
    public const string NetworkId = "3c9a7e52-1d4b-4f6a-8b2c-5e0d9f1a7b34";
    public const string JoinCode = "gui-tests";

    private readonly Process _server;
    private readonly Process _service;
    private readonly StringBuilder _serviceOutput = new();

    public ServiceFixture()
    {
        Root = Directory.CreateTempSubdirectory("lorronex-gui-tests-").FullName;
        DataDir = Path.Combine(Root, "data");
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("LORRONEX_DATA_DIR", DataDir);
        // Created here: for a missing folder GetFolderPath(ApplicationData) returns "", and the GUI
        // falls back to ~/.lorronex.
        var configDir = Directory.CreateDirectory(Path.Combine(Root, "config")).FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configDir);

        ServerUrl = $"http://127.0.0.1:{FreePort()}";
        _server = Start(Dll("ServerDll"), false, null, null,
            "--urls", ServerUrl,
            "--Networks:0:Id=" + NetworkId, "--Networks:0:JoinCode=" + JoinCode, "--Networks:0:Cidr=100.64.7.0/24");

        ApiPort = FreePort();
        // Own interface name and WireGuard port, so the service of another test run beside this one
        // does not collide with ours.
        File.WriteAllText(Path.Combine(DataDir, "config.yaml"),
            $"api:\n  local_api_port: {ApiPort}\nnetwork:\n  interface_name: lnxguitest\n  listen_port: {FreePort()}\n");
        // From its apphost: under "dotnet" the GUI would not find it running
        // (ServiceProcessManager.IsServiceRunning looks for the service's process name).
        _service = Start(Dll("ServiceDll"), true, DataDir, _serviceOutput);

        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
        for (var deadline = DateTime.UtcNow.AddSeconds(60); ; Thread.Sleep(250))
        {
            try
            {
                if (File.Exists(Path.Combine(DataDir, "local-api.token"))
                    && File.Exists(Path.Combine(DataDir, "local-api.port"))
                    && http.GetAsync($"http://127.0.0.1:{ApiPort}/health").Result.IsSuccessStatusCode)
                    break;
            }
            catch (Exception) when (DateTime.UtcNow < deadline && !_service.HasExited)
            {
            }
            if (DateTime.UtcNow >= deadline || _service.HasExited)
                throw new InvalidOperationException("The service did not come up:\n" + ServiceOutput);
        }
    }

    public string Root { get; }
    public string DataDir { get; }
    public string ServerUrl { get; }
    public int ApiPort { get; }

    public string ServiceOutput
    {
        get { lock (_serviceOutput) return _serviceOutput.ToString(); }
    }

    /// <summary>Connecting brings up a TUN device: root and /dev/net/tun (CI has both).</summary>
    public static string? TunMissing =>
        !Environment.IsPrivilegedProcess ? "needs root for the TUN device"
        : !File.Exists("/dev/net/tun") ? "needs /dev/net/tun"
        : null;

    private static string Dll(string key) => typeof(ServiceFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .Single(a => a.Key == key).Value!;

    private static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    private static Process Start(string dll, bool appHost, string? dataDir, StringBuilder? output, params string[] args)
    {
        var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
        var start = new ProcessStartInfo(appHost ? Path.ChangeExtension(dll, OperatingSystem.IsWindows() ? ".exe" : null) : dotnet)
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = Path.GetDirectoryName(dll)!
        };
        if (!appHost)
            start.ArgumentList.Add(dll);
        else if (Path.IsPathRooted(dotnet))
            start.Environment["DOTNET_ROOT"] = Path.GetDirectoryName(dotnet);
        foreach (var arg in args)
            start.ArgumentList.Add(arg);
        if (dataDir != null)
            start.Environment["LORRONEX_DATA_DIR"] = dataDir;
        var process = Process.Start(start)!;
        DataReceivedEventHandler sink = (_, e) =>
        {
            if (output != null && e.Data != null)
                lock (output) output.AppendLine(e.Data);
        };
        process.OutputDataReceived += sink;
        process.ErrorDataReceived += sink;
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    public void Dispose()
    {
        foreach (var process in new[] { _service, _server })
        {
            if (!process.HasExited && OperatingSystem.IsLinux())
            {
                // SIGTERM first, so the service takes its interface and routes down itself.
                Process.Start("kill", ["-TERM", process.Id.ToString()])?.WaitForExit(5_000);
                process.WaitForExit(15_000);
            }
            if (!process.HasExited)
            {
                process.Kill(entireProcessTree: true);
                process.WaitForExit(10_000);
            }
            process.Dispose();
        }
        try { Directory.Delete(Root, recursive: true); } catch (IOException) { }
    }
}
