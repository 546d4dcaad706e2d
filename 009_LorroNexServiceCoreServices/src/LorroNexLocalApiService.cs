/*
 * Hosts a small ASP.NET Core HTTP API inside the service process. It listens on loopback by
 * default, or on one address taken from the environment or config. StartAsync resolves the bind
 * addresses and creates an auth provider, then walks a list of candidate ports until one web host
 * starts. The port that wins is published through a port file and a named-pipe discovery server.
 * Requests pass a Host/Origin filter, then a token check on /api/ paths, before reaching
 * controllers. _app and _cts change only under _stateLock, and StopAsync, DisposeAsync and failed
 * starts all tear down through CleanupAsync.
 */
using System.Diagnostics;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Serilog;
using LorroNex.Client.Services;
using LorroNex.Service.Core.Contracts;

namespace LorroNex.Service.Core.Services;

public class LorroNexLocalApiService : ILorroNexLocalApiService, IAsyncDisposable
{
    /// <summary>
    /// Non-null while a host instance is registered; StartAsync's early return and IsRunning both
    /// read it under _stateLock. It is set before the host's startup delay ends, so IsRunning can
    /// already be true during that wait.
    /// </summary>
    private volatile WebApplication? _app;
    /// <summary>
    /// Token passed to RunAsync; CleanupAsync cancels it first and disposes it only after the host
    /// has been stopped.
    /// </summary>
    private volatile CancellationTokenSource? _cts;
    private readonly IServiceProvider _serviceProvider;
    private readonly object _stateLock = new();
    private bool _disposed;
    /// <summary>
    /// Stays 0 until a start succeeds. CleanupAsync does not reset it, so Port keeps reporting the
    /// last bound port after a stop.
    /// </summary>
    private volatile int _port;
    private volatile PortDiscoveryPipe? _portDiscoveryPipe;
    private readonly ILoggerFactory _loggerFactory;
    /// <summary>
    /// Replaced on every StartAsync and registered as a singleton in each web host built
    /// afterwards, so the token middleware validates against this instance.
    /// </summary>
    private LocalApiAuthProvider? _authProvider;

    /// <summary>
    /// Interface(s) the Local API binds to. Defaults to loopback; overridable via the
    /// <c>LORRONEX_LOCAL_API_BIND</c> environment variable or <c>api.local_api_bind_address</c> config key.
    /// The Local API can export the full config including WireGuard private keys, so binding a non-loopback
    /// address is treated as equivalent-to-exposing-root-shell and is only intended for container scenarios where
    /// the container boundary isolates the listener from untrusted networks. A warning is logged when a non-loopback
    /// address is used.
    /// </summary>
    private IReadOnlyList<System.Net.IPAddress> _bindAddresses = new[] { System.Net.IPAddress.Loopback };

    public bool IsRunning
    {
        get { lock (_stateLock) { return _app is not null; } }
    }

    public int Port => _port;

    public LorroNexLocalApiService(IServiceProvider serviceProvider, ILoggerFactory loggerFactory)
    {
        _serviceProvider = serviceProvider;
        _loggerFactory = loggerFactory;
    }

    /// <summary>
    /// Returns once a host has been launched and its startup delay has passed. It throws
    /// InvalidOperationException when no candidate port or OS-assigned port can be started.
    /// </summary>
    public async Task StartAsync(int port, CancellationToken cancellationToken = default)
    {
        lock (_stateLock)
        {
            if (_app is not null)
            {
                Log.Warning("Local API service is already running on port {Port}", _port);
                return;
            }
        }

        // Created before any port attempt, so every retry in TryStartWithPortFallbackAsync
        // registers the same provider.
        _authProvider = new LocalApiAuthProvider();

        // Resolve bind address from config/env BEFORE the port-fallback search — IsPortAvailable() uses
        // _bindAddresses to pick a port, and a non-loopback deploy scenario can make loopback bind fail.
        string? configuredBind = null;
        // Any failure reading config counts as "not configured", which leads ResolveBindAddresses
        // to pick loopback.
        try
        {
            var config = _serviceProvider.GetService<IConfigService>();
            configuredBind = config?.Config?.Api?.LocalApiBindAddress;
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[LocalApi] Failed to read bind address config, falling back to loopback");
        }

        _bindAddresses = ResolveBindAddresses(configuredBind);

        _port = await TryStartWithPortFallbackAsync(port, cancellationToken);
    }

    /// <summary>
    /// Resolves the set of addresses the Local API should bind to. Defaults to loopback; the
    /// <c>LORRONEX_LOCAL_API_BIND</c> env var and <paramref name="configuredAddress"/> can override, with
    /// <c>loopback</c> accepted as a parseable alias. A warning is logged whenever a non-loopback address is
    /// chosen, since the Local API exposes full config export including WireGuard private keys.
    /// </summary>
    internal static List<System.Net.IPAddress> ResolveBindAddresses(string? configuredAddress)
    {
        var fromEnv = Environment.GetEnvironmentVariable("LORRONEX_LOCAL_API_BIND");
        var candidate = !string.IsNullOrWhiteSpace(fromEnv) ? fromEnv : configuredAddress;

        // Blank input, or "loopback" in any letter case with surrounding spaces, selects the
        // loopback set.
        if (string.IsNullOrWhiteSpace(candidate) ||
            candidate.Trim().Equals("loopback", StringComparison.OrdinalIgnoreCase))
        {
            return LoopbackAddresses();
        }

        // Only IP literals are accepted; a host name such as "myhost" fails to parse, logs a
        // warning and falls back to loopback.
        if (!System.Net.IPAddress.TryParse(candidate.Trim(), out var parsed))
        {
            Log.Warning("[LocalApi] Invalid bind address '{Address}', falling back to loopback", candidate);
            return LoopbackAddresses();
        }

        if (!System.Net.IPAddress.IsLoopback(parsed))
        {
            Log.Warning(
                "[LocalApi] SECURITY: Local API binding to non-loopback address {Address}. " +
                "Any host that can reach this machine may control the VPN via the local API " +
                "(config export includes WireGuard private key material).",
                parsed);
        }

        // A configured address always yields exactly one entry, so a wildcard like "::" binds only
        // that single endpoint.
        return new List<System.Net.IPAddress> { parsed };
    }

    /// <summary>
    /// IPv4 loopback always comes first and IPv6 loopback is added only when a test bind succeeds.
    /// The order matters because ProbeFreePort probes index 0.
    /// </summary>
    private static List<System.Net.IPAddress> LoopbackAddresses()
    {
        var loopback = new List<System.Net.IPAddress> { System.Net.IPAddress.Loopback };
        if (System.Net.Sockets.Socket.OSSupportsIPv6 && CanBind(System.Net.IPAddress.IPv6Loopback, 0))
        {
            loopback.Add(System.Net.IPAddress.IPv6Loopback);
        }
        return loopback;
    }

    /// <summary>
    /// Any exception from the listener yields false. The probe uses port 0 so the OS picks an
    /// ephemeral port, and the result doesn't depend on a specific port being free.
    /// </summary>
    private static bool CanBind(System.Net.IPAddress address, int port)
    {
        try
        {
            using var listener = new System.Net.Sockets.TcpListener(new System.Net.IPEndPoint(address, port));
            listener.Start();
            _ = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return true;
        }
        catch
        {
            return false;
        }
    }

    // CSRF gates below run before token validation. They block browser-driven spoofs (DNS rebinding,
    // cross-origin JS, image-tag abuse) but not same-loopback JS attacks — X-Auth-Token on every /api/.*
    // request is the real boundary against those. The loopback port remains exposed to any local process,
    // including malware running as the same OS user, so treat this service as "local API" rather than "secure API".

    internal static bool IsAllowedLoopbackHost(string? host)
    {
        // A missing or blank Host never counts as loopback.
        if (string.IsNullOrWhiteSpace(host))
        {
            return false;
        }

        var normalized = host.Trim();

        // Fast path for the literal forms clients usually send; Request.Host.Host excludes the
        // port, so no port suffix needs stripping.
        if (normalized.Equals("localhost", StringComparison.OrdinalIgnoreCase) ||
            normalized.Equals("127.0.0.1", StringComparison.Ordinal) ||
            normalized.Equals("[::1]", StringComparison.Ordinal) ||
            normalized.Equals("::1", StringComparison.Ordinal))
        {
            return true;
        }

        // Strips brackets so other IPv6 spellings such as "[0:0:0:0:0:0:0:1]" still parse. Any
        // 127.x.x.x address is accepted because IsLoopback covers that range. Names like
        // "example.com" and LAN addresses return false.
        var ipLiteral = normalized.Length >= 2 && normalized[0] == '[' && normalized[^1] == ']'
            ? normalized[1..^1]
            : normalized;

        return System.Net.IPAddress.TryParse(ipLiteral, out var parsed) &&
               System.Net.IPAddress.IsLoopback(parsed);
    }

    /// <summary>
    /// Any non-blank Origin value counts, even a loopback origin, so every request carrying an
    /// Origin header is treated as browser-originated.
    /// </summary>
    private static bool HasBrowserOriginHeader(IHeaderDictionary headers)
    {
        if (!headers.TryGetValue("Origin", out var origins))
        {
            return false;
        }

        return origins.Any(static value => !string.IsNullOrWhiteSpace(value));
    }

    /// <summary>
    /// Only "cross-site" and "same-site" return true; "same-origin", "none" and blank values are
    /// ignored.
    /// </summary>
    private static bool HasCrossSiteFetchHeader(IHeaderDictionary headers)
    {
        if (!headers.TryGetValue("Sec-Fetch-Site", out var values))
        {
            return false;
        }

        foreach (var value in values)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                continue;
            }

            var trimmed = value.Trim();
            if (trimmed.Equals("cross-site", StringComparison.OrdinalIgnoreCase) ||
                trimmed.Equals("same-site", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries the caller's port, then 52399, then 9527, then an OS-assigned port. If the caller
    /// passes 52399 and it is busy, that port is checked twice before 9527 is tried.
    /// </summary>
    private async Task<int> TryStartWithPortFallbackAsync(int preferredPort, CancellationToken cancellationToken)
    {
        var portsToTry = new[] { preferredPort, 52399, 9527 };

        foreach (var port in portsToTry)
        {
            if (IsPortAvailable(port))
            {
                if (await TryStartOnPortAsync(port, cancellationToken))
                {
                    // _port was assigned inside TryStartOnPortAsync on success.
                    return _port;
                }
            }
            else
            {
                Log.Warning("Local API port {Port} is already in use, trying next port", port);
            }
        }

        Log.Warning("All preferred Local API ports are occupied, using random port");
        // Port 0 makes TryStartOnPortAsync probe for a concrete free port before building the
        // host.
        if (await TryStartOnPortAsync(0, cancellationToken))
        {
            return _port;
        }

        throw new InvalidOperationException("Failed to start Local API service on any available port");
    }

    /// <summary>
    /// A port counts as free only if it opens on every bind address; one failure marks it
    /// unavailable. Each listener is stopped at once, so the port is free again for Kestrel.
    /// </summary>
    private bool IsPortAvailable(int port)
    {
        foreach (var address in _bindAddresses)
        {
            try
            {
                using var listener = new System.Net.Sockets.TcpListener(address, port);
                listener.Start();
                listener.Stop();
            }
            catch
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Uses the first bind address only, so with the loopback set the IPv4 result is reused for the
    /// IPv6 endpoint as well.
    /// </summary>
    private static int ProbeFreePort(System.Net.IPAddress address)
    {
        using var listener = new System.Net.Sockets.TcpListener(new System.Net.IPEndPoint(address, 0));
        listener.Start();
        int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>
    /// Any exception, including cancellation of cancellationToken, is logged and triggers
    /// CleanupAsync. The method then returns false so the caller moves to the next port.
    /// </summary>
    private async Task<bool> TryStartOnPortAsync(int port, CancellationToken cancellationToken)
    {
        try
        {
            // A random port is picked here rather than inside the Kestrel callback, so the port
            // file and the discovery pipe publish the port that is really bound. There is a TOCTOU gap
            // between probe-close and Kestrel bind.
            if (port == 0)
            {
                port = ProbeFreePort(_bindAddresses[0]);
            }

            // The environment is Production when the base directory path contains "Program Files"
            // and Development otherwise.
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions
            {
                ContentRootPath = AppContext.BaseDirectory,
                EnvironmentName = AppContext.BaseDirectory.Contains("Program Files")
                    ? Environments.Production
                    : Environments.Development
            });

            ApiStartupConfigurator.ConfigureSharedBuilder(builder);

            // The web host has its own container; this accessor gives controllers access to the
            // service's main provider.
            builder.Services.AddSingleton(new CliServiceAccessor(_serviceProvider));
            // Non-null here because StartAsync assigns it before any port attempt.
            builder.Services.AddSingleton(_authProvider!);

            builder.Services.AddControllers()
                .AddJsonOptions(options =>
                {
                    // JSON responses use camelCase names and omit null properties.
                    options.JsonSerializerOptions.PropertyNamingPolicy = System.Text.Json.JsonNamingPolicy.CamelCase;
                    options.JsonSerializerOptions.DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull;
                });

            // Bind on every interface from _bindAddresses rather than the default localhost-only URL the
            // shared configurator sets, so non-loopback exposure actually takes effect.
            builder.WebHost.ConfigureKestrel(options =>
            {
                foreach (var address in _bindAddresses)
                {
                    var endpoint = new System.Net.IPEndPoint(address, port);
                    options.Listen(endpoint, listenOptions =>
                    {
                        // Every endpoint accepts HTTP/1.1 only.
                        listenOptions.Protocols = HttpProtocols.Http1;
                    });
                }
            });

            var app = builder.Build();

            ApiRequestPipeline.Configure(app);

            // Runs after ApiRequestPipeline.Configure and before the token middleware, so rejected
            // requests never reach token validation. Any one of the three conditions is enough to
            // answer 403.
            app.Use(async (context, next) =>
            {
                if (!IsAllowedLoopbackHost(context.Request.Host.Host) ||
                    HasBrowserOriginHeader(context.Request.Headers) ||
                    HasCrossSiteFetchHeader(context.Request.Headers))
                {
                    Log.Warning(
                        "[LocalApi] Rejected suspicious request: Host={Host}, Origin={Origin}, Sec-Fetch-Site={FetchSite}, Path={Path}",
                        context.Request.Host.Value,
                        context.Request.Headers["Origin"].FirstOrDefault() ?? "<none>",
                        context.Request.Headers["Sec-Fetch-Site"].FirstOrDefault() ?? "<none>",
                        context.Request.Path.Value);
                    context.Response.StatusCode = 403;
                    context.Response.ContentType = "application/json";
                    await context.Response.WriteAsync("{\"success\":false,\"message\":\"Forbidden: non-loopback Host or browser cross-origin request rejected\"}");
                    return;
                }

                await next();
            });

            // Exempt paths are compared exactly and case-sensitively, but the /api/ prefix test
            // ignores case. So "/API/gui/heartbeat" is not exempt and still needs a token, while
            // non-/api/ paths pass without one.
            app.Use(async (context, next) =>
            {
                var path = context.Request.Path.Value ?? "";
                if (path == "/health" || path == "/api/gui/heartbeat" || path == "/api/auth/local-token")
                {
                    await next();
                    return;
                }

                if (path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
                {
                    var authProvider = context.RequestServices.GetService<LocalApiAuthProvider>();
                    var token = context.Request.Headers["X-Auth-Token"].FirstOrDefault();
                    // A missing header gives a null token; a missing provider also results in 401.
                    if (authProvider is null || !authProvider.Validate(token))
                    {
                        context.Response.StatusCode = 401;
                        context.Response.ContentType = "application/json";
                        await context.Response.WriteAsync("{\"success\":false,\"message\":\"Invalid or missing X-Auth-Token\"}");
                        return;
                    }
                }

                await next();
            });

            // Exempt from the token check above, but still subject to the Host/Origin filter.
            app.MapGet("/health", () => new { status = "healthy", timestamp = DateTime.UtcNow });

            app.MapControllers();

            // State is published before the host runs, so a failure later in this method is torn
            // down by CleanupAsync.
            var ctsInternal = new CancellationTokenSource();
            lock (_stateLock)
            {
                _cts = ctsInternal;
                _app = app;
            }
            // The host runs in the background, and its failures are only logged. Passing
            // cancellationToken here only prevents the task from starting if the token is already
            // cancelled.
            _ = Task.Run(async () =>
            {
                try
                {
                    var bindDesc = string.Join(", ", _bindAddresses.Select(a => $"{a}:{port}"));
                    Log.Information("Starting local API service on {Endpoints}", bindDesc);
                    await app.RunAsync(ctsInternal.Token);
                }
                catch (OperationCanceledException)
                {
                    Log.Debug("Local API service stopped (cancelled)");
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Local API service stopped unexpectedly");
                }
            }, cancellationToken);

            // If cancellationToken fires during this wait, Task.Delay throws and the catch tears
            // the host down.
            await Task.Delay(500, cancellationToken);

            // Set only after the delay, just before the port is published to the file and the
            // pipe.
            _port = port;
            TryWritePortFile(port);
            Log.Information("Local API service started successfully on {Endpoints}",
                string.Join(", ", _bindAddresses.Select(a => $"http://{a}:{port}")));

            // Start named pipe server for port discovery (backup mechanism)
            _portDiscoveryPipe = new PortDiscoveryPipe(port, _serviceProvider.GetService<ILogger<PortDiscoveryPipe>>()!);
            // The pipe starts last, so it publishes only a port whose host has passed the startup
            // delay.
            _portDiscoveryPipe.Start();

            return true;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to start local API service on port {Port}", port);
            // Stops whatever host this attempt registered, so the next port attempt starts from
            // empty state.
            await CleanupAsync();
            return false;
        }
    }

    /// <summary>
    /// Disposes the discovery pipe, then the host, then deletes the port file. The token file is
    /// left in place; only DisposeAsync removes it.
    /// </summary>
    public async Task StopAsync()
    {
        Log.Information("Stopping local HTTP API service");

        // Disposing the pipe cancels pending accepts and releases resources.
        try { _portDiscoveryPipe?.Dispose(); } catch (Exception ex) { Serilog.Log.Debug(ex, "[LocalApi] Error disposing PortDiscoveryPipe"); }
        _portDiscoveryPipe = null;

        await CleanupAsync();
        TryDeletePortFile();

        Log.Information("Local HTTP API service stopped");
    }

    /// <summary>
    /// Calling this with nothing running does nothing. Each step logs and swallows its own
    /// exception, so later steps still run.
    /// </summary>
    private async Task CleanupAsync()
    {
        // Snapshot under lock so another thread can't observe a torn
        // transition where _app is set but _cts is already disposed.
        CancellationTokenSource? ctsToDispose;
        WebApplication? appToDispose;
        lock (_stateLock)
        {
            ctsToDispose = _cts;
            _cts = null;
            appToDispose = _app;
            _app = null;
        }

        // Cancelling first ends RunAsync and makes its background task log a cancelled stop.
        if (ctsToDispose is not null)
        {
            try { ctsToDispose.Cancel(); } catch (Exception ex) { Serilog.Log.Debug(ex, "[LocalApi] Error cancelling CTS during cleanup"); }
        }

        if (appToDispose is not null)
        {
            try { await appToDispose.StopAsync(); } catch (Exception ex) { Log.Debug(ex, "Error stopping local API service"); }
            try { await appToDispose.DisposeAsync(); } catch (Exception ex) { Log.Debug(ex, "Error disposing local API service"); }
        }

        // Disposed only after the host has stopped, because RunAsync holds this token until then.
        if (ctsToDispose is not null)
        {
            try { ctsToDispose.Dispose(); } catch (Exception ex) { Serilog.Log.Debug(ex, "[LocalApi] Error disposing CTS during cleanup"); }
        }
    }

    /// <summary>
    /// A second call returns immediately. Besides the host and port file, it also removes the auth
    /// token file.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;
        _disposed = true;

        await CleanupAsync();
        TryDeletePortFile();
        LocalApiAuthProvider.CleanupTokenFile();
    }

    private static string GetPortFilePath()
    {
        // The port file is named local-api.port and lives in the shared data directory.
        return Path.Combine(ServiceCoreServiceCollectionExtensions.GetDataDirectory(), "local-api.port");
    }

    /// <summary>
    /// The port is written as plain decimal text, for example "52399", to a .tmp file, then moved
    /// over the real file so readers never see partial content. Access is granted on the final
    /// file, and failures never fail startup.
    /// </summary>
    private static void TryWritePortFile(int port)
    {
        try
        {
            var portFilePath = GetPortFilePath();
            var dir = Path.GetDirectoryName(portFilePath)!;

            Directory.CreateDirectory(dir);

            var tempFilePath = portFilePath + ".tmp";
            File.WriteAllText(tempFilePath, port.ToString());
            File.Move(tempFilePath, portFilePath, overwrite: true);

            LocalApiAuthProvider.GrantToConsoleUser(portFilePath);
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to write local API port file");
        }
    }

    /// <summary>
    /// Also removes the .tmp file, which can remain if a write failed before the move.
    /// </summary>
    private static void TryDeletePortFile()
    {
        try
        {
            var portFilePath = GetPortFilePath();
            if (File.Exists(portFilePath))
            {
                File.Delete(portFilePath);
            }

            // Also clean up any leftover temp file
            var tempFilePath = portFilePath + ".tmp";
            if (File.Exists(tempFilePath))
            {
                File.Delete(tempFilePath);
            }
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Failed to delete local API port file");
        }
    }
}
