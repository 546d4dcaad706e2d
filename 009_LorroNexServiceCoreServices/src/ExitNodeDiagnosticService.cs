/*
 * Probes an exit node's network health and turns the measurements into a score, a grade and advice
 * text. RunFullDiagnosticAsync starts the ping, TCP, DNS and speed probes together, waits for all
 * of them, then derives reachability, calls CalculateOverallScore and then GenerateRecommendation,
 * which reads that score and so must run after it. Each probe catches its own errors and returns a
 * result model holding failure defaults instead of throwing. RunQuickHealthCheckAsync runs only
 * the ping and TCP probes and returns a flat dictionary, and BatchTestExitNodesAsync runs that
 * check for one node after another. The one HttpClient is shared by all speed tests and released
 * by Dispose.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Diagnostics;
using Serilog;
using LorroNex.Client.Core.Services.Network;

namespace LorroNex.Service.Core.Services;

public class ExitNodeDiagnosticService
{
    /// <summary>
    /// Created once in the constructor and used only by RunSpeedTestAsync; it stays alive until
    /// Dispose is called.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Also the length of the TCP connect race. The HttpClient timeout is derived from it by
    /// integer division, so any sub-second remainder is dropped: 10500 would still give 10 seconds.
    /// </summary>
    private readonly int _timeoutMs = 10000; // 10 seconds timeout

    public ExitNodeDiagnosticService()
    {
        _httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(_timeoutMs / 1000)
        };
    }

    /// <summary>
    /// Run full diagnostic on an exit node
    /// </summary>
    public async Task<Models.ExitNodeTestResultModel> RunFullDiagnosticAsync(Guid nodeId, string nodeName, string virtualIp, string? publicIp = null)
    {
        Log.Information("Running full diagnostic for exit node {Name} ({Id})", nodeName, nodeId);

        // Times the whole diagnostic for the completion log only; no result field is filled from
        // it.
        var stopwatch = Stopwatch.StartNew();
        // IsReachable starts false, so if a later step throws, the returned model reports the node
        // as unreachable and carries the error text as its recommendation.
        var result = new Models.ExitNodeTestResultModel
        {
            NodeId = nodeId,
            NodeName = nodeName,
            TestTime = DateTime.UtcNow,
            IsReachable = false
        };

        // The four probes are started without awaiting one another, so the total time is about
        // that of the slowest probe rather than the sum. The slowest can be the ping run, at up to
        // 5×5000 + 4×200 = 25,800 ms.
        try
        {
            // 1. Test basic connectivity (ping)
            var pingTask = RunPingTestAsync(virtualIp);
            
            // 2. Test TCP connectivity
            var tcpTask = RunTcpTestAsync(publicIp ?? virtualIp, 443);
            
            // 3. Test DNS resolution
            var dnsTask = RunDnsTestAsync();
            
            // 4. Test bandwidth (speed test)
            var speedTask = RunSpeedTestAsync();

            // Wait for all tests
            await Task.WhenAll(pingTask, tcpTask, dnsTask, speedTask);

            // Result does not block here because WhenAll has already completed. Since each probe
            // catches its own errors, these normally hold models even when a test failed.
            result.Ping = pingTask.Result;
            result.Tcp = tcpTask.Result;
            result.Dns = dnsTask.Result;
            result.Speed = speedTask.Result;

            // Determine overall reachability
            result.IsReachable = result.Ping?.Success == true || result.Tcp?.Success == true;

            // Calculate overall score
            result.OverallScore = CalculateOverallScore(result);

            // Generate recommendation
            result.Recommendation = GenerateRecommendation(result);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Diagnostic failed for exit node {NodeId}", nodeId);
            result.Recommendation = $"Diagnostic error: {ex.Message}";
        }

        stopwatch.Stop();
        Log.Information("Diagnostic completed for {Name} in {Elapsed:F2}s - Score: {Score}/100", 
            nodeName, stopwatch.Elapsed.TotalSeconds, result.OverallScore.Score);

        return result;
    }

    /// <summary>
    /// Test ICMP ping connectivity
    /// </summary>
    public async Task<Models.PingTestResultModel> RunPingTestAsync(string targetIp, int count = 5)
    {
        // These are the failure defaults. If no reply succeeds, or count is 0, they are returned
        // unchanged, so MinLatencyMs stays double.MaxValue and loss stays at 100%.
        var result = new Models.PingTestResultModel
        {
            Success = false,
            AvgLatencyMs = 0,
            MinLatencyMs = double.MaxValue,
            MaxLatencyMs = 0,
            PacketLossPercent = 100
        };

        try
        {
            // One Ping instance is reused, and the attempts are awaited in turn, so they never
            // overlap.
            using var ping = new Ping();
            var latencies = new List<double>();
            int successfulPings = 0;

            // Each attempt waits up to 5000 ms, with a 200 ms pause between attempts but none
            // after the last one.
            for (int i = 0; i < count; i++)
            {
                // An attempt that throws is logged and counted as lost, and the loop goes on to
                // the next attempt.
                try
                {
                    var reply = await ping.SendPingAsync(targetIp, 5000);
                    if (reply.Status == IPStatus.Success)
                    {
                        // RoundtripTime is a whole number of milliseconds; it is stored as double
                        // so that the average keeps its fractions.
                        latencies.Add(reply.RoundtripTime);
                        successfulPings++;
                        Log.Debug("Ping {Target} successful: {Latency}ms", targetIp, reply.RoundtripTime);
                    }
                    else
                    {
                        Log.Debug("Ping {Target} failed: {Status}", targetIp, reply.Status);
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "Ping {Target} exception on attempt {Attempt}", targetIp, i + 1);
                }

                if (i < count - 1)
                {
                    await Task.Delay(200); // Wait between pings
                }
            }

            // The statistics come only from successful replies. For example, count 5 with replies
            // of 20, 30, 40 and 50 ms plus one timeout gives avg 35, min 20, max 50 and loss
            // (5-4)/5×100 = 20%.
            if (successfulPings > 0)
            {
                result.Success = true;
                result.AvgLatencyMs = latencies.Average();
                result.MinLatencyMs = latencies.Min();
                result.MaxLatencyMs = latencies.Max();
                // The double cast avoids integer division, which would turn every partial loss
                // into 0.
                result.PacketLossPercent = ((count - successfulPings) / (double)count) * 100;
            }

            Log.Information("Ping test completed for {Target}: {Success}, Avg: {Avg:F1}ms, Loss: {Loss:F1}%",
                targetIp, result.Success, result.AvgLatencyMs, result.PacketLossPercent);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Ping test failed for {Target}", targetIp);
        }

        return result;
    }

    /// <summary>
    /// Test TCP connectivity on common ports
    /// </summary>
    public async Task<Models.TcpTestResultModel> RunTcpTestAsync(string targetHost, int port = 443)
    {
        // Port is recorded even when the attempt fails, so callers can see which port was tried.
        var result = new Models.TcpTestResultModel
        {
            Success = false,
            Port = port,
            LatencyMs = 0
        };

        try
        {
            // The stopwatch starts before name resolution, so for a hostname the reported latency
            // includes the DNS lookup as well as the connect.
            var stopwatch = Stopwatch.StartNew();
            IPAddress? targetIp;
            
            // Resolve hostname to IP
            if (IPAddress.TryParse(targetHost, out var ip))
            {
                targetIp = ip;
            }
            else
            {
                try
                {
                    targetIp = (await Dns.GetHostAddressesAsync(targetHost)).FirstOrDefault();
                }
                catch
                {
                    targetIp = null;
                }
            }

            // A target that cannot be resolved returns the failure defaults with LatencyMs 0.
            if (targetIp == null)
            {
                Log.Warning("TCP test failed for {Target}:{Port} - Cannot resolve target", targetHost, port);
                return result;
            }

            // The socket takes the address family of the resolved address, so an IPv6 target gets
            // an IPv6 socket.
            using var tcpClient = new TcpClient(targetIp.AddressFamily);
            var connectTask = tcpClient.ConnectAsync(targetIp, port);
            // The connect is raced against a plain delay of _timeoutMs rather than being given a
            // cancellation token.
            var timeoutTask = Task.Delay(_timeoutMs);

            var completedTask = await Task.WhenAny(connectTask, timeoutTask);

            // Both conditions are needed. A connect that ends in an error also completes first,
            // but Connected is then false, so that case takes the else branch.
            if (completedTask == connectTask && tcpClient.Connected)
            {
                stopwatch.Stop();
                result.Success = true;
                result.LatencyMs = stopwatch.Elapsed.TotalMilliseconds;
                tcpClient.Close();
                
                Log.Information("TCP test passed for {Target}:{Port} - Latency: {Latency:F1}ms", 
                    targetHost, port, result.LatencyMs);
            }
            else
            {
                // On this path LatencyMs holds the time spent waiting, about 10,000 ms when the
                // delay won, and Success stays false.
                stopwatch.Stop();
                result.LatencyMs = stopwatch.Elapsed.TotalMilliseconds;
                Log.Warning("TCP test failed for {Target}:{Port} - Timeout", targetHost, port);
            }
        }
        catch (SocketException socketEx)
        {
            // Socket errors thrown outside the race are logged as warnings. Both catch paths
            // return the failure defaults with LatencyMs 0.
            Log.Warning(socketEx, "TCP test socket error for {Target}:{Port}", targetHost, port);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "TCP test error for {Target}:{Port}", targetHost, port);
        }

        return result;
    }

    /// <summary>
    /// Test DNS resolution speed and reliability
    /// </summary>
    public async Task<Models.DnsTestResultModel> RunDnsTestAsync(string? dnsServer = null)
    {
        // DnsServer in the result falls back to the text "system default" when no server name is
        // given.
        var result = new Models.DnsTestResultModel
        {
            Success = false,
            ResolutionTimeMs = 0,
            DnsServer = dnsServer ?? "system default"
        };

        // Test domains to resolve
        var testDomains = new[] { "google.com", "github.com", "microsoft.com" };
        // The total and the count cover successful lookups only, so a failed domain does not
        // affect the average.
        double totalResolutionTime = 0;
        int successfulResolutions = 0;

        try
        {
            foreach (var domain in testDomains)
            {
                try
                {
                    var stopwatch = Stopwatch.StartNew();
                    if (!string.IsNullOrEmpty(dnsServer))
                    {
                        await Dns.GetHostAddressesAsync(domain);
                    }
                    else
                    {
                        await Dns.GetHostAddressesAsync(domain);
                    }
                    stopwatch.Stop();

                    totalResolutionTime += stopwatch.Elapsed.TotalMilliseconds;
                    successfulResolutions++;
                    
                    Log.Debug("DNS resolution for {Domain} succeeded in {Time:F1}ms", 
                        domain, stopwatch.Elapsed.TotalMilliseconds);
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "DNS resolution failed for {Domain}", domain);
                }
            }

            // One successful lookup out of three is enough for Success. For example, lookups of 20
            // ms and 40 ms plus one failure give Success true and ResolutionTimeMs 30.
            if (successfulResolutions > 0)
            {
                result.Success = true;
                result.ResolutionTimeMs = totalResolutionTime / successfulResolutions;
            }

            Log.Information("DNS test completed: {Success}/{Total} domains, Avg time: {Avg:F1}ms",
                successfulResolutions, testDomains.Length, result.ResolutionTimeMs);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "DNS test failed");
        }

        return result;
    }

    /// <summary>
    /// Run speed test to measure bandwidth
    /// </summary>
    public async Task<Models.SpeedTestResultModel> RunSpeedTestAsync(string? testUrl = null)
    {
        // All three figures stay 0 when the download request throws or returns a non-success
        // status.
        var result = new Models.SpeedTestResultModel
        {
            DownloadSpeedMbps = 0,
            UploadSpeedMbps = 0,
            LatencyMs = 0
        };

        try
        {
            // Default test endpoint (a public CDN)
            testUrl ??= "https://speed.cloudflare.com/__down?bytes=1000000"; // 1MB download test

            // Test download speed
            var downloadStopwatch = Stopwatch.StartNew();
            // GetAsync with the default completion option buffers the whole body before it
            // returns, so this stopwatch covers the full download and not just the headers.
            var response = await _httpClient.GetAsync(testUrl);
            downloadStopwatch.Stop();

            if (response.IsSuccessStatusCode)
            {
                // Without a Content-Length header the length is 0, so the download speed stays 0,
                // though the elapsed time is still stored as LatencyMs.
                var contentLength = response.Content.Headers.ContentLength ?? 0;
                var downloadTimeSeconds = downloadStopwatch.Elapsed.TotalSeconds;
                
                if (downloadTimeSeconds > 0 && contentLength > 0)
                {
                    // Bytes times 8 gives bits, and dividing by seconds times one million gives
                    // megabits per second. For example, 1,000,000 bytes in 0.5 s gives 8,000,000 /
                    // 500,000 = 16 Mbps.
                    result.DownloadSpeedMbps = (contentLength * 8 / (downloadTimeSeconds * 1000000));
                }
                
                // LatencyMs here is the full download duration, not a separate round-trip
                // measurement.
                result.LatencyMs = downloadStopwatch.Elapsed.TotalMilliseconds;
            }

            Log.Information("Download speed test completed: {Speed:F2} Mbps", result.DownloadSpeedMbps);

            // Test upload speed
            var uploadStopwatch = Stopwatch.StartNew();
            var uploadData = new byte[100000];
            Random.Shared.NextBytes(uploadData);
            using var content = new ByteArrayContent(uploadData);
            // The 100,000 random bytes are posted to the same URL as the download, and a speed is
            // recorded only if the status is a success.
            var uploadResponse = await _httpClient.PostAsync(testUrl, content);
            uploadStopwatch.Stop();

            if (uploadResponse.IsSuccessStatusCode)
            {
                var uploadTimeSeconds = uploadStopwatch.Elapsed.TotalSeconds;
                if (uploadTimeSeconds > 0)
                {
                    // Same formula as the download. For example, 100,000 bytes in 0.1 s gives
                    // 800,000 / 100,000 = 8 Mbps.
                    result.UploadSpeedMbps = uploadData.Length * 8 / (uploadTimeSeconds * 1000000);
                }
            }

            Log.Information("Upload speed test completed: {Speed:F2} Mbps", result.UploadSpeedMbps);
        }
        catch (Exception ex)
        {
            // Any exception here, including an HttpClient timeout on either request, keeps the
            // values already set, so a finished download measurement survives a failed upload.
            Log.Warning(ex, "Speed test failed - this is not critical");
            // Speed test failure is not critical, continue with other tests
        }

        return result;
    }

    /// <summary>
    /// Calculate overall score based on all test results
    /// </summary>
    public Models.OverallScoreModel CalculateOverallScore(Models.ExitNodeTestResultModel result)
    {
        // The most points possible are 60 ping + 20 TCP + 15 DNS + 10 speed = 105, which the clamp
        // below cuts to 100. For example, ping at 40 ms with no loss (60), TCP at 80 ms (20), DNS
        // at 30 ms (15) and 16 Mbps (10) add up to 105, stored as 100 with grade A+.
        int score = 0;
        var issues = new List<string>();

        // Ping score (60 points)
        if (result.Ping != null)
        {
            // A null section adds no points and records no issue; a failed ping earns 0 of its 60
            // points.
            if (result.Ping.Success)
            {
                score += 30;
                if (result.Ping.AvgLatencyMs < 50) score += 20;
                else if (result.Ping.AvgLatencyMs < 100) score += 15;
                else if (result.Ping.AvgLatencyMs < 200) score += 10;
                else score += 5;

                // Only exactly zero loss earns the full 10 points. With 5 pings, a single loss is
                // already 20% and earns 1 point.
                if (result.Ping.PacketLossPercent == 0) score += 10;
                else if (result.Ping.PacketLossPercent < 5) score += 7;
                else if (result.Ping.PacketLossPercent < 10) score += 4;
                else score += 1;
            }
            else
            {
                issues.Add("Ping test failed");
            }
        }

        // TCP score (20 points)
        if (result.Tcp != null)
        {
            if (result.Tcp.Success)
            {
                score += 15;
                if (result.Tcp.LatencyMs < 100) score += 5;
                else if (result.Tcp.LatencyMs < 200) score += 3;
                else score += 1;
            }
            else
            {
                issues.Add("TCP connectivity test failed");
            }
        }

        // DNS score (15 points)
        if (result.Dns != null)
        {
            if (result.Dns.Success)
            {
                score += 10;
                if (result.Dns.ResolutionTimeMs < 50) score += 5;
                else if (result.Dns.ResolutionTimeMs < 100) score += 3;
                else score += 1;
            }
            else
            {
                issues.Add("DNS resolution issues detected");
            }
        }

        // Speed score (10 points)
        if (result.Speed != null)
        {
            // Speed adds at least 1 point whenever the section exists, even when a failed speed
            // test left it at 0 Mbps.
            if (result.Speed.DownloadSpeedMbps > 10) score += 10;
            else if (result.Speed.DownloadSpeedMbps > 5) score += 7;
            else if (result.Speed.DownloadSpeedMbps > 1) score += 4;
            else score += 1;
        }

        // Ensure score doesn't exceed 100
        score = Math.Min(100, Math.Max(0, score));

        // Grade assignment
        string grade = score switch
        {
            >= 90 => "A+",
            >= 80 => "A",
            >= 70 => "B",
            >= 60 => "C",
            >= 50 => "D",
            _ => "F"
        };

        // The grade comes from the score bands above, and A+ and A share one description.
        string description = grade switch
        {
            "A+" or "A" => "Excellent - Highly recommended for all use cases",
            "B" => "Good - Suitable for most use cases",
            "C" => "Acceptable - May have occasional performance issues",
            "D" => "Poor - Not recommended for critical applications",
            "F" => "Unusable - Significant connectivity or performance issues",
            _ => "Unknown"
        };

        return new Models.OverallScoreModel
        {
            Score = score,
            Grade = grade,
            Description = description
        };
    }

    /// <summary>
    /// Generate recommendation based on test results
    /// </summary>
    public string GenerateRecommendation(Models.ExitNodeTestResultModel result)
    {
        // Messages are collected in order and joined with single spaces into one string.
        var recommendations = new List<string>();

        // An unreachable node gets only this message, and every later check, including the TUN
        // check, is skipped.
        if (!result.IsReachable)
        {
            recommendations.Add("Exit node is unreachable. Check if the node is online and firewall settings.");
            return string.Join(" ", recommendations);
        }

        // Only the first ping problem found is reported: a failure hides loss and latency, and
        // loss over 10% hides latency. For example, 20% loss at 300 ms reports only the loss.
        if (result.Ping != null)
        {
            if (!result.Ping.Success)
            {
                recommendations.Add("ICMP ping blocked - check firewall/iptables configuration.");
            }
            else if (result.Ping.PacketLossPercent > 10)
            {
                recommendations.Add($"High packet loss ({result.Ping.PacketLossPercent:F1}%)- network instability detected.");
            }
            else if (result.Ping.AvgLatencyMs > 200)
            {
                recommendations.Add($"High latency ({result.Ping.AvgLatencyMs:F1}ms) - may affect real-time applications.");
            }
        }

        if (result.Tcp != null && !result.Tcp.Success)
        {
            recommendations.Add("TCP port blocked - verify port forwarding and firewall rules.");
        }

        if (result.Dns != null && !result.Dns.Success)
        {
            recommendations.Add("DNS resolution failing - check DNS server configuration.");
        }

        // A speed test that failed leaves 0 Mbps, so it produces the very-low-bandwidth message.
        if (result.Speed != null)
        {
            if (result.Speed.DownloadSpeedMbps < 1)
            {
                recommendations.Add("Very low bandwidth - unsuitable for data-intensive operations.");
            }
            else if (result.Speed.DownloadSpeedMbps < 5)
            {
                recommendations.Add("Limited bandwidth - suitable for basic browsing only.");
            }
        }

        // Routing conflict: exit node is a full-tunnel global proxy. If another
        // TUN proxy (e.g. Clash's utun) owns 0/1 + 128/1, two global routing
        // stacks compete and public sites can die even while the service and
        // peer liveness still look healthy. Surface it so it's noticed.
        var conflicts = TunConflictDetector.DetectExternalTunInterfaces();
        // The conflict check runs on each call, and its message counts as a problem, which
        // suppresses the positive messages below.
        if (conflicts.Count > 0)
        {
            recommendations.Add(
                $"Detected other TUN interfaces: {string.Join(", ", conflicts)}. " +
                "Exit Node routes ALL traffic (0.0.0.0/0); running it alongside another " +
                "TUN proxy (e.g. Clash) means two global routing stacks compete and public " +
                "sites may go down. Keep only ONE global exit active (disable the other " +
                "proxy's TUN mode, or turn off Exit Node).");
        }

        // Positive text appears only when nothing above was added. The second line reads
        // OverallScore, so CalculateOverallScore must have run before this method.
        if (recommendations.Count == 0)
        {
            recommendations.Add("Exit node is performing well and recommended for use.");
            if (result.OverallScore.Score >= 80)
            {
                recommendations.Add("Excellent choice for high-performance requirements.");
            }
        }

        return string.Join(" ", recommendations);
    }

    /// <summary>
    /// Quick health check (lightweight version)
    /// </summary>
    public async Task<Dictionary<string, object>> RunQuickHealthCheckAsync(string virtualIp)
    {
        var results = new Dictionary<string, object>();

        try
        {
            // Three pings instead of five cut the worst case to 3×5000 + 2×200 = 15,400 ms. The
            // TCP probe targets the virtual IP on port 443 at the same time.
            var pingTask = RunPingTestAsync(virtualIp, 3);
            var tcpTask = RunTcpTestAsync(virtualIp, 443);

            await Task.WhenAll(pingTask, tcpTask);

            var ping = pingTask.Result;
            var tcp = tcpTask.Result;

            // Keys are snake_case strings and the values are boxed, so readers must cast them; for
            // example ping_latency_ms is a double and tcp_success is a bool.
            results["timestamp"] = DateTime.UtcNow;
            results["target"] = virtualIp;
            results["ping_success"] = ping.Success;
            results["ping_latency_ms"] = ping.AvgLatencyMs;
            results["packet_loss_percent"] = ping.PacketLossPercent;
            results["tcp_success"] = tcp.Success;
            results["tcp_latency_ms"] = tcp.LatencyMs;
            // Healthy means either probe succeeded, the same rule as IsReachable in the full
            // diagnostic.
            results["overall_healthy"] = ping.Success || tcp.Success;

            return results;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Quick health check failed");
            // On this path the dictionary carries error and overall_healthy false, so callers
            // should check for error before reading the metric keys.
            results["error"] = ex.Message;
            results["overall_healthy"] = false;
            return results;
        }
    }

    /// <summary>
    /// Batch test multiple exit nodes
    /// </summary>
    public async Task<List<Dictionary<string, object>>> BatchTestExitNodesAsync(List<(Guid NodeId, string Name, string VirtualIp)> nodes)
    {
        // Results keep the input order, with one dictionary per node; an empty list returns an
        // empty list without any delay.
        var results = new List<Dictionary<string, object>>();

        // Nodes are checked one after another, so a batch of n nodes takes n health checks plus a
        // 300 ms pause after each node, including the last.
        foreach (var node in nodes)
        {
            try
            {
                Log.Information("Testing exit node: {Name} ({Ip})", node.Name, node.VirtualIp);
                var result = await RunQuickHealthCheckAsync(node.VirtualIp);
                // The node's identity is added to the returned dictionary so each result can be
                // matched back to its node.
                result["node_id"] = node.NodeId;
                result["node_name"] = node.Name;
                results.Add(result);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Failed to test exit node {Name}", node.Name);
                results.Add(new Dictionary<string, object>
                {
                    ["node_id"] = node.NodeId,
                    ["node_name"] = node.Name,
                    ["error"] = ex.Message,
                    ["overall_healthy"] = false
                });
            }

            // Small delay between tests to prevent overwhelming the system
            await Task.Delay(300);
        }

        return results;
    }

    /// <summary>
    /// Dispose resources
    /// </summary>
    public void Dispose()
    {
        // After this call, speed tests on this instance end in their catch and report zero speeds;
        // the ping, TCP and DNS probes do not use the HttpClient.
        _httpClient?.Dispose();
    }
}
