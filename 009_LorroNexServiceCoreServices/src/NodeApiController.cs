/*
 * Maps the GUI's local API routes onto the node manager, the status broadcaster and the config
 * service, all resolved once from the CliServiceAccessor's provider. State-changing routes catch
 * their errors and answer 200 with success, message and a status snapshot built after the attempt,
 * so the GUI reads the outcome from the body. Connect and Register hand a pending registration to
 * WaitForApprovalInBackground, which starts the node without awaiting it. The log route reads the
 * service's log files directly from the data directory, parses them with LogLineRegex, and uses
 * LevelName and LevelMatches for the level filter.
 */
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using LorroNex.Client.Core.Infrastructure;
using LorroNex.Client.Services;
using LorroNex.Shared.Models;
using LorroNex.Shared.Models.Common;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Status, peers, connection, registration, logs and version routes of the local API, as the
/// GUI's LocalApiService calls them. Failed operations answer 200 with success = false and the
/// reason, plus the status snapshot after the attempt.
/// </summary>
[ApiController]
public class NodeApiController : ControllerBase
{
    /// <summary>
    /// Web defaults give the streamed events camelCase member names.
    /// </summary>
    private static readonly JsonSerializerOptions StreamJsonOptions = new(JsonSerializerDefaults.Web);
    /// <summary>
    /// Group 1 is the timestamp with milliseconds and a zone token, group 2 the three-letter level
    /// code in brackets, group 3 the message; any other line counts as a continuation.
    /// </summary>
    private static readonly Regex LogLineRegex = new(@"^(\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} \S+) \[(\w{3})\] (.*)$", RegexOptions.Compiled);

    private readonly IServiceProvider _services;
    private readonly IConfigService _configService;
    private readonly INodeManager _nodeManager;
    private readonly NodeStatusBroadcaster _broadcaster;

    public NodeApiController(CliServiceAccessor accessor)
    {
        _services = accessor.Services;
        _configService = _services.GetRequiredService<IConfigService>();
        _nodeManager = _services.GetRequiredService<INodeManager>();
        _broadcaster = _services.GetRequiredService<NodeStatusBroadcaster>();
    }

    [HttpGet(LocalApiRoutes.Status)]
    public IActionResult GetStatus() => Ok(_broadcaster.BuildSnapshotForApi());

    /// <summary>
    /// Server-sent events: the current status at once, then one event per change, until the
    /// client goes away.
    /// </summary>
    [HttpGet(LocalApiRoutes.StatusStream)]
    public async Task StreamStatus(CancellationToken cancellationToken)
    {
        Response.ContentType = "text/event-stream";
        Response.Headers.CacheControl = "no-cache";
        // The Unsubscribe in the finally block pairs with this call on every exit path: client
        // cancellation, write failure or the end of the stream.
        var reader = _broadcaster.Subscribe();
        try
        {
            await foreach (var evt in reader.ReadAllAsync(cancellationToken))
            {
                // Each event is one SSE frame: a "data: " prefix, the JSON, and a blank line
                // ending the frame.
                await Response.WriteAsync("data: " + JsonSerializer.Serialize(evt, StreamJsonOptions) + "\n\n", cancellationToken);
                // Flushing sends the event at once instead of leaving it in the response buffer.
                await Response.Body.FlushAsync(cancellationToken);
            }
        }
        catch (OperationCanceledException)
        {
            // The client closed the stream.
        }
        finally
        {
            _broadcaster.Unsubscribe(reader);
        }
    }

    [HttpGet(LocalApiRoutes.Dashboard)]
    public async Task<IActionResult> GetDashboard()
    {
        // Direct means online and not relayed through DERP; offline peers count only toward
        // totalPeers, while byte totals cover every peer.
        var peers = await PeerViewBuilder.BuildAsync(_nodeManager, await _nodeManager.GetAllKnownPeersAsync(), _configService.Config);
        return Ok(new
        {
            totalPeers = peers.Count,
            onlinePeers = peers.Count(p => p.IsOnline),
            directPeers = peers.Count(p => p.IsOnline && !p.IsDerpRelay),
            derpPeers = peers.Count(p => p.IsOnline && p.IsDerpRelay),
            totalBytesSent = peers.Sum(p => p.BytesSent),
            totalBytesReceived = peers.Sum(p => p.BytesReceived)
        });
    }

    /// <summary>
    /// Peers are the peers the node already knows; Nodes below asks for every node of the network.
    /// Both go through the same view builder.
    /// </summary>
    [HttpGet(LocalApiRoutes.Peers)]
    public async Task<IActionResult> GetPeers() =>
        Ok(await PeerViewBuilder.BuildAsync(_nodeManager, await _nodeManager.GetAllKnownPeersAsync(), _configService.Config));

    [HttpGet(LocalApiRoutes.Nodes)]
    public async Task<IActionResult> GetNodes(CancellationToken cancellationToken) =>
        Ok(await PeerViewBuilder.BuildAsync(_nodeManager, await _nodeManager.GetAllNetworkNodesAsync(cancellationToken), _configService.Config));

    [HttpGet(LocalApiRoutes.NodeInfo)]
    public IActionResult GetNodeInfo()
    {
        var cfg = _configService.Config;
        var publicKey = string.Empty;
        // The public key is derived only when a private key is configured; a derivation error is
        // logged and leaves it as an empty string.
        if (!string.IsNullOrEmpty(cfg.Node.PrivateKey))
        {
            try { publicKey = _services.GetRequiredService<IKeyManager>().DerivePublicKey(cfg.Node.PrivateKey); }
            catch (Exception ex) { Log.Debug(ex, "[LocalApi] Could not derive the public key"); }
        }

        return Ok(new
        {
            nodeId = cfg.Node.Id,
            hostname = cfg.Node.Hostname,
            virtualIp = cfg.Network.VirtualIp,
            virtualIpv6 = string.IsNullOrEmpty(cfg.Network.VirtualIpv6) ? null : cfg.Network.VirtualIpv6,
            registrationStatus = NodeRegistrationStatusMapper.ToWireString(_nodeManager.RegistrationStatus),
            publicKey,
            serverUrl = cfg.Control.ServerUrl,
            networkId = cfg.Network.NetworkId,
            hasNodeToken = !string.IsNullOrEmpty(cfg.Control.NodeToken),
            lastRegistrationStatus = cfg.Node.LastRegistrationStatus
        });
    }

    /// <summary>
    /// Registers first when the node has no token yet (or another server is named), then starts the
    /// node, which also brings the tunnel up after a user's disconnect.
    /// </summary>
    [HttpPost(LocalApiRoutes.Connect)]
    public async Task<IActionResult> Connect([FromBody] RegisterRequestDto? request)
    {
        try
        {
            var cfg = _configService.Config;
            // A blank server URL in the request falls back to the configured one, and the
            // request's own value is trimmed.
            var serverUrl = string.IsNullOrWhiteSpace(request?.ServerUrl) ? cfg.Control.ServerUrl : request.ServerUrl.Trim();
            // Counts as another server only when the request names one that differs after trailing
            // slashes and case are ignored.
            var otherServer = !string.IsNullOrWhiteSpace(request?.ServerUrl) &&
                              !string.Equals(serverUrl.TrimEnd('/'), cfg.Control.ServerUrl.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
            // Registration is skipped when no server URL is known at all; the node is then started
            // with whatever config it has.
            if (!string.IsNullOrEmpty(serverUrl) && (string.IsNullOrEmpty(cfg.Control.NodeToken) || otherServer))
            {
                await _nodeManager.RegisterAsync(serverUrl, request?.NetworkId, request?.NetworkCode, request?.UserToken);
            }

            // A pending node is not awaited here, so the route answers at once and approval goes
            // on in the background.
            if (_nodeManager.RegistrationStatus == NodeRegistrationStatus.Pending)
            {
                WaitForApprovalInBackground();
            }
            else
            {
                await _nodeManager.StartAsync();
            }

            return Ok(OperationResult(true, "connect requested"));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[LocalApi] Connect failed");
            // Errors become a 200 answer with success = false so the GUI reads the reason from the
            // body.
            return Ok(OperationResult(false, ex.Message));
        }
    }

    [HttpPost(LocalApiRoutes.Disconnect)]
    public async Task<IActionResult> Disconnect()
    {
        try
        {
            await _nodeManager.StopAsync();
            return Ok(OperationResult(true, "disconnected"));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[LocalApi] Disconnect failed");
            return Ok(OperationResult(false, ex.Message));
        }
    }

    [HttpPost(LocalApiRoutes.Register)]
    public async Task<IActionResult> Register([FromBody] RegisterRequestDto request)
    {
        // Unlike Connect, Register has no configured fallback for the server URL; a missing one
        // answers 400.
        if (request == null || string.IsNullOrWhiteSpace(request.ServerUrl))
        {
            return BadRequest(new { Message = "serverUrl is required" });
        }

        try
        {
            // Force selects ForceReRegisterAsync; both calls get the same trimmed URL and
            // credentials.
            if (request.Force)
            {
                await _nodeManager.ForceReRegisterAsync(request.ServerUrl.Trim(), request.NetworkId, request.NetworkCode, request.UserToken);
            }
            else
            {
                await _nodeManager.RegisterAsync(request.ServerUrl.Trim(), request.NetworkId, request.NetworkCode, request.UserToken);
            }

            if (_nodeManager.RegistrationStatus == NodeRegistrationStatus.Pending)
            {
                WaitForApprovalInBackground();
            }

            // Only Rejected counts as failure, so a registration still pending is reported as
            // success.
            return Ok(RegistrationResult(_nodeManager.RegistrationStatus != NodeRegistrationStatus.Rejected, null, null));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[LocalApi] Register failed");
            // The exception's type name goes out as errorCode next to its message.
            return Ok(RegistrationResult(false, ex.Message, ex.GetType().Name));
        }
    }

    [HttpPost(LocalApiRoutes.Unregister)]
    public async Task<IActionResult> Unregister(CancellationToken cancellationToken)
    {
        try
        {
            // A false result without an exception is reported as "unregister failed".
            var done = await _nodeManager.UnregisterAsync(cancellationToken);
            return Ok(OperationResult(done, done ? "unregistered" : "unregister failed"));
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "[LocalApi] Unregister failed");
            return Ok(OperationResult(false, ex.Message));
        }
    }

    /// <summary>
    /// The last <paramref name="count"/> entries of the service log, oldest first. A level filter
    /// matches the full level name or its start ("Info", "Warn") or the three-letter code.
    /// </summary>
    [HttpGet(LocalApiRoutes.Logs)]
    public IActionResult GetLogs([FromQuery] int count = 100, [FromQuery] string? level = null)
    {
        var logDir = Path.Combine(ServiceCoreServiceCollectionExtensions.GetDataDirectory(), "logs");
        // Newest file first by last write time, so reading can stop once enough recent entries are
        // gathered.
        var files = Directory.Exists(logDir)
            ? Directory.GetFiles(logDir, "lorronex-service-*.log").OrderByDescending(System.IO.File.GetLastWriteTimeUtc).ToList()
            : new List<string>();

        var entries = new List<LogEntryDto>();
        foreach (var file in files)
        {
            var fileEntries = new List<LogEntryDto>();
            // Sharing read, write and delete lets the file be read while the logger still writes
            // to it or rolls it over.
            using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (var reader = new StreamReader(stream))
            {
                string? line;
                while ((line = reader.ReadLine()) != null)
                {
                    var match = LogLineRegex.Match(line);
                    if (match.Success)
                    {
                        fileEntries.Add(new LogEntryDto
                        {
                            Timestamp = DateTimeOffset.TryParseExact(match.Groups[1].Value, "yyyy-MM-dd HH:mm:ss.fff zzz",
                                System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var time)
                                ? time.ToString("o") : match.Groups[1].Value,
                            Level = LevelName(match.Groups[2].Value),
                            Source = "service",
                            Message = match.Groups[3].Value
                        });
                    }
                    else if (fileEntries.Count > 0 && line.Length > 0)
                    {
                        // Exception text and other continuation lines belong to the entry above.
                        fileEntries[^1].Message += Environment.NewLine + line;
                    }
                }
            }

            // The filter runs per file before counting, so count limits matching entries, not raw
            // lines.
            if (!string.IsNullOrWhiteSpace(level))
            {
                fileEntries = fileEntries.Where(e => LevelMatches(e.Level, level)).ToList();
            }

            // Inserting at the front puts each older file's entries before the newer ones already
            // held, keeping the list oldest first.
            entries.InsertRange(0, fileEntries);
            // With count 100, a newest file giving 60 entries and the next giving 80, the total
            // reaches 140 and no older file is read.
            if (entries.Count >= count)
            {
                break;
            }
        }

        // Keeps only the newest count entries: 140 entries skip 40. A count of zero or less
        // returns an empty list.
        return Ok(entries.Skip(Math.Max(0, entries.Count - count)).ToList());
    }

    /// <summary>
    /// Stops the service after the answer is sent; the service manager (systemd, SCM) starts it again.
    /// </summary>
    [HttpPost(LocalApiRoutes.Restart)]
    public IActionResult Restart()
    {
        var lifetime = _services.GetRequiredService<IHostApplicationLifetime>();
        // Stopping in OnCompleted lets the 202 reach the client before shutdown begins.
        Response.OnCompleted(() =>
        {
            Log.Information("[LocalApi] Service restart requested");
            lifetime.StopApplication();
            return Task.CompletedTask;
        });
        return Accepted(new { success = true, message = "restarting" });
    }

    [HttpGet(LocalApiRoutes.Version)]
    public IActionResult GetVersion() => Ok(new
    {
        version = VersionInfo.Version,
        osName = VersionInfo.GetOsName(),
        osVersion = VersionInfo.GetOsVersion()
    });

    [HttpGet(LocalApiRoutes.UpdateCheck)]
    public async Task<IActionResult> CheckUpdate()
    {
        // The update service is optional here; without it the route answers 404 instead of
        // failing.
        var updateService = _services.GetService<IClientUpdateService>();
        if (updateService == null)
        {
            return NotFound(new { Message = "update service not available" });
        }

        return Ok(await updateService.CheckForUpdatesAsync());
    }

    [HttpGet(LocalApiRoutes.ServerConnection)]
    public IActionResult GetServerConnectionInfo()
    {
        var cfg = _configService.Config;
        return Ok(new { serverUrl = cfg.Control.ServerUrl, nodeToken = cfg.Control.NodeToken });
    }

    /// <summary>
    /// Makes a WireGuard key pair for another device and writes it to a 0600 file under
    /// &lt;dataDir&gt;/keys; the answer names the file.
    /// </summary>
    [HttpPost(LocalApiRoutes.GenerateKeyPair)]
    public async Task<IActionResult> GenerateKeyPair()
    {
        // A fresh X25519 key pair; the service's own node key is not touched.
        var privateKey = WireGuard.NET.Crypto.X25519Crypto.GeneratePrivateKey();
        var publicKey = WireGuard.NET.Crypto.X25519Crypto.GeneratePublicKey(privateKey);
        var dir = Path.Combine(ServiceCoreServiceCollectionExtensions.GetDataDirectory(), "keys");
        Directory.CreateDirectory(dir);
        // The file name carries the UTC time down to the second.
        var path = Path.Combine(dir, $"device-{DateTime.UtcNow:yyyyMMddHHmmss}.key");
        await System.IO.File.WriteAllTextAsync(path,
            $"PrivateKey = {Convert.ToBase64String(privateKey)}\nPublicKey = {Convert.ToBase64String(publicKey)}\n");
        // File modes are set only off Windows, where SetUnixFileMode is not supported.
        if (!OperatingSystem.IsWindows())
        {
            System.IO.File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }

        // The answer carries the public key and the path; the private key is only in the file.
        return Ok(new { path, publicKey = Convert.ToBase64String(publicKey) });
    }

    /// <summary>
    /// A pending node waits inside StartAsync for an admin's approval and then connects. That wait
    /// goes on in the service, so the route answers with the pending state at once; a wait already
    /// running is left to itself.
    /// </summary>
    private void WaitForApprovalInBackground()
    {
        // A start already under way is left to finish; a second StartAsync is not begun.
        if (_nodeManager.IsStarting)
        {
            return;
        }

        // The task is discarded; the continuation runs only on a fault and logs it, since no
        // caller awaits the result.
        _ = _nodeManager.StartAsync().ContinueWith(
            t => Log.Warning(t.Exception, "[LocalApi] Waiting for approval failed"), TaskContinuationOptions.OnlyOnFaulted);
    }

    /// <summary>
    /// The snapshot is built when the result is built, so it shows the state after the operation.
    /// </summary>
    private object OperationResult(bool success, string message) =>
        new { success, message, snapshot = _broadcaster.BuildSnapshotForApi() };

    private object RegistrationResult(bool success, string? message, string? errorCode)
    {
        var cfg = _configService.Config;
        return new
        {
            success,
            message = message ?? NodeRegistrationStatusMapper.ToWireString(_nodeManager.RegistrationStatus),
            errorCode,
            nodeId = cfg.Node.Id,
            virtualIp = cfg.Network.VirtualIp,
            registrationStatus = NodeRegistrationStatusMapper.ToWireString(_nodeManager.RegistrationStatus),
            snapshot = _broadcaster.BuildSnapshotForApi()
        };
    }

    /// <summary>
    /// Matching ignores case; an unknown code is returned unchanged as the level name.
    /// </summary>
    private static string LevelName(string code) => code.ToUpperInvariant() switch
    {
        "VRB" => "Verbose",
        "DBG" => "Debug",
        "INF" => "Information",
        "WRN" => "Warning",
        "ERR" => "Error",
        "FTL" => "Fatal",
        _ => code
    };

    private static bool LevelMatches(string levelName, string filter)
    {
        var f = filter.Trim();
        // A filter matches a level name by prefix or by its code: "warn" and "WRN" both match
        // "Warning", and "E" matches only "Error".
        return levelName.StartsWith(f, StringComparison.OrdinalIgnoreCase) ||
               string.Equals(LevelName(f), levelName, StringComparison.OrdinalIgnoreCase);
    }
}
