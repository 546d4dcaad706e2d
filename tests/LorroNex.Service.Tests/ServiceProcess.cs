/*
 * Runs the built service as a child process for tests. Each instance gets a fresh temporary data
 * directory, and HOME, TMPDIR and the config home are created inside it. The constructor starts
 * the process and collects its stdout and stderr into one buffer. ConnectAsync then polls the data
 * directory for the port and token files the service writes, and builds an HttpClient that sends
 * the token and a loopback Host header. Dispose kills the process if it is still running and
 * deletes the directory. Start is public so a test can launch a second service on an existing
 * directory.
 */
using System.Diagnostics;
using System.Net.Http.Json;
using System.Reflection;
using System.Text;

namespace LorroNex.Service.Tests;

/// <summary>
/// The built LorroNex service (010) as its own process with a data directory, HOME and TMPDIR of
/// its own; optionally started inside a network namespace.
/// </summary>
public sealed class ServiceProcess : IDisposable
{
    private readonly Process _process;
    /// <summary>
    /// The two output handlers append to this on thread-pool threads, so every access below takes
    /// the lock.
    /// </summary>
    private readonly StringBuilder _output = new();

    public ServiceProcess(string? netns = null, IDictionary<string, string>? environment = null)
    {
        DataDir = Directory.CreateTempSubdirectory("lorronex-svc-").FullName;
        _process = Start(DataDir, netns, environment);
        // e.Data is null when the stream ends; AppendLine(null) just adds an empty line.
        _process.OutputDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
        _process.ErrorDataReceived += (_, e) => { lock (_output) _output.AppendLine(e.Data); };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
    }

    public string DataDir { get; }
    public string Output { get { lock (_output) return _output.ToString(); } }
    public Process Process => _process;

    /// <summary>
    /// Reads an assembly-level metadata value by key. Single throws if the key is absent or
    /// repeated, so a build without the ServiceDll entry fails at once.
    /// </summary>
    public static string Dll(string key) => typeof(ServiceProcess).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
        .Single(a => a.Key == key).Value!;

    /// <summary>Starts a service on <paramref name="dataDir"/>; HOME and TMPDIR are made inside it.</summary>
    public static Process Start(string dataDir, string? netns = null, IDictionary<string, string>? environment = null)
    {
        // Falls back to dotnet on PATH when DOTNET_HOST_PATH is not set.
        var dotnet = Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet";
        // With a namespace, the started program is ip and the command becomes "ip netns exec
        // <netns> <dotnet> <dll>", so dotnet runs inside that namespace.
        var psi = new ProcessStartInfo(netns == null ? dotnet : "ip")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = dataDir
        };
        // ArgumentList passes each argument unchanged, with no quoting involved.
        foreach (var arg in netns == null ? new[] { Dll("ServiceDll") } : new[] { "netns", "exec", netns, dotnet, Dll("ServiceDll") })
        {
            psi.ArgumentList.Add(arg);
        }

        var home = Directory.CreateDirectory(Path.Combine(dataDir, "home")).FullName;
        psi.Environment["LORRONEX_DATA_DIR"] = dataDir;
        psi.Environment["HOME"] = home;
        psi.Environment["TMPDIR"] = Directory.CreateDirectory(Path.Combine(dataDir, "tmp")).FullName;
        psi.Environment["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
        // Caller entries are applied last, so they can override any of the four variables set
        // above.
        foreach (var (key, value) in environment ?? new Dictionary<string, string>())
        {
            psi.Environment[key] = value;
        }

        return Process.Start(psi)!;
    }

    /// <summary>
    /// Waits for the port and token files the local API writes, and returns a client for it.
    /// </summary>
    public async Task<HttpClient> ConnectAsync(string host = "127.0.0.1", TimeSpan? timeout = null)
    {
        var portFile = Path.Combine(DataDir, "local-api.port");
        var tokenFile = Path.Combine(DataDir, "local-api.token");
        var deadline = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(60));
        while (!(File.Exists(portFile) && File.Exists(tokenFile)))
        {
            // Gives up if the process exits before both files exist, or once the deadline passes.
            // Everything the service printed is included in the message.
            if (_process.HasExited || DateTime.UtcNow > deadline)
            {
                throw new InvalidOperationException("service did not start its local API:\n" + Output);
            }
            await Task.Delay(200);
        }

        // Turning the proxy off keeps a proxy set in the environment from rerouting loopback
        // requests.
        var client = new HttpClient(new SocketsHttpHandler { UseProxy = false })
        {
            // The host argument decides which address is dialed. The port text is trimmed of a
            // trailing newline before it goes into the URI.
            BaseAddress = new Uri($"http://{host}:{(await File.ReadAllTextAsync(portFile)).Trim()}"),
            Timeout = TimeSpan.FromSeconds(30)
        };
        client.DefaultRequestHeaders.Host = "127.0.0.1";
        client.DefaultRequestHeaders.Add("X-Auth-Token", (await File.ReadAllTextAsync(tokenFile)).Trim());
        // The port file is written half a second after Kestrel starts; a first request settles it.
        for (var i = 0; i < 50; i++)
        {
            // Up to 50 tries, 200 ms apart, or about 10 seconds. A non-success status also throws
            // HttpRequestException and is retried. The when filter lets the 50th failure
            // propagate.
            try { (await client.GetAsync("/health")).EnsureSuccessStatusCode(); break; }
            catch (HttpRequestException) when (i < 49) { await Task.Delay(200); }
        }
        return client;
    }

    public void Dispose()
    {
        try
        {
            // HasExited and Kill can throw InvalidOperationException once the process can no
            // longer be queried; the catch lets Dispose go on to clean up.
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit(10000);
            }
        }
        catch (InvalidOperationException)
        {
        }
        _process.Dispose();
        // Only IO and access errors from the delete are swallowed, so a file still held does not
        // make Dispose throw.
        try { Directory.Delete(DataDir, recursive: true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
    }
}
