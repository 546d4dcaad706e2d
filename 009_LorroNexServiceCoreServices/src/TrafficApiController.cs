/*
 * Exposes HTTP endpoints under the api route for traffic totals, per-peer traffic, traffic
 * history, traffic-rule status and counters, audit logs, throughput tests and MagicDNS records.
 * Each action looks up its collaborators from the service provider at request time and answers
 * 404, or an empty result, when a service is not registered. Traffic reads prefer the statistics
 * middleware and fall back to raw WireGuard interface counters from the active NetworkManager when
 * the middleware reports nothing. Aggregate rates in that fallback come from static sample fields
 * shared by every controller instance and guarded by one lock, so successive summary calls from
 * any client affect each other's rate result.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using LorroNex.Client.Middleware.Traffic;
using LorroNex.Client.Services;
using LorroNex.Service.Core.Models;
using Microsoft.Extensions.DependencyInjection;
using LorroNex.Client.Models;
using System.Linq;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// API controller for traffic statistics.
/// </summary>
[ApiController]
[Route("api")]
public class TrafficApiController : ControllerBase
{
    /// <summary>
    /// Provider taken from the CLI accessor rather than per-request injection; every action
    /// resolves its services through it.
    /// </summary>
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Used only when no running NodeManager supplies a NetworkManager.
    /// </summary>
    private readonly AsyncServiceFactory _asyncServiceFactory;

    public TrafficApiController(CliServiceAccessor cliServiceAccessor)
    {
        // Services come from the accessor's container, so they are whatever the CLI host
        // registered, not the web request scope.
        _serviceProvider = cliServiceAccessor.Services;
        // GetRequiredService throws if the factory is not registered, so the controller cannot be
        // constructed without it.
        _asyncServiceFactory = _serviceProvider.GetRequiredService<AsyncServiceFactory>();
    }

    /// <summary>
    /// Get the active NetworkManager, preferring the NodeManager's instance
    /// (which is the one actually running WireGuard).
    /// Falls back to AsyncServiceFactory for CLI-only mode.
    /// </summary>
    private async Task<Client.Services.NetworkManager> GetActiveNetworkManagerAsync()
    {
        // The "as" cast means an INodeManager implementation other than NodeManager is treated
        // like no node manager at all.
        var nodeManager = _serviceProvider.GetService<INodeManager>() as NodeManager;
        if (nodeManager != null && nodeManager.IsRunning)
        {
            // A running node can still return null here, in which case the factory path below is
            // used.
            var nodeNetworkManager = nodeManager.GetNetworkManager();
            if (nodeNetworkManager != null)
            {
                return nodeNetworkManager;
            }
        }
        // Reached when there is no NodeManager, it is not running, or it has no NetworkManager
        // yet.
        return await _asyncServiceFactory.GetNetworkManagerAsync();
    }

    /// <summary>
    /// Get overall traffic summary.
    /// </summary>
    [HttpGet("traffic/summary")]
    public async Task<IActionResult> GetTrafficSummary()
    {
        // Optional service; a null result sends the summary straight to the interface-counter
        // fallback.
        var statsMiddleware = _serviceProvider.GetService<ITrafficStatisticsMiddleware>();

        long totalBytesSent = 0;
        long totalBytesReceived = 0;
        int totalPeers = 0;
        int onlinePeers = 0;
        double currentSendRateBps = 0;
        double currentReceiveRateBps = 0;
        long totalPacketsSent = 0;
        long totalPacketsReceived = 0;

        // True only when the middleware has counted some bytes, so a registered but idle
        // middleware still triggers the fallback.
        bool usedMiddleware = false;
        if (statsMiddleware != null)
        {
            var summary = statsMiddleware.GetSummary();
            totalBytesSent = summary.TotalBytesSent;
            totalBytesReceived = summary.TotalBytesReceived;
            currentSendRateBps = summary.CurrentTotalSendRateBps;
            currentReceiveRateBps = summary.CurrentTotalReceiveRateBps;
            totalPacketsSent = summary.TotalPacketsSent;
            totalPacketsReceived = summary.TotalPacketsReceived;
            totalPeers = summary.TotalPeerCount;
            onlinePeers = summary.ActivePeerCount;
            // Byte totals decide, not packets or peers; a summary with peers but zero bytes is
            // replaced below.
            usedMiddleware = totalBytesSent > 0 || totalBytesReceived > 0;
        }

        // Fallback: when middleware counters are zero (e.g. provider not tracking
        // or not yet started), pull data straight from WG interface stats.
        if (!usedMiddleware)
        {
            try
            {
                // If the fallback runs after a summary was read, packet counts from that summary
                // are kept and its rates stay unless the rate block below overwrites them.
                var networkManager = await GetActiveNetworkManagerAsync();
                var peers = await networkManager.GetPeersAsync();
                var interfaceStatus = await networkManager.GetInterfaceStatusAsync();

                // Peer counts are recomputed from the interface, overriding any middleware peer
                // counts.
                totalPeers = peers.Count;
                onlinePeers = 0;
                foreach (var peer in peers)
                {
                    // Peers are matched to interface entries by public key; a peer with no entry
                    // adds no bytes and is not counted online, though it still counts in
                    // totalPeers.
                    var stat = interfaceStatus.Peers.FirstOrDefault(s => s.PublicKey == peer.PublicKey);
                    if (stat != null)
                    {
                        // Sums are cumulative interface counters, so the totals are totals since
                        // the counters began, not per call.
                        totalBytesSent += stat.BytesSent;
                        totalBytesReceived += stat.BytesReceived;
                        // Consider online if last handshake is within 5 minutes
                        if ((DateTime.UtcNow - stat.LastHandshake).TotalMinutes < 5)
                            onlinePeers++;
                    }
                }

                // Compute aggregate rates from real-world elapsed time between calls
                lock (_rateLock)
                {
                    // Sampling and updating the shared fields happen under one lock so two
                    // concurrent calls cannot read one sample and both overwrite it.
                    var now = DateTime.UtcNow;
                    // The first call after start only records a sample and leaves the rates at
                    // their earlier values.
                    if (_lastSampleAt != DateTime.MinValue)
                    {
                        var dt = (now - _lastSampleAt).TotalSeconds;
                        // Samples closer than 0.1 s apart produce no rate, which avoids huge
                        // values from dividing by a tiny interval, but the sample is still
                        // replaced below.
                        if (dt > 0.1)
                        {
                            var deltaSent = totalBytesSent - _lastBytesSent;
                            var deltaReceived = totalBytesReceived - _lastBytesReceived;
                            // Summed counters can drop below the last sample, for example when a
                            // peer leaves the list, so negative deltas are clamped to zero instead
                            // of reporting a negative rate.
                            if (deltaSent < 0) deltaSent = 0;
                            if (deltaReceived < 0) deltaReceived = 0;
                            // Bytes times 8 gives bits per second: 1,000,000 more bytes sent over
                            // 2 s gives 1,000,000 × 8 / 2 = 4,000,000 bps.
                            currentSendRateBps = deltaSent * 8.0 / dt;
                            currentReceiveRateBps = deltaReceived * 8.0 / dt;
                        }
                    }
                    // Stored on every fallback call, including the first one and too-close ones,
                    // so the next rate is measured from this call.
                    _lastBytesSent = totalBytesSent;
                    _lastBytesReceived = totalBytesReceived;
                    _lastSampleAt = now;
                }
            }
            catch
            {
                // Keep zeros if fallback fails
            }
        }

        // Only the direct and DERP path counts are used; the first tuple element is discarded.
        var (_, directPeers, derpPeers) = NetworkApiController.CountPeerPaths(_serviceProvider);

        // Rates are in bits per second in the Bps fields; the two legacy fields are always zero.
        return Ok(new
        {
            totalBytesSent,
            totalBytesReceived,
            currentSendRateBps,
            currentReceiveRateBps,
            totalPacketsSent,
            totalPacketsReceived,
            totalPeers,
            onlinePeers,
            directPeers,
            derpPeers,
            // For backward compatibility
            currentSendRate = 0,
            currentReceiveRate = 0
        });
    }

    // State for computing per-second rates between API calls
    private static readonly object _rateLock = new();
    /// <summary>
    /// MinValue marks "no sample yet"; being static, it is shared by all controller instances and
    /// requests.
    /// </summary>
    private static DateTime _lastSampleAt = DateTime.MinValue;
    private static long _lastBytesSent;
    private static long _lastBytesReceived;

    /// <summary>
    /// Get per-peer traffic statistics.
    /// </summary>
    [HttpGet("traffic/peers")]
    public async Task<IActionResult> GetPeerTraffic()
    {
        // Without the middleware this endpoint answers 404 instead of trying the interface
        // fallback.
        var statsMiddleware = _serviceProvider.GetService<ITrafficStatisticsMiddleware>();

        if (statsMiddleware == null)
        {
            return NotFound(new { success = false, error = "Traffic statistics middleware not available" });
        }

        // A non-empty middleware result is returned as-is; only an empty one triggers the
        // interface fallback.
        var peerStats = statsMiddleware.GetAllPeerStats();

        // Fallback: if middleware returns nothing, build basic stats from WG interface
        if (peerStats.Count == 0)
        {
            try
            {
                var networkManager = await GetActiveNetworkManagerAsync();
                var peers = await networkManager.GetPeersAsync();
                var interfaceStatus = await networkManager.GetInterfaceStatusAsync();

                // Only peers that have a matching interface entry are listed.
                var list = new List<PeerTrafficStats>();
                foreach (var peer in peers)
                {
                    var stat = interfaceStatus.Peers.FirstOrDefault(s => s.PublicKey == peer.PublicKey);
                    if (stat != null)
                    {
                        // The interface gives only the last handshake time, so it fills both
                        // FirstSeen and LastActivity.
                        list.Add(new PeerTrafficStats
                        {
                            PeerPublicKey = peer.PublicKey,
                            BytesSent = stat.BytesSent,
                            BytesReceived = stat.BytesReceived,
                            FirstSeen = stat.LastHandshake,
                            LastActivity = stat.LastHandshake
                        });
                    }
                }
                // A successful fallback returns here, even if the list ends up empty.
                return Ok(new { success = true, data = list });
            }
            catch (Exception ex)
            {
                // On failure the error is logged at debug level and the method falls through to
                // return the empty middleware data.
                Serilog.Log.Debug(ex, "GetPeerTraffic fallback to WG interface stats failed");
            }
        }

        // Values only; the dictionary keys are dropped from the response.
        return Ok(new { success = true, data = peerStats.Values.ToList() });
    }

    /// <summary>
    /// Get traffic statistics for a specific peer.
    /// </summary>
    [HttpGet("traffic/peers/{publicKey}")]
    public IActionResult GetPeerTraffic(string publicKey)
    {
        // Reads middleware data only; there is no interface fallback for a single peer.
        var statsMiddleware = _serviceProvider.GetService<ITrafficStatisticsMiddleware>();

        if (statsMiddleware == null)
        {
            return NotFound(new { success = false, error = "Traffic statistics middleware not available" });
        }

        // Whatever the middleware returns for the key is wrapped with success true, with no
        // not-found check here.
        var stats = statsMiddleware.GetPeerStats(publicKey);
        return Ok(new { success = true, data = stats });
    }

    /// <summary>
    /// Get traffic history data.
    /// </summary>
    [HttpGet("traffic/history")]
    public IActionResult GetTrafficHistory(
        [FromQuery] int hours = 1,
        [FromQuery] string interval = "5min")
    {
        // Both the middleware and the history store must be registered, although only the store is
        // queried.
        var statsMiddleware = _serviceProvider.GetService<ITrafficStatisticsMiddleware>();
        // Both missing services produce the same middleware error message.
        var historyStore = _serviceProvider.GetService<LorroNex.Client.Core.Services.Traffic.TrafficHistoryStore>();

        if (statsMiddleware == null || historyStore == null)
        {
            // Interval names are matched after lowercasing, so "1H" and "1h" are equal; any
            // unknown name falls back to five-minute buckets.
            return NotFound(new { success = false, error = "Traffic statistics middleware not available" });
        }

        // Parse interval
        var aggregationInterval = interval.ToLowerInvariant() switch
        {
            "minute" or "1min" => LorroNex.Client.Core.Services.Traffic.TrafficAggregationInterval.Minute,
            "5min" or "5minutes" => LorroNex.Client.Core.Services.Traffic.TrafficAggregationInterval.FiveMinutes,
            "hour" or "1h" => LorroNex.Client.Core.Services.Traffic.TrafficAggregationInterval.Hour,
            "1d" or "day" => LorroNex.Client.Core.Services.Traffic.TrafficAggregationInterval.Day,
            _ => LorroNex.Client.Core.Services.Traffic.TrafficAggregationInterval.FiveMinutes
        };

        // Query historical data from database
        var from = DateTime.UtcNow.AddHours(-hours);
        // The window ends now and starts the given hours earlier: hours=24 queries the last 24
        // hours.
        var to = DateTime.UtcNow;
        // The store does the bucketing; this method only picks the window and bucket size.
        var aggregation = historyStore.GetAggregation(from, to, aggregationInterval);

        return Ok(new { success = true, data = aggregation });
    }

    /// <summary>
    /// Reset traffic statistics (in-memory only, database history preserved).
    /// </summary>
    [HttpPost("traffic/reset")]
    public IActionResult ResetTrafficStats()
    {
        // Only the in-memory middleware counters are cleared; the history store is not touched.
        var statsMiddleware = _serviceProvider.GetService<ITrafficStatisticsMiddleware>();

        if (statsMiddleware == null)
        {
            return NotFound(new { success = false, error = "Traffic statistics middleware not available" });
        }

        // Does not clear the static rate sample used by the summary fallback.
        statsMiddleware.Reset();
        return Ok(new { success = true, message = "Traffic statistics reset (history preserved in database)" });
    }

    /// <summary>
    /// Get current traffic rules status.
    /// </summary>
    [HttpGet("traffic/rules")]
    public IActionResult GetTrafficRules()
    {
        // Get rule engine from NodeManager if available (it's created dynamically),
        // otherwise fall back to the DI-registered instance
        var nodeManager = _serviceProvider.GetService<INodeManager>() as Client.Services.NodeManager;
        // NodeManager's engine wins when it returns one; otherwise the DI-registered engine is
        // used.
        var ruleEngine = nodeManager?.GetTrafficRuleEngine()
            ?? _serviceProvider.GetService<ITrafficRuleEngine>();

        if (ruleEngine == null)
        {
            return NotFound(new { success = false, error = "Traffic rule engine not available" });
        }

        // The projection below replaces null filters with display strings such as "(any)" and
        // "all".
        var rules = ruleEngine.GetCurrentRules();

        return Ok(new
        {
            success = true,
            ruleCount = rules.Count,
            rules = rules.Select(r => new
            {
                id = r.Id,
                name = r.Name,
                action = r.Action,
                priority = r.Priority,
                source = r.SourceCidr ?? "(any)",
                destination = r.DestinationCidr ?? "(any)",
                protocol = r.Protocol ?? "all",
                port = r.DestinationPort?.ToString() ?? "(any)",
                enabled = r.Enabled
            })
        });
    }

    /// <summary>
    /// Get traffic rule enforcement statistics (allowed/blocked counts).
    /// </summary>
    [HttpGet("traffic/rule-stats")]
    public IActionResult GetTrafficRuleStats()
    {
        // Same engine lookup as the rules endpoint, so both read the same engine.
        var nodeManager = _serviceProvider.GetService<INodeManager>() as Client.Services.NodeManager;
        var ruleEngine = nodeManager?.GetTrafficRuleEngine()
            ?? _serviceProvider.GetService<ITrafficRuleEngine>();

        if (ruleEngine == null)
        {
            return NotFound(new { success = false, error = "Traffic rule engine not available" });
        }

        // activeRuleCount below counts the rules listed in the stats, which may differ from the
        // rules endpoint's count if the engine reports them separately.
        var stats = ruleEngine.GetStats();
        return Ok(new
        {
            success = true,
            outbound = new
            {
                blocked = stats.OutboundBlocked,
                allowed = stats.OutboundAllowed
            },
            inbound = new
            {
                blocked = stats.InboundBlocked,
                allowed = stats.InboundAllowed
            },
            totalEvaluated = stats.TotalEvaluated,
            activeRuleCount = stats.ActiveRules.Count
        });
    }

    /// <summary>
    /// Reset traffic rule enforcement counters.
    /// </summary>
    [HttpPost("traffic/rule-stats/reset")]
    public IActionResult ResetTrafficRuleStats()
    {
        // This reset acts on the same engine the stats endpoint reads: the one
        // NodeManager.GetTrafficRuleEngine returns, else the DI-registered one.
        var nodeManager = _serviceProvider.GetService<INodeManager>() as Client.Services.NodeManager;
        // Must match the lookup in GetTrafficRuleStats; otherwise the reset could clear a
        // different engine's counters from the ones being read.
        var ruleEngine = nodeManager?.GetTrafficRuleEngine()
            ?? _serviceProvider.GetService<ITrafficRuleEngine>();

        if (ruleEngine == null)
        {
            return NotFound(new { success = false, error = "Traffic rule engine not available" });
        }

        // Clears only enforcement counters; the rules themselves are unchanged.
        ruleEngine.ResetStats();
        return Ok(new { success = true, message = "Stats reset" });
    }

    /// <summary>
    /// Get audit logs for security events.
    /// </summary>
    [HttpGet("audit-logs")]
    public async Task<IActionResult> GetAuditLogs(
        [FromQuery] int limit = 100,
        [FromQuery] string? category = null,
        [FromQuery] DateTime? from = null,
        [FromQuery] DateTime? to = null)
    {
        // Any failure, including in the log query, becomes a 500 with a generic message and the
        // details go to the error log.
        try
        {
            var auditLogService = _serviceProvider.GetService<IAuditLogService>();
            if (auditLogService == null)
            {
                return NotFound(new { success = false, error = "Audit log service not available" });
            }

            // A null category means no category filter.
            AuditLogCategory? cat = null;
            // Parsing ignores case; an empty or unknown category is not an error and simply drops
            // the filter.
            if (!string.IsNullOrEmpty(category) && Enum.TryParse<AuditLogCategory>(category, true, out var parsed))
            {
                cat = parsed;
            }

            // from, to and limit pass straight through, with null meaning no bound.
            var logs = await auditLogService.GetLogsAsync(from, to, cat, limit);
            return Ok(new { success = true, data = logs });
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to get audit logs");
            return StatusCode(500, new { success = false, error = "Failed to get audit logs" });
        }
    }

    /// <summary>
    /// Throughput upload endpoint — accepts large payloads for throughput testing.
    /// POST a body of any size; the server echoes back the number of bytes received.
    /// </summary>
    [HttpPost("throughput/upload")]
    public async Task ThroughputUpload()
    {
        // Bytes are counted and discarded, never kept, so memory use stays at one 64 KiB buffer
        // whatever the upload size.
        var totalBytes = 0L;
        var ct = HttpContext.RequestAborted;
        // 65536 bytes read per call at most.
        var discardBuffer = new byte[65536];
        var exceededCap = false;

        try
        {
            int bytesRead;
            // A read returning 0 means the body has ended.
            while ((bytesRead = await Request.Body.ReadAsync(discardBuffer, ct)) > 0)
            {
                // The cap is checked after adding, so the count can pass 256 MiB (268,435,456
                // bytes) by up to one buffer before stopping.
                totalBytes += bytesRead;

                // Safety cap: stop reading after 256 MB
                if (totalBytes > 256 * 1024 * 1024)
                {
                    exceededCap = true;
                    break;
                }
            }
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // Client aborted: no response body is written.
            Serilog.Log.Debug("Throughput upload aborted by client");
            return;
        }
        catch (Exception ex)
        {
            // Other read errors end the upload; the bytes counted so far are still reported with
            // status 200.
            Serilog.Log.Debug(ex, "Throughput upload stream ended");
        }

        // If we exceeded the cap, return 413 Payload Too Large
        if (exceededCap)
        {
            // The method returns Task and writes the response directly, so status and headers are
            // set here before any body is written.
            Response.StatusCode = 413;
            Response.ContentType = "application/json";
            // The reported receivedBytes is the count at the moment reading stopped, just over the
            // cap.
            var errorPayload = System.Text.Json.JsonSerializer.Serialize(new
            {
                success = false,
                error = $"Upload size exceeds maximum allowed limit ({256} MB)",
                receivedBytes = totalBytes
            });
            await Response.WriteAsync(errorPayload, ct);
            return;
        }

        // Reached on a normal end of stream or after a non-cancellation read error.
        Response.StatusCode = 200;
        Response.ContentType = "application/json";
        var payload = System.Text.Json.JsonSerializer.Serialize(new { bytesReceived = totalBytes });
        await Response.WriteAsync(payload, ct);
    }

    /// <summary>
    /// Throughput download endpoint — streams random bytes at a configurable size.
    /// GET /api/throughput/download?sizeMb=10 (default 10 MB)
    /// The response is NOT buffered to avoid OOM.
    /// </summary>
    [HttpGet("throughput/download")]
    public async Task ThroughputDownload([FromQuery] int sizeMb = 10)
    {
        // Values below 1 become 1 MiB and above 100 become 100 MiB before any bytes are sent.
        sizeMb = Math.Clamp(sizeMb, 1, 100);  // Cap at 100 MB for safety
        var ct = HttpContext.RequestAborted;

        // Headers must be set before the first body write; ContentLength uses long math so 100 MiB
        // does not overflow int.
        Response.StatusCode = 200;
        Response.ContentType = "application/octet-stream";
        // A declared length lets the client measure progress; an aborted transfer ends short of
        // it.
        Response.Headers.ContentLength = sizeMb * 1024L * 1024L;

        // One 64 KiB random buffer is filled once and reused for every chunk, so the size
        // requested does not change memory use.
        var buffer = new byte[65536];
        Random.Shared.NextBytes(buffer);

        try
        {
            // 10 MiB is 10,485,760 bytes, sent as 160 full 65,536-byte chunks; the Min below only
            // trims a final partial chunk.
            var remaining = sizeMb * 1024L * 1024L;
            // Checked each loop so an aborted client stops the writes without waiting for an
            // exception.
            while (remaining > 0 && !ct.IsCancellationRequested)
            {
                var chunkSize = (int)Math.Min(buffer.Length, remaining);
                await Response.Body.WriteAsync(buffer.AsMemory(0, chunkSize), ct);
                remaining -= chunkSize;
            }
        }
        catch (OperationCanceledException) when (ct.IsCancellationRequested)
        {
            // Cancellation only gets a debug log; the response is already partly sent, so nothing
            // else is written.
            Serilog.Log.Debug("Throughput download aborted by client");
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Throughput download stream ended");
        }
    }

    /// <summary>
    /// Get DNS cache entries (from MagicDNS peer records).
    /// </summary>
    [HttpGet("dns/cache")]
    public IActionResult GetDnsCache()
    {
        try
        {
            // DNS data is read only from the NodeManager's MagicDNS service; there is no DI
            // fallback here.
            var nodeManager = _serviceProvider.GetService<INodeManager>() as Client.Services.NodeManager;
            var magicDns = nodeManager?.GetMagicDnsService();
            if (magicDns == null)
            {
                Serilog.Log.Debug("GetDnsCache: MagicDnsService not initialized (NodeManager not started or MagicDNS disabled), returning empty list");
                // Answers 200 with an empty array rather than 404, so clients see "no entries"
                // when MagicDNS is off.
                return Ok(new List<object>());
            }

            var allRecords = magicDns.GetAllRecords();
            var now = DateTime.UtcNow;
            // The record kept for the local node is equal to our hostname
            var selfHostname = Environment.MachineName;
            // Each record can yield up to two entries, one A and one AAAA, hence the doubled
            // capacity.
            var entries = new List<object>(allRecords.Count * 2);

            foreach (var rec in allRecords)
            {
                // The label is computed once per record and shared by its A and AAAA entries.
                var recordType = string.Equals(rec.Hostname, selfHostname, StringComparison.OrdinalIgnoreCase)
                    ? "self"
                    : "peer";

                // IPv4 (A)
                if (!string.IsNullOrWhiteSpace(rec.IpAddress))
                {
                    // Expiry is UpdatedAt plus the fixed 300 s TTL: a record updated at 12:00:00
                    // expires at 12:05:00; hits is always 0 here.
                    entries.Add(new
                    {
                        name = rec.Hostname,
                        address = rec.IpAddress,
                        expires = rec.UpdatedAt.AddSeconds(300).ToString("o"),
                        type = recordType,
                        recordType = "A",
                        ttl = 300,
                        hits = 0,
                        updatedAt = rec.UpdatedAt.ToString("o")
                    });
                }

                // IPv6 (AAAA)
                if (!string.IsNullOrWhiteSpace(rec.Ipv6Address))
                {
                    // Same shape as the A entry; a record with only an IPv6 address produces just
                    // this entry.
                    entries.Add(new
                    {
                        name = rec.Hostname,
                        address = rec.Ipv6Address,
                        expires = rec.UpdatedAt.AddSeconds(300).ToString("o"),
                        type = recordType,
                        recordType = "AAAA",
                        ttl = 300,
                        hits = 0,
                        updatedAt = rec.UpdatedAt.ToString("o")
                    });
                }
            }

            // The two counts differ when records carry both addresses or neither.
            Serilog.Log.Debug("GetDnsCache: returning {Count} TTL entries from {Total} DNS records", entries.Count, allRecords.Count);
            // A bare array, not the success/data wrapper used by most other endpoints.
            return Ok(entries);
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to get DNS cache");
            return StatusCode(500, new { success = false, error = "Failed to get DNS cache" });
        }
    }

    /// <summary>
    /// Clear DNS cache (MagicDNS persisted peer records).
    /// </summary>
    [HttpPost("dns/cache/clear")]
    public IActionResult ClearDnsCache()
    {
        try
        {
            // Same NodeManager-only lookup as GetDnsCache.
            var nodeManager = _serviceProvider.GetService<INodeManager>() as Client.Services.NodeManager;
            var magicDns = nodeManager?.GetMagicDnsService();
            if (magicDns == null)
            {
                Serilog.Log.Debug("ClearDnsCache: MagicDnsService not initialized, no-op");
                // Nothing to clear counts as success, not an error.
                return Ok(new { success = true, message = "MagicDNS service not running, nothing to clear" });
            }

            // Clears the records held by the MagicDNS service; GetDnsCache reads from that same
            // service.
            magicDns.ClearCache();
            return Ok(new { success = true, message = "DNS cache cleared" });
        }
        catch (Exception ex)
        {
            Serilog.Log.Error(ex, "Failed to clear DNS cache");
            return StatusCode(500, new { success = false, error = "Failed to clear DNS cache" });
        }
    }
}
