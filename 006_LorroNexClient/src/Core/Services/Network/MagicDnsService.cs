using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.Versioning;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Win32;
using Serilog;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services;
using LorroNex.Coordination.V1;
using AddressFamily = System.Net.Sockets.AddressFamily;
using NrptRegistry = Microsoft.Win32.Registry;

namespace LorroNex.Client.Core.Services.Network
{
    /// <summary>
    /// DNS record entry
    /// </summary>
    public class DnsRecord
    {
        public string Hostname { get; set; } = string.Empty;
        public string IpAddress { get; set; } = string.Empty;
        public string? Ipv6Address { get; set; }
        public string NodeId { get; set; } = string.Empty;
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Network Id for grouping and filtering (e.g., "default", "dev", "home")
        /// </summary>
        public string NetworkId { get; set; } = string.Empty;
        /// <summary>
        /// DNS Suffix (e.g., "lorronex.com", "lan")
        /// Supports suffix hot-swap
        /// </summary>
        public string Suffix { get; set; } = string.Empty;
    }

    /// <summary>
    /// MagicDNS service
    /// Manages hostname to virtual IP mapping and supports .lorronex.com domain resolution
    /// </summary>
    public class MagicDnsService : IAsyncDisposable
    {
        private readonly IConfigService _configService;
        /// <summary>
        /// _records and _negativeCache use the default comparer, which is case-sensitive. The maps
        /// below ignore case.
        /// </summary>
        private readonly ConcurrentDictionary<string, DnsRecord> _records = new();
        private readonly ConcurrentDictionary<string, string> _hostnameToIp = new(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _hostnameToIpv6 = new(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _ipToHostname = new(StringComparer.OrdinalIgnoreCase);
        private readonly ConcurrentDictionary<string, string> _nodeIdToHostname = new(StringComparer.OrdinalIgnoreCase);  // Track nodeId -> hostname mapping for cleanup
        private readonly ConcurrentDictionary<string, string> _nodeIdToDisplayName = new(StringComparer.OrdinalIgnoreCase);  // Track nodeId -> displayName (alias)
        /// <summary>
        /// Not readonly, because StartAsync replaces it after a stop.
        /// </summary>
        private CancellationTokenSource _cts = new();
        private readonly SemaphoreSlim _startStopLock = new(1, 1);
        private volatile bool _isRunning;
        private Task? _refreshTask;
        private CancellationTokenSource? _flushCts;
        private Task? _flushTask;

        private DateTime _lastRefresh = DateTime.MinValue;
        private readonly TimeSpan _refreshInterval = TimeSpan.FromMinutes(5);
        private readonly TimeSpan _negativeCacheTtl = TimeSpan.FromSeconds(30);
        private readonly ConcurrentDictionary<string, DateTime> _negativeCache = new();
        /// <summary>
        /// Writers lock the list itself, and some readers take a copy under the same lock.
        /// </summary>
        private readonly List<string> _upstreamDnsServers = new();
        private readonly TimeSpan _upstreamTimeout = TimeSpan.FromSeconds(3);
        private readonly Func<ICoordinationClient>? _coordinationClientProvider;

        // macOS DNS restoration
        private readonly Dictionary<string, List<string>> _macOSOriginalDns = new();
        private readonly Dictionary<string, List<string>> _macOSOriginalSearchDomains = new();

        // Track last upstream refresh to avoid redundant work
        private DateTime _lastUpstreamRefresh = DateTime.MinValue;

        /// <summary>
        /// Whether MagicDNS is enabled
        /// </summary>
        public bool IsEnabled => _configService.Config.Network?.MagicDns?.Enabled == true;

        /// <summary>
        /// MagicDNS domain suffix
        /// </summary>
        public string Domain
        {
            get
            {
                // The value is read from config on every access, so a changed suffix applies to
                // the next lookup. Records already stored keep the suffix they were written with.
                var config = _configService.Config;
                var suffix = config.Network?.MagicDns?.Suffix;
                if (string.IsNullOrWhiteSpace(suffix))
                    suffix = config.Network?.MagicDns?.Domain;
                if (string.IsNullOrWhiteSpace(suffix))
                    return "lorronex.com";
                return suffix;
            }
        }

        private readonly ConcurrentQueue<MagicDnsResolveEvent> _pendingResolves = new();
        private static readonly TimeSpan FlushInterval = TimeSpan.FromSeconds(5);
        private readonly SemaphoreSlim _flushLock = new(1, 1);

        /// <summary>
        /// Without a provider, no flush loop is started.
        /// </summary>
        public MagicDnsService(IConfigService configService, Func<ICoordinationClient>? coordinationClientProvider = null)
        {
            _configService = configService ?? throw new ArgumentNullException(nameof(configService));
            _coordinationClientProvider = coordinationClientProvider;
        }

        /// <summary>
        /// Validate a DNS domain name for safe use in file paths, commands, and protocols.
        /// Only allows alphanumeric characters, dots, and hyphens.
        /// </summary>
        internal static bool IsValidDnsDomain(string domain)
        {
            if (string.IsNullOrWhiteSpace(domain)) return false;
            // 253 characters is the longest name the DNS format allows.
            if (domain.Length > 253) return false; // RFC 1035 max domain length
            // Reject path traversal
            if (domain.Contains("..") || domain.Contains('/') || domain.Contains('\\')) return false;
            // Only allow valid DNS name characters
            return ValidDnsDomainRegex.IsMatch(domain);
        }

        /// <summary>
        /// The name must start and end with a letter or digit, and a single character is allowed.
        /// For example, "lorronex.com" passes and "-a.com" fails. The regex alone would accept
        /// "a..b", which is why the ".." check comes first.
        /// </summary>
        private static readonly System.Text.RegularExpressions.Regex ValidDnsDomainRegex = new(
            "^[a-zA-Z0-9]([a-zA-Z0-9.-]*[a-zA-Z0-9])?$",
            System.Text.RegularExpressions.RegexOptions.Compiled);

        /// <summary>
        /// Built-in infra domains: resolve via upstream DNS, not intercepted by MagicDNS.
        /// </summary>
        private static readonly string[] InfraNrptPrefixes = { "control", "api", "derp", "turn", "stun" };

        // NRPT Win32 registry path
        private const string NrptPolicyKeyPath = @"SOFTWARE\Policies\Microsoft\Windows NT\DNSClient\DnsPolicyConfig";

        // NRPT rule display name prefix (used to identify LorroNex-created NRPT rules for cleanup when registry is unavailable)
        private const string NrptRuleDisplayNamePrefix = "LorroNex";

        /// <summary>
        /// Fast cleanup of possibly stale resolver file on startup (macOS)
        /// Only deletes the resolver when it exists AND we own it (points to our DNS IP)
        /// This avoids blocking on sudo prompts when no file exists.
        /// </summary>
        public async Task CleanupStaleMacOSResolverAsync()
        {
            if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                return;
            }

            try
            {
                if (!IsValidDnsDomain(Domain))
                {
                    Log.Warning("MagicDNS: refusing to touch /etc/resolver for invalid domain '{Domain}'", Domain);
                    return;
                }

                var resolverPath = $"/etc/resolver/{Domain}";

                // Quick file existence check is non-blocking (doesn't need privileges)
                if (!File.Exists(resolverPath))
                {
                    return;
                }

                if (await RemoveMacOsResolverFileAsync(resolverPath, allowPrivilegedPrompt: true))
                {
                    Log.Information("MagicDNS: cleaned up stale macOS resolver file {Path} at startup. When the listener is not running this file hijacks *.{Domain} resolution and causes system-wide hangs", resolverPath, Domain);
                }
                else
                {
                    Log.Warning("MagicDNS: stale resolver {Path} still present (no permission and no admin authorization); *.{Domain} resolution may hang until it is removed (sudo rm -f {Path})", resolverPath, Domain, resolverPath);
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: failed to clean up stale resolver file (ignored)");
            }
        }

        /// <summary>
        /// Quick check that the local DNS UDP listener is actually answering on 127.0.0.1:53.
        /// Only used to avoid hijacking system DNS (split-DNS / resolver) against a dead listener.
        /// </summary>
        private static async Task<bool> ProbeLocalDnsListenerAsync()
        {
            try
            {
                using var udp = new UdpClient();
                // ReceiveTimeout does not govern ReceiveAsync; the wait is bounded by the 1.5 s
                // token and delay below.
                udp.Client.ReceiveTimeout = 1500;
                // DNS query for the root A record
                var query = new byte[] { 0x12, 0x34, 0x01, 0x00, 0x00, 0x01, 0, 0, 0, 0, 0, 0, 0, 0, 0x01, 0x00, 0x01 };
                await udp.SendAsync(query, query.Length, new IPEndPoint(IPAddress.Loopback, 53));
                using var cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(1500));
                var receiveTask = udp.ReceiveAsync(cts.Token).AsTask();
                // Whether the delay wins or the receive is cancelled, the result is false. A
                // cancelled receive throws into the catch.
                if (await Task.WhenAny(receiveTask, Task.Delay(1500, cts.Token)) != receiveTask)
                {
                    return false; // timeout, listener not responding
                }
                var response = await receiveTask;
                // Any reply at least as long as a DNS header counts as a live listener; its
                // content is not checked.
                return response.Buffer.Length >= 12;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clean up stale Linux systemd-resolved split-DNS left by an unclean client exit.
        /// If a link still carries DNS=127.0.0.1 and Domain=~<domain>, but no client is managing it
        /// (e.g. previous run hard-killed), *.lorronex.com resolution is permanently hijacked to a dead listener.
        /// On startup we revert it.
        /// </summary>
        public async Task CleanupStaleLinuxResolverAsync()
        {
            if (!System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                return;
            }

            try
            {
                // Enumerate all links whose DNS is 127.0.0.1 and which contain our domain as a routing domain
                var (exitCode, output, _) = await RunCommandAsync("resolvectl", "status");
                if (exitCode != 0)
                {
                    return;
                }

                var cleaned = 0;
                var lines = (output ?? string.Empty).Split('\n');
                foreach (var rawLine in lines)
                {
                    var line = rawLine.Trim();
                    if (!line.StartsWith("Link ", StringComparison.Ordinal))
                    {
                        continue;
                    }
                    // A status line looks like "Link 3 (lorronex0)"; the text between the
                    // parentheses, "lorronex0", is the interface name.
                    var open = line.IndexOf('(');
                    var close = line.LastIndexOf(')');
                    if (open < 0 || close <= open)
                    {
                        continue;
                    }
                    var iface = line.Substring(open + 1, close - open - 1);
                    if (string.IsNullOrWhiteSpace(iface))
                    {
                        continue;
                    }

                    var (dnsExit, dnsOut, _) = await RunCommandAsync("resolvectl", $"dns {ProcessHelper.SanitizeForShell(iface)}");
                    if (dnsExit != 0)
                    {
                        continue;
                    }
                    if (!(dnsOut ?? string.Empty).Contains("127.0.0.1"))
                    {
                        continue;
                    }

                    var (domExit, domOut, _) = await RunCommandAsync("resolvectl", $"domain {ProcessHelper.SanitizeForShell(iface)}");
                    if (domExit != 0)
                    {
                        continue;
                    }
                    // "~lorronex.com" is the routing-only form of the domain that
                    // ConfigureLinuxSystemdResolvedAsync writes.
                    if (!(domOut ?? string.Empty).Contains($"~{Domain}", StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // Stale: DNS 127.0.0.1 + domain ~Domain → revert immediately so *.domain falls back to normal resolution
                    var (revExit, _, revErr) = await RunCommandAsync("resolvectl", $"revert {ProcessHelper.SanitizeForShell(iface)}");
                    if (revExit == 0)
                    {
                        cleaned++;
                        Log.Warning("MagicDNS: removed STALE Linux split-DNS on link {Iface} (DNS 127.0.0.1, domain ~{Domain}). Left behind by an unclean client exit, it hijacks *.{Domain} resolution and makes every lookup time out", iface, Domain);
                    }
                    else
                    {
                        Log.Warning("MagicDNS: failed to remove stale split-DNS on link {Iface}: {Error}", iface, revErr);
                    }
                }

                if (cleaned > 0)
                {
                    // Caches are flushed only if something was reverted, so old answers pointing
                    // at the dead listener are dropped.
                    await RunCommandAsync("resolvectl", "flush-caches");
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: stale Linux resolver cleanup failed (ignored)");
            }
        }

        /// <summary>
        /// Remove macOS resolver file (fastest user-permission path first; fall back to admin authorization only when allowed).
        /// </summary>
        private async Task<bool> RemoveMacOsResolverFileAsync(string resolverPath, bool allowPrivilegedPrompt)
        {
            // The path must be /etc/resolver/ followed by a name that passes IsValidDnsDomain. The
            // osascript string below therefore only ever contains letters, digits, dots, hyphens
            // and slashes.
            if (!resolverPath.StartsWith("/etc/resolver/", StringComparison.Ordinal) ||
                !IsValidDnsDomain(resolverPath.Substring("/etc/resolver/".Length)))
            {
                Log.Warning("MagicDNS: refusing to remove invalid macOS resolver path '{Path}'", resolverPath);
                return false;
            }

            if (!File.Exists(resolverPath))
            {
                return true;
            }

            // First attempt without admin rights (works if file is user-owned or directory is writable)
            var (exitCode, _, _) = await RunCommandAsync("/bin/rm", new[] { "-f", resolverPath });
            // Success is judged by whether the file still exists, not by the exit code. This
            // covers both a file that was already gone and an rm that reports failure yet removed
            // it.
            if (!File.Exists(resolverPath))
            {
                return true;
            }

            if (!allowPrivilegedPrompt)
            {
                Log.Warning("MagicDNS: cannot remove {Path} without admin rights (exit={Exit}); will retry on next start", resolverPath, exitCode);
                return false;
            }

            // macOS does not support sudo without password — direct users to admin authorization dialog
            try
            {
                // One administrator prompt runs the removal. A cancelled dialog leaves the file in
                // place and returns false.
                var script = "do shell script \"/bin/rm -f " + resolverPath + "\" with administrator privileges";
                var (adminExit, _, adminErr) = await RunCommandAsync("osascript", new[] { "-e", script });
                if (!File.Exists(resolverPath))
                {
                    Log.Information("MagicDNS: removed {Path} with administrator authorization (exit={Exit})", resolverPath, adminExit);
                    return true;
                }

                Log.Warning("MagicDNS: administrator authorization path failed for {Path} (exit={Exit}, err={Err})", resolverPath, adminExit, adminErr);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: privileged resolver cleanup threw");
            }
            return false;
        }

        /// <summary>
        /// Start MagicDNS service
        /// </summary>
        public async Task StartAsync()
        {
            await _startStopLock.WaitAsync();
            try
            {
                if (_isRunning)
                    return;

                // Restart does StopAsync → StartAsync, but _cts may be canceled from the previous stop.
                // If left as-is, refresh / DNS loops exit immediately and lorronex.com no longer resolves.
                if (_cts!.IsCancellationRequested)
                    _cts = new CancellationTokenSource();

                // The flag is set before the listener starts, so StopAsync still tears down after
                // a partial start.
                _isRunning = true;

                Log.Information("MagicDNS service starting, domain suffix: {Domain}", Domain);

                // Capture original system DNS before modifying upstream settings (used by ConfigureSystemDnsAsync on Windows)
                try
                {
                    if (_upstreamDnsServers.Count == 0)
                    {
                        var systemDnsServers = await GetSystemDnsServersAsync();
                        var loopbackDropped = systemDnsServers.Where(IsLoopbackResolver).ToList();
                        if (loopbackDropped.Count > 0)
                            Log.Warning("MagicDNS: ignoring loopback upstream DNS [{Servers}] (would create a resolver loop with our own 127.0.0.1:53 listener)", string.Join(", ", loopbackDropped));
                        var invalidDropped = systemDnsServers.Where(d => !IsUsableUpstream(d)).ToList();
                        if (invalidDropped.Count > 0)
                            Log.Information("MagicDNS: dropped {Count} unusable upstream DNS ([{Servers}])",
                                invalidDropped.Count, string.Join(", ", invalidDropped));
                        systemDnsServers = systemDnsServers.Where(IsUsableUpstream).ToList();
                        lock (_upstreamDnsServers)
                        {
                            // Checked again under the lock because RefreshUpstreamDnsAsync may
                            // have filled the list meanwhile.
                            if (_upstreamDnsServers.Count == 0 && systemDnsServers.Count > 0)
                            {
                                _upstreamDnsServers.AddRange(systemDnsServers);
                            }
                        }
                        if (_upstreamDnsServers.Count == 0)
                        {
                            // Fallback to default DNS servers if no usable system DNS found
                            _upstreamDnsServers.AddRange(new[] { "223.5.5.5", "8.8.8.8", "1.1.1.1" });
                            Log.Information("MagicDNS: no usable system DNS detected, using default upstreams 223.5.5.5, 8.8.8.8, 1.1.1.1");
                        }
                        else
                        {
                            Log.Information("MagicDNS: captured upstream DNS servers: {Servers}", string.Join(", ", _upstreamDnsServers));
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "MagicDNS: failed to capture upstream DNS, using defaults");
                    // Ensure we have at least defaults
                    if (_upstreamDnsServers.Count == 0)
                    {
                        _upstreamDnsServers.AddRange(new[] { "223.5.5.5", "8.8.8.8", "1.1.1.1" });
                    }
                }

                // Register self
                RegisterSelf();

                // Start the UDP forwarder first, then point the host DNS at it.
                // Taking over 127.0.0.1:53 (resolver file on macOS, NRPT/DNS on Windows) before
                // the listener is running blackholes every *.lorronex.com query → browsers hang.
                var dnsListenerRunning = false;
                try
                {
                    StartDnsServer();
                    dnsListenerRunning = true;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to start MagicDNS UDP server");
                }

                if (dnsListenerRunning)
                {
                    try
                    {
                        await ConfigureSystemDnsAsync(true);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "Failed to configure system DNS");
                    }
                }
                else
                {
                    Log.Warning("MagicDNS: UDP listener not ready, skipping system DNS takeover configuration (*.{Domain} resolution continues via system DNS to avoid hanging)", Domain);
                }

                // Start refresh loop in background
                _refreshTask = Task.Run(RefreshLoopAsync);

                // Start pending resolves flush loop if coordination client is available
                if (_coordinationClientProvider is not null)
                {
                    _flushCts?.Dispose();
                    // Linking to _cts means StopAsync's _cts.Cancel also ends the flush loop. The
                    // separate source lets StopAsync cancel the flush on its own.
                    _flushCts = CancellationTokenSource.CreateLinkedTokenSource(_cts.Token);
                    _flushTask = Task.Run(() => FlushPendingResolvesLoopAsync(_flushCts.Token));
                }
            }
            finally
            {
                _startStopLock.Release();
            }
        }

        /// <summary>
        /// Stop MagicDNS service (restore system DNS configuration).
        /// </summary>
        public async Task StopAsync()
        {
            await _startStopLock.WaitAsync();
            try
            {
                if (!_isRunning)
                    return;

                _isRunning = false;
                // Cancelling first makes the refresh, receive and flush loops exit before their
                // resources are released.
                _cts!.Cancel();

                // Stop UDP server
                await StopDnsServerAsync();

                // Restore system DNS configuration
                try
                {
                    // Restore failures are only logged, so the rest of the shutdown still runs.
                    await ConfigureSystemDnsAsync(false);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Failed to restore system DNS configuration");
                }

                // Wait for refresh task completion
                if (_refreshTask is not null)
                {
                    // The wait is capped at 5 seconds, so the refresh task may still be running
                    // when the maps are cleared below.
                    try { await Task.WhenAny(_refreshTask, Task.Delay(TimeSpan.FromSeconds(5))); }
                    catch (Exception ex) { Log.Debug(ex, "MagicDNS: error waiting for refresh task during shutdown"); }
                }

                // The maps are emptied so a restart rebuilds them from RegisterSelf and new
                // UpdatePeer calls. The upstream list is not cleared.
                _records.Clear();
                _hostnameToIp.Clear();
                _hostnameToIpv6.Clear();
                _ipToHostname.Clear();
                _negativeCache.Clear();
                _nodeIdToHostname.Clear();
                _nodeIdToDisplayName.Clear();

                // Flush remaining pending resolves before stopping
                if (_flushCts is not null)
                {
                    // Cancelling makes the flush loop run one final flush with its own 2-second
                    // budget. The wait here is capped at 2 seconds.
                    _flushCts.Cancel();
                    if (_flushTask is not null)
                    {
                        try { await Task.WhenAny(_flushTask, Task.Delay(TimeSpan.FromSeconds(2))); }
                        catch (Exception ex) { Log.Debug(ex, "MagicDNS: error waiting for flush task during shutdown"); }
                    }
                    _flushCts.Dispose();
                    _flushCts = null;
                    _flushTask = null;
                }

                _cts.Dispose();

                Log.Information("MagicDNS service stopped");
            }
            finally
            {
                _startStopLock.Release();
            }
        }

        public async ValueTask DisposeAsync()
        {
            try
            {
                await StopAsync();
            }
            catch (Exception ex)
            {
                // Ignore exceptions during disposal
                Log.Debug(ex, "MagicDNS: StopAsync exception in DisposeAsync");
            }
            finally
            {
                // After disposal the semaphore is gone, so StartAsync and StopAsync throw
                // ObjectDisposedException.
                _startStopLock?.Dispose();
            }
        }

        #region Peer Management

        /// <summary>
        /// Update DNS records for a peer
        /// Supports NetworkId and Suffix
        /// Supports suffix hot-swap (UpdatedAt timestamp)
        /// </summary>
        public void UpdatePeer(PeerInfo peer)
        {
            if (peer == null)
                return;

            var hostname = peer.Hostname;
            if (string.IsNullOrWhiteSpace(hostname))
                return;

            var ip = peer.VirtualIp;
            var ipv6 = peer.VirtualIpv6;
            // The network id comes from local config, not from the peer, so every record carries
            // this client's network id.
            var networkId = _configService.Config.Network?.NetworkId ?? string.Empty;
            var suffix = Domain;

            // Hostname change detection: if the nodeId already has a hostname but it differs from the new one, clean up old records
            if (_nodeIdToHostname.TryGetValue(peer.NodeId, out var oldHostname) &&
                !string.IsNullOrWhiteSpace(oldHostname) &&
                !oldHostname.Equals(hostname, StringComparison.OrdinalIgnoreCase))
            {
                // Hostname has changed, clean up old records
                CleanupHostnameDnsRecords(oldHostname);
                Log.Debug("MagicDNS hostname change detected, cleaned up old records: {OldHostname}", oldHostname);
            }

            // Record new nodeId -> hostname mapping (used for hostname change detection and cleanup)
            _nodeIdToHostname[peer.NodeId] = hostname;

            // Store mapping if IPv4 (can be empty if peer is IPv6-only)
            if (!string.IsNullOrWhiteSpace(ip))
            {
                // When a peer has no IPv4 address, no DnsRecord is stored. An IPv6-only peer
                // resolves AAAA but has nothing in _records, so its lookups are not reported.
                _hostnameToIp[hostname] = ip;
                // The reverse map keeps the last hostname written for an IP. Aliases never write
                // to it, so reverse lookups return the primary hostname.
                _ipToHostname[ip] = hostname;

                // Clear negative cache (hostname now exists)
                _negativeCache.TryRemove(hostname, out _);

                // Store full record for current hostname
                var record = new DnsRecord
                {
                    Hostname = hostname,
                    IpAddress = ip,
                    Ipv6Address = ipv6,
                    NodeId = peer.NodeId,
                    UpdatedAt = DateTime.UtcNow,
                    NetworkId = networkId,
                    Suffix = suffix
                };
                _records[hostname] = record;
                Log.Debug("MagicDNS updated: {Hostname} -> {Ip}", hostname, ip);
            }

            // Store IPv6 mapping if available (independent of IPv4, supports IPv6-only peers)
            if (!string.IsNullOrWhiteSpace(ipv6))
            {
                _hostnameToIpv6[hostname] = ipv6;
                Log.Debug("MagicDNS updated (IPv6): {Hostname} -> {Ipv6}", hostname, ipv6);
            }

            // Alias handling: if DisplayName exists and differs from hostname, also register an alias (peer only)
            var displayName = peer.DisplayName;
            // The previous alias is read before branching, because every branch below may need to
            // clean it up.
            _nodeIdToDisplayName.TryGetValue(peer.NodeId, out var oldDisplayName);

            if (string.IsNullOrWhiteSpace(displayName))
            {
                // displayName was cleared, clean up old alias (if any)
                if (!string.IsNullOrWhiteSpace(oldDisplayName))
                {
                    CleanupAliasDnsRecords(oldDisplayName, hostname);
                    _nodeIdToDisplayName.TryRemove(peer.NodeId, out _);
                    Log.Debug("MagicDNS alias cleared, cleaned up old alias records: {OldAlias}", oldDisplayName);
                }
            }
            else if (!displayName.Equals(hostname, StringComparison.OrdinalIgnoreCase))
            {
                // Check if alias changed (hostname same but DisplayName changed)
                if (!string.IsNullOrWhiteSpace(oldDisplayName) &&
                    !oldDisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase))
                {
                    // DisplayName changed, clean up old alias
                    CleanupAliasDnsRecords(oldDisplayName, hostname);
                    Log.Debug("MagicDNS alias change detected, cleaned up old alias records: {OldAlias}", oldDisplayName);
                }

                _nodeIdToDisplayName[peer.NodeId] = displayName;

                // Register IPv4 alias (if IP exists)
                if (!string.IsNullOrWhiteSpace(ip))
                {
                    _hostnameToIp[displayName] = ip;
                    _negativeCache.TryRemove(displayName, out _);

                    var aliasRecord = new DnsRecord
                    {
                        Hostname = displayName,
                        IpAddress = ip,
                        Ipv6Address = ipv6,
                        NodeId = peer.NodeId,
                        UpdatedAt = DateTime.UtcNow,
                        NetworkId = networkId,
                        Suffix = suffix
                    };
                    _records[displayName] = aliasRecord;
                    Log.Debug("MagicDNS alias updated: {Alias} -> {Ip}", displayName, ip);
                }

                // Register IPv6 alias (if available)
                if (!string.IsNullOrWhiteSpace(ipv6))
                {
                    _hostnameToIpv6[displayName] = ipv6;
                    Log.Debug("MagicDNS alias updated (IPv6): {Alias} -> {Ipv6}", displayName, ipv6);
                }
            }
            else if (!string.IsNullOrWhiteSpace(oldDisplayName) &&
                     !oldDisplayName.Equals(displayName, StringComparison.OrdinalIgnoreCase))
            {
                // DisplayName equals hostname (alias removed), but old DisplayName exists — clean up old alias
                CleanupAliasDnsRecords(oldDisplayName, hostname);
                _nodeIdToDisplayName.TryRemove(peer.NodeId, out _);
            }
        }

        /// <summary>
        /// Remove peer
        /// </summary>
        public void RemovePeer(string nodeId, string hostname, string? displayName = null)
        {
            // Clean up nodeId -> hostname mapping
            _nodeIdToHostname.TryRemove(nodeId, out var storedHostname);

            // Clean up nodeId -> displayName mapping
            _nodeIdToDisplayName.TryRemove(nodeId, out var storedDisplayName);

            // If hostname is empty, use the stored mapping
            if (string.IsNullOrWhiteSpace(hostname))
            {
                hostname = storedHostname ?? string.Empty;
            }

            // If displayName is empty, use the stored mapping
            if (string.IsNullOrWhiteSpace(displayName))
            {
                displayName = storedDisplayName;
            }

            // Remove hostname mapping
            if (!string.IsNullOrWhiteSpace(hostname))
            {
                // The reverse entry for this IP is removed, whichever hostname it currently maps
                // to.
                _hostnameToIp.TryRemove(hostname, out var ip);
                _hostnameToIpv6.TryRemove(hostname, out _);

                // Also remove reverse mapping
                if (!string.IsNullOrWhiteSpace(ip))
                {
                    _ipToHostname.TryRemove(ip, out _);
                }

                _records.TryRemove(hostname, out _);

                Log.Debug("MagicDNS removed: {Hostname}", hostname);
            }

            // Remove alias mapping (if exists and different from hostname)
            if (!string.IsNullOrWhiteSpace(displayName) &&
                !displayName.Equals(hostname, StringComparison.OrdinalIgnoreCase))
            {
                _hostnameToIp.TryRemove(displayName, out _);
                _hostnameToIpv6.TryRemove(displayName, out _);
                _records.TryRemove(displayName, out _);
                _negativeCache.TryRemove(displayName, out _);
                Log.Debug("MagicDNS alias removed: {Alias}", displayName);
            }
        }

        /// <summary>
        /// Clean up DNS records with the specified hostname (IP mapping + reverse record)
        /// </summary>
        private void CleanupHostnameDnsRecords(string hostname)
        {
            if (string.IsNullOrWhiteSpace(hostname))
                return;

            // Clear IPv4 mapping
            _hostnameToIp.TryRemove(hostname, out var oldIp);

            // Clear IPv6 mapping
            _hostnameToIpv6.TryRemove(hostname, out _);

            // Clear full record
            _records.TryRemove(hostname, out _);

            // Clear negative cache (entry now invalid)
            _negativeCache.TryRemove(hostname, out _);

            // Clear reverse IP -> hostname mapping (only if IP was mapped to this hostname)
            if (!string.IsNullOrWhiteSpace(oldIp) &&
                _ipToHostname.TryGetValue(oldIp, out var mappedHostname) &&
                mappedHostname.Equals(hostname, StringComparison.OrdinalIgnoreCase))
            {
                _ipToHostname.TryRemove(oldIp, out _);
            }
        }

        /// <summary>
        /// Clean up DNS records for a stale alias
        /// </summary>
        private void CleanupAliasDnsRecords(string displayName, string currentHostname)
        {
            if (string.IsNullOrWhiteSpace(displayName))
                return;

            // If alias equals current hostname, don't delete (it's the primary record)
            if (displayName.Equals(currentHostname, StringComparison.OrdinalIgnoreCase))
                return;

            // Clear alias IP mapping
            _hostnameToIp.TryRemove(displayName, out _);
            _hostnameToIpv6.TryRemove(displayName, out _);

            // Clear alias full record
            _records.TryRemove(displayName, out _);

            // Clear alias negative cache
            _negativeCache.TryRemove(displayName, out _);
        }

        #endregion

        #region Resolution

        /// <summary>
        /// Resolve hostname to IP (IPv4)
        /// </summary>
        public string? Resolve(string hostname)
        {
            if (string.IsNullOrWhiteSpace(hostname))
                return null;

            // A trailing dot is removed, so "debian13.lorronex.com." matches. Map lookups ignore
            // case.
            hostname = hostname.TrimEnd('.');

            // Exact match
            if (_hostnameToIp.TryGetValue(hostname, out var ip))
                return ip;

            // Try without suffix
            if (TryGetShortName(hostname, out var shortName))
            {
                if (_hostnameToIp.TryGetValue(shortName, out ip))
                    return ip;
            }

            // Try with suffix
            if (!hostname.Contains('.'))
            {
                var fullName = $"{hostname}.{Domain}";
                if (_hostnameToIp.TryGetValue(fullName, out ip))
                    return ip;
            }

            // Check negative cache
            if (_negativeCache.TryGetValue(hostname, out var cachedTime))
            {
                if (DateTime.UtcNow - cachedTime < _negativeCacheTtl)
                    return null;
            }

            return null;
        }

        /// <summary>
        /// Resolve hostname to IPv6 virtual IP
        /// </summary>
        public string? ResolveIpv6(string hostname)
        {
            if (string.IsNullOrWhiteSpace(hostname))
                return null;

            hostname = hostname.TrimEnd('.');

            // Exact match
            if (_hostnameToIpv6.TryGetValue(hostname, out var ipv6))
                return ipv6;

            // Try without suffix
            if (TryGetShortName(hostname, out var shortName))
            {
                if (_hostnameToIpv6.TryGetValue(shortName, out ipv6))
                    return ipv6;
            }

            // Try with suffix
            if (!hostname.Contains('.'))
            {
                var fullName = $"{hostname}.{Domain}";
                if (_hostnameToIpv6.TryGetValue(fullName, out ipv6))
                    return ipv6;
            }

            return null;
        }

        /// <summary>
        /// Check if query is for a virtual IP domain name (for Split DNS selective routing)
        /// Hostnames without a domain suffix (e.g., "debian13") and full domains (e.g., "debian13.lorronex.com") are virtual IP peer names
        /// Infrastructure domains (control/api/derp/turn/stun) are handled by system DNS, not virtual IPs
        /// </summary>
        private bool IsMagicDnsName(string hostname)
        {
            if (string.IsNullOrWhiteSpace(hostname))
                return false;

            var trimmed = hostname.TrimEnd('.');

            // Hostname without domain suffix → always a virtual IP peer name
            if (!trimmed.Contains('.'))
                return true;

            // Name with domain suffix → virtual IP if it ends with our suffix
            return TryGetShortName(trimmed, out _);
        }

        /// <summary>
        /// Extract short name (remove DNS suffix)
        /// </summary>
        private bool TryGetShortName(string hostname, out string shortName)
        {
            shortName = string.Empty;

            // With Domain "lorronex.com", "pc.lorronex.com" gives "pc" and "a.b.lorronex.com"
            // gives "a.b".
            var suffix = $".{Domain}";
            if (!hostname.EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                return false;

            shortName = hostname[..^suffix.Length];
            // The bare "lorronex.com" does not end with ".lorronex.com", and ".lorronex.com"
            // leaves an empty short name. Neither one counts as a mesh name.
            return !string.IsNullOrEmpty(shortName);
        }

        /// <summary>
        /// Check if it is an infrastructure domain that should not be forwarded to the Mesh (e.g., control/api/derp/turn/stun)
        /// These domains resolve via system DNS and must not be routed exclusively to the Mesh DNS.
        /// </summary>
        private bool IsInfraDomain(string hostname)
        {
            // Extract short name
            if (!TryGetShortName(hostname.TrimEnd('.'), out var shortName))
                return false;

            // Only the whole short name is compared, so "api.lorronex.com" is infra but
            // "api.x.lorronex.com" is not.
            return shortName.Equals("control", StringComparison.OrdinalIgnoreCase)
                || shortName.Equals("api", StringComparison.OrdinalIgnoreCase)
                || shortName.Equals("derp", StringComparison.OrdinalIgnoreCase)
                || shortName.Equals("turn", StringComparison.OrdinalIgnoreCase)
                || shortName.Equals("stun", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reverse resolve IP to hostname
        /// </summary>
        public string? ReverseResolve(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress))
                return null;

            if (_ipToHostname.TryGetValue(ipAddress, out var hostname))
                return hostname;

            return null;
        }

        /// <summary>
        /// Get all records
        /// </summary>
        public IReadOnlyList<DnsRecord> GetAllRecords()
        {
            return _records.Values.ToList().AsReadOnly();
        }

        /// <summary>
        /// Clear DNS cache (for suffix hot-swap)
        /// Clears all records but retains self
        /// </summary>
        public void ClearCache()
        {
            var selfRecords = new List<DnsRecord>();
            var config = _configService.Config;

            // Save self record
            var selfHostname = System.Environment.MachineName;
            var selfIp = config.Network?.VirtualIp ?? config.Network?.AssignedIp;
            var selfIpv6 = config.Network?.VirtualIpv6;

            if (!string.IsNullOrWhiteSpace(selfIp))
            {
                selfRecords.Add(new DnsRecord
                {
                    Hostname = selfHostname,
                    IpAddress = selfIp,
                    Ipv6Address = selfIpv6,
                    NodeId = config.Node?.NodeId ?? string.Empty,
                    UpdatedAt = DateTime.UtcNow,
                    NetworkId = config.Network?.NetworkId ?? string.Empty,
                    Suffix = Domain
                });
            }

            // Clear all records and mappings
            _records.Clear();
            _hostnameToIp.Clear();
            _hostnameToIpv6.Clear();
            _ipToHostname.Clear();
            _negativeCache.Clear();

            // Re-add self
            foreach (var record in selfRecords)
            {
                _records[record.Hostname] = record;
                _hostnameToIp[record.Hostname] = record.IpAddress;
                if (!string.IsNullOrWhiteSpace(record.Ipv6Address))
                {
                    _hostnameToIpv6[record.Hostname] = record.Ipv6Address;
                }
                if (!string.IsNullOrWhiteSpace(record.IpAddress))
                {
                    _ipToHostname[record.IpAddress] = record.Hostname;
                }
            }

            Log.Information("MagicDNS cache cleared (kept {Count} self records)", selfRecords.Count);
        }

        #endregion

        #region Internal

        /// <summary>
        /// Register self
        /// </summary>
        private void RegisterSelf()
        {
            var config = _configService.Config;
            // VirtualIp is preferred, with AssignedIp as the fallback. Without either, no IPv4
            // mapping or record is made.
            var ip = config.Network?.VirtualIp ?? config.Network?.AssignedIp;
            var ipv6 = config.Network?.VirtualIpv6;
            // Self gets no node-id mapping, so it is never cleaned up by hostname-change
            // detection.
            var hostname = !string.IsNullOrWhiteSpace(config.Node?.Hostname)
                ? config.Node.Hostname
                : System.Environment.MachineName;

            if (!string.IsNullOrWhiteSpace(ip))
            {
                _hostnameToIp[hostname] = ip;
                _ipToHostname[ip] = hostname;

                var record = new DnsRecord
                {
                    Hostname = hostname,
                    IpAddress = ip,
                    Ipv6Address = ipv6,
                    NodeId = config.Node?.NodeId ?? string.Empty,
                    UpdatedAt = DateTime.UtcNow,
                    NetworkId = config.Network?.NetworkId ?? string.Empty,
                    Suffix = Domain
                };
                _records[hostname] = record;

                Log.Debug("MagicDNS self registered: {Hostname} -> {Ip}", hostname, ip);
            }

            if (!string.IsNullOrWhiteSpace(ipv6))
            {
                _hostnameToIpv6[hostname] = ipv6;
                Log.Debug("MagicDNS self registered (IPv6): {Hostname} -> {Ipv6}", hostname, ipv6);
            }
        }

        /// <summary>
        /// Refresh loop
        /// Runs as a background task
        /// </summary>
        private async Task RefreshLoopAsync()
        {
            while (!_cts.Token.IsCancellationRequested)
            {
                try
                {
                    // Refresh every 5 minutes (uses last-known IPs — no coordination dependency)
                    await Task.Delay(_refreshInterval, _cts.Token);

                    // Clean up expired negative cache entries
                    foreach (var kvp in _negativeCache
                        .Where(kvp => DateTime.UtcNow - kvp.Value > _negativeCacheTtl)
                        .Select(kvp => kvp.Key)
                        .ToList())
                    {
                        _negativeCache.TryRemove(kvp, out _);
                    }

                    _lastRefresh = DateTime.UtcNow;
                }
                catch (OperationCanceledException)
                {
                    // Normal shutdown — exit cleanly without logging
                    break;
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "MagicDNS refresh loop error");

                    try
                    {
                        // After an unexpected error the loop backs off 30 seconds. Cancellation
                        // during that wait exits.
                        await Task.Delay(TimeSpan.FromSeconds(30), _cts.Token);
                    }
                    catch
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Configure system DNS
        /// </summary>
        private async Task ConfigureSystemDnsAsync(bool enable)
        {
            // On any other platform, system DNS is left untouched.
            if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
            {
                await ConfigureWindowsDnsAsync(enable);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
            {
                await ConfigureLinuxDnsAsync(enable);
            }
            else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            {
                await ConfigureMacOSDnsAsync(enable);
            }
            else if (IsAndroidPlatform())
            {
                // On Android DNS is managed by VpnService.Builder
                Log.Information("Android platform: MagicDNS system configuration is managed by VpnService.Builder, enable={Enable}", enable);
            }
        }

        /// <summary>
        /// Check whether systemd-resolved is active on the current system
        /// Also used to determine if split-DNS can use resolvectl
        /// </summary>
        private async Task<bool> IsSystemdResolvedActiveAsync()
        {
            try
            {
                var (exitCode, stdout, _) = await RunCommandAsync("systemctl", "is-active systemd-resolved");
                // The service counts as running only if the command exits 0 and prints "active".
                return exitCode == 0 && stdout.Trim().Equals("active", StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Check whether running on Android (detect via OperatingSystem.IsAndroid; return false on non-Android platforms)
        /// </summary>
        private static bool IsAndroidPlatform()
        {
            try
            {
                return OperatingSystem.IsAndroid();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Configure Windows DNS
        /// Uses NRPT (Name Resolution Policy Table) to only route .lorronex.com queries to virtual IP
        /// NRPT is unavailable: fall back to setting interface DNS to 127.0.0.1 (not true split DNS)
        /// </summary>
        private async Task ConfigureWindowsDnsAsync(bool enable)
        {
            try
            {
                var interfaceName = _configService.Config.Network?.InterfaceName ?? "lorronex";
                var dnsIp = _configService.Config.Network?.VirtualIp ?? NetworkConfig.GetGatewayIp(_configService.Config.Network?.Cidr);

                // A failed validation returns before anything is touched, on enable and on disable
                // alike.
                if (!ProcessHelper.IsValidInterfaceName(interfaceName))
                {
                    Log.Warning("Invalid interface name: {InterfaceName}", interfaceName);
                    return;
                }
                if (!ProcessHelper.IsValidIpAddress(dnsIp))
                {
                    Log.Warning("Invalid DNS IP address: {DnsIp}", dnsIp);
                    return;
                }

                var safeName = ProcessHelper.SanitizeForShell(interfaceName);
                var safeDomain = ProcessHelper.SanitizeForShell(Domain);

                if (enable)
                {
                    // When NRPT cannot be used, the whole mesh interface is pointed at 127.0.0.1.
                    // Every query then passes through the listener, which forwards names outside
                    // the mesh upstream.
                    if (!await TryConfigureWindowsNrptAsync(enable: true, safeDomain, dnsIp))
                    {
                        // NRPT failed: fall back to interface DNS (all queries go to 127.0.0.1, non-virtualIP queries forwarded upstream)
                        var safeDns = ProcessHelper.SanitizeForShell("127.0.0.1");
                        var (exitCode, _, err) = await RunCommandAsync("netsh", $"interface ip set dns \"{safeName}\" static {safeDns} primary");
                        if (exitCode == 0)
                        {
                            Log.Information("Set Windows interface DNS server to 127.0.0.1 (fallback mode, not split DNS)");
                        }
                        else
                        {
                            Log.Warning("Failed to set Windows DNS: {Error}", err);
                        }
                    }
                }
                else
                {
                    // Clean up NRPT rules (ignore failures)
                    await TryConfigureWindowsNrptAsync(enable: false, safeDomain, dnsIp);

                    // Restore DHCP DNS
                    var (exitCode, _, err) = await RunCommandAsync("netsh", $"interface ip set dns \"{safeName}\" dhcp");
                    if (exitCode != 0)
                    {
                        Log.Debug("Failed to restore Windows DNS: {Error}", err);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error configuring Windows DNS");
            }
        }

        /// <summary>
        /// Create NRPT rule via direct Registry Win32 API
        /// NRPT rules are created as .lorronex.com -> 127.0.0.1
        /// </summary>
        private async Task<bool> TryConfigureWindowsNrptAsync(bool enable, string safeDomain, string dnsIp)
        {
            var sw = Stopwatch.StartNew();

            // Non-Windows platform should not execute NRPT
            if (!OperatingSystem.IsWindows())
            {
                return false;
            }

            try
            {
                if (enable)
                {
                    // --- Create rules ---

                    // Clean up old rules for this domain or infrastructure domains
                    RemoveNrptRulesByDisplayNamePrefix(NrptRuleDisplayNamePrefix);
                    RemoveNrptRulesByNameServer("127.0.0.1");
                    foreach (var prefix in InfraNrptPrefixes)
                        RemoveNrptRulesByNamespace($"{prefix}.{safeDomain}");

                    var systemDns = await GetSystemDnsServersAsync();
                    if (systemDns.Count == 0)
                    {
                        systemDns = new List<string> { "8.8.8.8", "1.1.1.1" };
                        Log.Warning("MagicDNS: could not get system DNS servers, falling back to {Fallback}", string.Join(", ", systemDns));
                    }

                    // If any registry write throws, the catch below hands the whole operation to
                    // the PowerShell path, which clears and recreates every rule itself.
                    foreach (var prefix in InfraNrptPrefixes)
                        WriteNrptRule($"{prefix}.{safeDomain}", systemDns, $"LorroNex infra {prefix}");

                    Log.Information("MagicDNS: configured direct system DNS rules for base control domains (control/api/derp/turn/stun.{Domain}) to avoid MagicDNS interception", safeDomain);

                    // The leading dot makes this a suffix rule for every name under the domain.
                    // The infra names keep their own, more specific rules pointing at system DNS.
                    WriteNrptRule($".{safeDomain}", new List<string> { "127.0.0.1" }, "LorroNex MagicDNS");

                    sw.Stop();
                    Log.Information("MagicDNS: configured Windows NRPT split DNS via registry, *.{Domain} -> 127.0.0.1 (took {Ms}ms)", safeDomain, sw.ElapsedMilliseconds);
                }
                else
                {
                    // --- Remove rules ---
                    RemoveNrptRulesByDisplayNamePrefix(NrptRuleDisplayNamePrefix);
                    RemoveNrptRulesByNameServer("127.0.0.1");
                    foreach (var prefix in InfraNrptPrefixes)
                        RemoveNrptRulesByNamespace($"{prefix}.{safeDomain}");

                    sw.Stop();
                    Log.Information("MagicDNS: removed all Windows NRPT split DNS rules via registry (took {Ms}ms)", sw.ElapsedMilliseconds);
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: registry NRPT direct write failed, falling back to PowerShell cmdlets");
                return await TryConfigureWindowsNrptViaPowerShellAsync(enable, safeDomain, dnsIp);
            }
        }

        /// <summary>
        /// PowerShell NRPT Fallback (used if registry approach fails)
        /// </summary>
        private async Task<bool> TryConfigureWindowsNrptViaPowerShellAsync(bool enable, string safeDomain, string dnsIp)
        {
            try
            {
                if (enable)
                {
                    // Remove old rules for this domain
                    await RunCommandAsync("powershell",
                        $"-NoProfile -Command \"Get-DnsClientNrptRule | Where-Object {{ $_.NameServers -eq '127.0.0.1' }} | Remove-DnsClientNrptRule -Force -ErrorAction SilentlyContinue\"");

                    // --- Create infrastructure domain direct rules first to avoid MagicDNS hijacking ---
                    // Route these base control domains to real DNS
                    var infraPrefixes = new[] { "control", "api", "derp", "turn", "stun" };
                    foreach (var prefix in infraPrefixes)
                    {
                        var infraNs = $"{prefix}.{safeDomain}";
                        await RunCommandAsync("powershell",
                            $"-NoProfile -Command \"Get-DnsClientNrptRule | Where-Object {{ $_.Namespace -eq '{infraNs}' }} | Remove-DnsClientNrptRule -Force -ErrorAction SilentlyContinue\"");
                    }

                    var systemDns = await GetSystemDnsServersAsync();
                    if (systemDns.Count == 0)
                    {
                        systemDns = new List<string> { "8.8.8.8", "1.1.1.1" };
                        Log.Warning("MagicDNS: could not get system DNS servers, falling back to {Fallback}", string.Join(", ", systemDns));
                    }

                    foreach (var prefix in infraPrefixes)
                    {
                        var infraNs = $"{prefix}.{safeDomain}";
                        // The servers are joined with commas, which PowerShell reads as an array
                        // argument for -NameServers.
                        var nsJoined = ProcessHelper.SanitizeForShell(string.Join(",", systemDns));
                        // The infra rules use SilentlyContinue. Only the main rule below uses
                        // -ErrorAction Stop, so its exit code alone decides whether NRPT counts as
                        // configured.
                        await RunCommandAsync("powershell",
                            $"-NoProfile -Command \"Add-DnsClientNrptRule -Namespace '{infraNs}' -NameServers {nsJoined} -ErrorAction SilentlyContinue\"");
                    }

                    Log.Information("MagicDNS: configured direct system DNS rules for base control domains (control/api/derp/turn/stun.{Domain}) to avoid MagicDNS interception", safeDomain);

                    // Create NRPT rule: .lorronex.com -> 127.0.0.1 (connected clients use their local DNS listener)
                    var safeDns = ProcessHelper.SanitizeForShell("127.0.0.1");
                    var (exitCode, _, err) = await RunCommandAsync("powershell",
                        $"-NoProfile -Command \"Add-DnsClientNrptRule -Namespace '.{safeDomain}' -NameServers {safeDns} -ErrorAction Stop\"");

                    if (exitCode == 0)
                    {
                        Log.Information("MagicDNS: configured Windows NRPT split DNS, *.{Domain} -> 127.0.0.1", safeDomain);
                        return true;
                    }
                    else
                    {
                        // NRPT unavailable (possibly no PowerShell or DnsClient module)
                        Log.Debug("MagicDNS: NRPT unavailable (PowerShell or DnsClient module missing), falling back to interface DNS. Error: {Error}", err);
                        return false;
                    }
                }
                else
                {
                    // Remove rules for this domain
                    await RunCommandAsync("powershell",
                        $"-NoProfile -Command \"Get-DnsClientNrptRule | Where-Object {{ $_.NameServers -eq '127.0.0.1' }} | Remove-DnsClientNrptRule -Force -ErrorAction SilentlyContinue\"");

                    // Remove infrastructure domain direct rules
                    var infraPrefixes = new[] { "control", "api", "derp", "turn", "stun" };
                    foreach (var prefix in infraPrefixes)
                    {
                        var infraNs = $"{prefix}.{safeDomain}";
                        await RunCommandAsync("powershell",
                            $"-NoProfile -Command \"Get-DnsClientNrptRule | Where-Object {{ $_.Namespace -eq '{infraNs}' }} | Remove-DnsClientNrptRule -Force -ErrorAction SilentlyContinue\"");
                    }

                    Log.Information("MagicDNS: removed all Windows NRPT split DNS rules (including .{Domain} and infrastructure domain direct rules)", safeDomain);
                    // Removal reports success whatever the individual commands returned.
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: NRPT configuration error, falling back to interface DNS");
                return false;
            }
        }

        /// <summary>
        /// Derive NRPT rule key name (deterministically generated from namespace so it matches on delete)
        /// </summary>
        private static string DeriveNrptRuleKeyName(string @namespace)
        {
            // The key name is MD5 of a fixed prefix plus the namespace. MD5 gives 16 bytes, which
            // is exactly what the Guid constructor needs, and "B" formats the result with braces.
            // The same namespace always gives the same key, so a rewrite overwrites the rule
            // instead of adding a second one. The hash serves only as a stable name.
            var bytes = System.Security.Cryptography.MD5.HashData(
                System.Text.Encoding.UTF8.GetBytes($"LorroNex-NRPT-{@namespace}"));
            return new Guid(bytes).ToString("B");
        }

        /// <summary>
        /// Write NRPT rule directly to Win32 registry
        /// </summary>
#pragma warning disable CA1416 // Windows-only — enforced by OperatingSystem.IsWindows() check in caller
        private static void WriteNrptRule(string @namespace, List<string> nameServers, string displayName)
        {
            if (!OperatingSystem.IsWindows()) return;

            // CreateSubKey opens the policy key or creates it. Writing under HKLM policies needs
            // administrator rights, and a failure throws into the caller's fallback.
            using var parent = NrptRegistry.LocalMachine.CreateSubKey(NrptPolicyKeyPath, true)
                ?? throw new InvalidOperationException(
                    $"Failed to open NRPT policy key: {NrptPolicyKeyPath}");
            using var ruleKey = parent.CreateSubKey(DeriveNrptRuleKeyName(@namespace), true)
                ?? throw new InvalidOperationException(
                    $"Failed to create NRPT rule key for {@namespace}");

            ruleKey.SetValue("DisplayName", displayName);
            ruleKey.SetValue("Namespace", @namespace);

            // NameServers is a REG_MULTI_SZ (one DNS server per line)
            ruleKey.SetValue("NameServers", nameServers.ToArray(), RegistryValueKind.MultiString);

            // ConfigOptions=8 = direct query mode (not NAT).
            // All matching DNS queries go directly to the configured nameservers.
            ruleKey.SetValue("ConfigOptions", 8, RegistryValueKind.DWord);

            ruleKey.SetValue("Comment", "LorroNex split DNS (written directly, no PowerShell)");
        }
#pragma warning restore CA1416

        /// <summary>
        /// Remove all NRPT rules whose DisplayName starts with the given prefix
        /// </summary>
#pragma warning disable CA1416 // Windows-only — enforced by OperatingSystem.IsWindows() check in caller
        private static void RemoveNrptRulesByDisplayNamePrefix(string prefix)
        {
            if (!OperatingSystem.IsWindows()) return;

            using var parent = NrptRegistry.LocalMachine.OpenSubKey(NrptPolicyKeyPath, true);
            if (parent is null) return;

            // GetSubKeyNames returns a snapshot array, so deleting subkeys inside the loop does
            // not disturb the iteration.
            foreach (var keyName in parent.GetSubKeyNames())
            {
                try
                {
                    using var ruleKey = parent.OpenSubKey(keyName);
                    var displayName = ruleKey?.GetValue("DisplayName") as string;
                    if (displayName is not null &&
                        displayName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    {
                        // The child handle is released before its tree is deleted. A key that
                        // cannot be read or deleted is skipped, and the rest are still processed.
                        ruleKey?.Dispose();
                        parent.DeleteSubKeyTree(keyName, throwOnMissingSubKey: false);
                    }
                }
                catch
                {
                    // Skip rules we cannot read or delete
                }
            }
        }

        /// <summary>
        /// Remove all NRPT rules that have a nameserver matching the given address
        /// </summary>
        private static void RemoveNrptRulesByNameServer(string server)
        {
            if (!OperatingSystem.IsWindows()) return;

            using var parent = NrptRegistry.LocalMachine.OpenSubKey(NrptPolicyKeyPath, true);
            if (parent is null) return;

            foreach (var keyName in parent.GetSubKeyNames())
            {
                try
                {
                    using var ruleKey = parent.OpenSubKey(keyName);
                    var nameServers = ruleKey?.GetValue("NameServers") as string[];
                    if (nameServers is not null &&
                        nameServers.Any(s => string.Equals(s?.Trim(), server, StringComparison.OrdinalIgnoreCase)))
                    {
                        ruleKey?.Dispose();
                        parent.DeleteSubKeyTree(keyName, throwOnMissingSubKey: false);
                    }
                }
                catch
                {
                    // Skip rules we cannot read or delete
                }
            }
        }

        /// <summary>
        /// Remove NRPT rules that target the specified namespace
        /// </summary>
        private static void RemoveNrptRulesByNamespace(string @namespace)
        {
            if (!OperatingSystem.IsWindows()) return;

            using var parent = NrptRegistry.LocalMachine.OpenSubKey(NrptPolicyKeyPath, true);
            if (parent is null) return;

            foreach (var keyName in parent.GetSubKeyNames())
            {
                try
                {
                    using var ruleKey = parent.OpenSubKey(keyName);
                    // Only the first entry of a multi-namespace rule is compared, so rules listing
                    // several namespaces match on their first one.
                    var ns = ruleKey?.GetValue("Namespace") as string
                          ?? (ruleKey?.GetValue("Namespaces") as string[])?.FirstOrDefault();
                    if (ns is not null &&
                        ns.Equals(@namespace, StringComparison.OrdinalIgnoreCase))
                    {
                        ruleKey?.Dispose();
                        parent.DeleteSubKeyTree(keyName, throwOnMissingSubKey: false);
                    }
                }
                catch
                {
                    // Skip rules we cannot read or delete
                }
            }
        }
#pragma warning restore CA1416

        /// <summary>
        /// Configure Linux DNS
        /// Priority: systemd-resolved (split-DNS, does not break internet / browsers), fallback: /etc/resolv.conf hijack
        /// </summary>
        private async Task ConfigureLinuxDnsAsync(bool enable)
        {
            try
            {
                var interfaceName = _configService.Config.Network?.InterfaceName ?? "lorronex";
                var safeIface = ProcessHelper.SanitizeForShell(interfaceName);
                var safeDomain = ProcessHelper.SanitizeForShell(Domain);

                if (await IsSystemdResolvedActiveAsync())
                {
                    await ConfigureLinuxSystemdResolvedAsync(enable, safeIface, safeDomain);
                    return;
                }

                // Fallback: system does not use systemd-resolved, write /etc/resolv.conf directly (legacy behavior)
                await ConfigureLinuxResolvConfAsync(enable);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error configuring Linux DNS");
            }
        }

        /// <summary>
        /// Linux systemd-resolved split-DNS
        /// Only LorroNex interface sends *.lorronex.com queries to local MagicDNS (127.0.0.1:53),
        /// Other system resolutions remain unchanged. resolvectl manages per interface, no DNS clearing on failure.
        /// </summary>
        private async Task ConfigureLinuxSystemdResolvedAsync(bool enable, string safeIface, string safeDomain)
        {
            try
            {
                if (enable)
                {
                    var safeDns = ProcessHelper.SanitizeForShell("127.0.0.1");
                    // The DNS server is set before the routing domain. If it fails, the routing
                    // domain is never added.
                    var (dnsExit, _, dnsErr) = await RunCommandAsync("resolvectl", $"dns {safeIface} {safeDns}");
                    if (dnsExit != 0)
                    {
                        Log.Warning("MagicDNS: resolvectl dns failed: {Error}", dnsErr);
                        return;
                    }

                    var (domExit, _, domErr) = await RunCommandAsync("resolvectl", $"domain {safeIface} ~{safeDomain}");
                    if (domExit != 0)
                    {
                        Log.Warning("MagicDNS: resolvectl domain failed: {Error}", domErr);
                        return;
                    }

                    Log.Information("MagicDNS: configured systemd-resolved per-interface DNS, interface {Iface} -> 127.0.0.1, routing domain ~{Domain}", safeIface, safeDomain);

                    // Validate that 127.0.0.1:53 is actually answering DNS: if not,
                    // revert the split-DNS we just configured immediately to avoid breaking *.lorronex.com resolution.
                    if (!await ProbeLocalDnsListenerAsync())
                    {
                        Log.Warning("MagicDNS: 127.0.0.1:53 does not answer; reverting split-DNS on {Iface} to avoid hijacking *.{Domain} resolution", safeIface, Domain);
                        await RunCommandAsync("resolvectl", $"revert {safeIface}");
                        await RunCommandAsync("resolvectl", "flush-caches");
                    }
                }
                else
                {
                    // Revert configuration. revert restores the interface DNS/domain without affecting other links.
                    var (exitCode, _, err) = await RunCommandAsync("resolvectl", $"revert {safeIface}");
                    if (exitCode == 0)
                    {
                        Log.Information("MagicDNS: restored DNS configuration of interface {Iface} via resolvectl revert", safeIface);
                    }
                    else
                    {
                        Log.Warning("MagicDNS: resolvectl revert failed: {Error}", err);
                        // Fallback: explicitly clear
                        await RunCommandAsync("resolvectl", $"dns {safeIface} \"\"");
                        await RunCommandAsync("resolvectl", $"domain {safeIface} \"\"");
                    }
                    await RunCommandAsync("resolvectl", "flush-caches");
                }
            }
            catch (Exception ex)
            {
                // This fallback runs on disable as well, so the resolv.conf backup gets restored
                // if one exists.
                Log.Warning(ex, "MagicDNS: systemd-resolved configuration failed, falling back to resolv.conf takeover");
                await ConfigureLinuxResolvConfAsync(enable);
            }
        }

        /// <summary>
        /// Fallback: Linux without systemd-resolved, hijack /etc/resolv.conf (takes over entire system DNS)
        /// </summary>
        private async Task ConfigureLinuxResolvConfAsync(bool enable)
        {
            var resolvPath = "/etc/resolv.conf.lorronex";
            var backupPath = "/etc/resolv.conf.lorronex_backup";

            if (enable)
            {
                var content = $"nameserver 127.0.0.1\nsearch {Domain}\n";
                // Only UnauthorizedAccessException is handled here. Other I/O errors reach the
                // caller's catch.
                try
                {
                    // The backup is taken only once. A backup left from an earlier run is kept, so
                    // the first original resolv.conf survives repeated enables.
                    if (File.Exists("/etc/resolv.conf") && !File.Exists(backupPath))
                    {
                        File.Copy("/etc/resolv.conf", backupPath, overwrite: false);
                    }
                    await File.WriteAllTextAsync(resolvPath, content);
                    Log.Information("Linux DNS configuration file created: {Path} (nameserver 127.0.0.1)", resolvPath);

                    var needReplace = true;
                    if (File.Exists("/etc/resolv.conf"))
                    {
                        var currentContent = await File.ReadAllTextAsync("/etc/resolv.conf");
                        if (currentContent.Contains("nameserver 127.0.0.1"))
                        {
                            needReplace = false;
                        }
                    }

                    if (needReplace)
                    {
                        // ln -sf replaces /etc/resolv.conf with a symlink to our file. This needs
                        // root, and a failure is only logged.
                        var (exitCode, _, err) = await RunCommandAsync("bash", $"-c \"ln -sf {resolvPath} /etc/resolv.conf\"");
                        if (exitCode == 0)
                        {
                            Log.Information("MagicDNS: pointed /etc/resolv.conf to {Path} (system DNS taken over)", resolvPath);
                        }
                        else
                        {
                            Log.Debug("MagicDNS: failed to replace /etc/resolv.conf (root may be required): {Error}", err);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    Log.Debug("Root privileges required to configure Linux DNS");
                }
            }
            else
            {
                // Restore original DNS
                try
                {
                    if (File.Exists(resolvPath))
                    {
                        File.Delete(resolvPath);
                        Log.Information("Linux DNS configuration file deleted: {Path}", resolvPath);
                    }

                    if (File.Exists(backupPath))
                    {
                        File.Copy(backupPath, "/etc/resolv.conf", overwrite: true);
                        File.Delete(backupPath);
                        Log.Information("Restored Linux /etc/resolv.conf from backup");
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    Log.Debug("Root privileges required to restore Linux DNS");
                }
            }
        }

        /// <summary>
        /// Configure macOS DNS
        /// Use /etc/resolver/domain.com to only redirect .lorronex.com queries to MagicDNS
        /// </summary>
        private async Task ConfigureMacOSDnsAsync(bool enable)
        {
            try
            {
                if (!IsValidDnsDomain(Domain))
                {
                    Log.Warning("MagicDNS: refusing to configure macOS DNS for invalid domain '{Domain}'", Domain);
                    return;
                }
                var resolverPath = $"/etc/resolver/{Domain}";
                var tempPath = Path.Combine("/tmp", $"lorronex-resolver-{Guid.NewGuid():N}");

                if (enable)
                {
                    // macOS: use the initialized _upstreamDnsServers list
                    if (_upstreamDnsServers.Count == 0)
                    {
                        // Defensive fallback
                        lock (_upstreamDnsServers)
                        {
                            if (_upstreamDnsServers.Count == 0)
                            {
                                _upstreamDnsServers.AddRange(new[] { "223.5.5.5", "8.8.8.8", "1.1.1.1" });
                            }
                        }
                    }

                    Log.Information("MagicDNS upstream DNS servers (validated in macOS branch): {Servers}", string.Join(", ", _upstreamDnsServers));

                    // Create /etc/resolver/ directory and write resolver file
                    // Note: /etc/resolver/ typically requires root privileges
                    // If running as non-root, this may fail; administrator authorization is requested then
                    try
                    {
                        var resolverContent = $"nameserver 127.0.0.1\nsearch {Domain}\n";

                        // Write to temp file first
                        await File.WriteAllTextAsync(tempPath, resolverContent);

                        // Copy to /etc/resolver/
                        var (exitCode, _, err) = await RunCommandAsync("/bin/mkdir", ["-p", "/etc/resolver"]);
                        if (exitCode == 0)
                        {
                            (exitCode, _, err) = await RunCommandAsync("/bin/cp", [tempPath, resolverPath]);
                        }

                        if (exitCode == 0)
                        {
                            (exitCode, _, err) = await RunCommandAsync("/bin/chmod", ["644", resolverPath]);
                        }

                        if (exitCode == 0)
                        {
                            Log.Information("MagicDNS: created macOS split DNS resolver {Path} -> 127.0.0.1 (only *.{Domain} queries routed to MagicDNS)", resolverPath);
                        }
                        else
                        {
                            Log.Warning("MagicDNS: failed to create resolver file (need root): {Error}", err);
                            var privilegedWrite = false;
                            try
                            {
                                // mkdir, cp and chmod run under a single administrator prompt
                                // instead of one prompt per step.
                                var script = $"do shell script \"/bin/mkdir -p /etc/resolver && /bin/cp {tempPath} {resolverPath} && /bin/chmod 644 {resolverPath}\" with administrator privileges";
                                var (adminExit, _, _) = await RunCommandAsync("osascript", new[] { "-e", script });
                                privilegedWrite = adminExit == 0 && File.Exists(resolverPath);
                                if (privilegedWrite)
                                {
                                    Log.Information("MagicDNS: created macOS split DNS resolver {Path} with administrator authorization", resolverPath);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Debug(ex, "MagicDNS: privileged resolver write threw");
                            }
                            if (!privilegedWrite)
                            {
                                // Fallback: modify system DNS directly (old behavior)
                                await ConfigureMacOSFallbackDnsAsync(enable: true);
                            }
                        }

                        // Clean up temp file
                        try
                        {
                            if (File.Exists(tempPath))
                            {
                                File.Delete(tempPath);
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "MagicDNS: failed to delete temp file {Path}", tempPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, "MagicDNS: failed to create macOS resolver config, falling back to system DNS modification");
                        await ConfigureMacOSFallbackDnsAsync(enable: true);
                    }
                }
                else
                {
                    // Remove resolver file on disconnect
                    try
                    {
                        if (File.Exists(resolverPath))
                        {
                            // Stopping never raises an administrator prompt. A file left behind is
                            // removed by CleanupStaleMacOSResolverAsync on the next start, which
                            // may prompt.
                            if (await RemoveMacOsResolverFileAsync(resolverPath, allowPrivilegedPrompt: false))
                            {
                                Log.Information("MagicDNS: removed macOS split DNS resolver {Path}", resolverPath);
                            }
                            else
                            {
                                Log.Warning("MagicDNS: macOS resolver {Path} left behind (needs admin); it will be cleaned on next app start", resolverPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Debug(ex, "MagicDNS: failed to remove resolver file");
                    }

                    // Also restore system DNS
                    await ConfigureMacOSFallbackDnsAsync(enable: false);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error configuring macOS DNS");
            }
        }

        /// <summary>
        /// Fallback function: directly modify macOS system DNS
        /// Used when we cannot write /etc/resolver/ files (non-root)
        /// </summary>
        private async Task ConfigureMacOSFallbackDnsAsync(bool enable)
        {
            try
            {
                // Get active network services
                var services = await GetMacOSActiveNetworkServicesAsync();
                if (services.Count == 0)
                {
                    Log.Warning("No active macOS network service found");
                    return;
                }

                if (enable)
                {
                    // Reset previously captured original settings
                    lock (_macOSOriginalDns)
                    {
                        // Originals are reset before capturing, so a restore puts back the values
                        // read by the most recent enable.
                        _macOSOriginalDns.Clear();
                        _macOSOriginalSearchDomains.Clear();
                    }

                    // Set all network services to 127.0.0.1
                    foreach (var service in services)
                    {
                        var safeService = ProcessHelper.SanitizeForShell(service);

                        // Get original DNS
                        var (exitCode1, stdout1, _) = await RunCommandAsync("networksetup", $"-getdnsservers \"{safeService}\"");
                        if (exitCode1 == 0)
                        {
                            var originalDns = stdout1.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                                .Select(s => s.Trim())
                                .Where(s => IPAddress.TryParse(s, out _))
                                .ToList();
                            lock (_macOSOriginalDns)
                            {
                                _macOSOriginalDns[service] = originalDns;
                            }
                        }

                        // Get original search domains
                        var (exitCode2, stdout2, _) = await RunCommandAsync("networksetup", $"-getsearchdomains \"{safeService}\"");
                        if (exitCode2 == 0)
                        {
                            var originalSearch = stdout2.Split('\n', StringSplitOptions.RemoveEmptyEntries)
                                .Select(s => s.Trim())
                                .Where(s => Uri.CheckHostName(s) == UriHostNameType.Dns)
                                .ToList();
                            lock (_macOSOriginalSearchDomains)
                            {
                                _macOSOriginalSearchDomains[service] = originalSearch;
                            }
                        }

                        var safeDns = ProcessHelper.SanitizeForShell("127.0.0.1");
                        var (exitCode3, _, err3) = await RunCommandAsync("networksetup", $"-setdnsservers \"{safeService}\" {safeDns}");

                        if (exitCode3 != 0)
                        {
                            Log.Debug("Failed to set macOS DNS for {Service}: {Error}", service, err3);
                        }
                    }

                    Log.Information("MagicDNS: set system DNS to 127.0.0.1 (fallback mode, may affect external DNS resolution)");
                }
                else
                {
                    // Restore original DNS
                    foreach (var service in services)
                    {
                        var safeService = ProcessHelper.SanitizeForShell(service);
                        List<string>? originalDns = null;
                        List<string>? originalSearch = null;
                        bool captured;
                        lock (_macOSOriginalDns)
                        {
                            var hasDns = _macOSOriginalDns.TryGetValue(service, out originalDns);
                            var hasSearch = _macOSOriginalSearchDomains.TryGetValue(service, out originalSearch);
                            captured = hasDns || hasSearch;
                        }
                        if (!captured)
                            continue;

                        // With an empty captured list for a service, its DNS is set to "empty", which
                        // clears manual servers.
                        if (originalDns != null && originalDns.Count > 0)
                        {
                            var dnsServers = string.Join(" ", originalDns.Select(d => ProcessHelper.SanitizeForShell(d)));
                            await RunCommandAsync("networksetup", $"-setdnsservers \"{safeService}\" {dnsServers}");
                        }
                        else
                        {
                            await RunCommandAsync("networksetup", $"-setdnsservers \"{safeService}\" empty");
                        }

                        if (originalSearch != null && originalSearch.Count > 0)
                        {
                            var searchDomains = string.Join(" ", originalSearch.Select(d => ProcessHelper.SanitizeForShell(d)));
                            await RunCommandAsync("networksetup", $"-setsearchdomains \"{safeService}\" {searchDomains}");
                        }
                        else
                        {
                            await RunCommandAsync("networksetup", $"-setsearchdomains \"{safeService}\" empty");
                        }
                    }

                    // Clean up state
                    lock (_macOSOriginalDns)
                    {
                        _macOSOriginalDns.Clear();
                        _macOSOriginalSearchDomains.Clear();
                    }

                    Log.Information("MagicDNS: restored original system DNS settings");
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Error configuring MagicDNS fallback DNS");
            }
        }

        /// <summary>
        /// Get active macOS network services
        /// </summary>
        private async Task<List<string>> GetMacOSActiveNetworkServicesAsync()
        {
            var services = new List<string>();

            try
            {
                var (exitCode, stdout, _) = await RunCommandAsync("networksetup", "-listallnetworkservices");

                if (exitCode == 0)
                {
                    var lines = stdout.Split('\n', StringSplitOptions.RemoveEmptyEntries);

                    // Skip the first line ("An asterisk...")
                    for (int i = 1; i < lines.Length; i++)
                    {
                        var line = lines[i].Trim();
                        if (!string.IsNullOrEmpty(line) && !line.Contains('*'))
                        {
                            services.Add(line);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to get macOS network service list");
            }

            return services;
        }

        /// <summary>
        /// Re-capture upstream DNS when network environment changes (WiFi switch, interface change, etc.).
        /// Handles the case where upstream DNS was captured before DHCP finished on auto-connect.
        /// </summary>

        public async Task RefreshUpstreamDnsAsync(string reason)
        {
            // Debounce: at most once every 30 seconds
            if (DateTime.UtcNow - _lastUpstreamRefresh < TimeSpan.FromSeconds(30))
                return;
            _lastUpstreamRefresh = DateTime.UtcNow;

            try
            {
                var systemDnsServers = await GetSystemDnsServersAsync();
                systemDnsServers = systemDnsServers.Where(IsUsableUpstream).ToList();
                // The list is cleared and refilled inside one lock, so readers that take the lock
                // never see it half-filled.
                lock (_upstreamDnsServers)
                {
                    _upstreamDnsServers.Clear();
                    if (systemDnsServers.Count > 0)
                    {
                        _upstreamDnsServers.AddRange(systemDnsServers);
                    }
                    else
                    {
                        _upstreamDnsServers.AddRange(new[] { "223.5.5.5", "8.8.8.8", "1.1.1.1" });
                    }
                }
                Log.Information("MagicDNS: upstream DNS refreshed（{Reason}）: {Servers}", reason, string.Join(", ", _upstreamDnsServers));
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "MagicDNS: upstream DNS refresh failed（{Reason}）", reason);
            }
        }

        /// <summary>
        /// Determine whether the DNS server endpoint is usable as an upstream (not loopback, not unconfigured).
        /// </summary>
        private static bool IsUsableUpstream(string server)
        {
            if (string.IsNullOrWhiteSpace(server))
                return false;

            // Must parse as an IP address; placeholders or domain names are not valid upstreams
            if (!IPAddress.TryParse(server.Trim(), out var parsedIp))
                return false;

            // Reject loopback 127.x / ::1 — otherwise upstream would equal our own listener and form a resolver loop
            if (IsLoopbackResolver(server))
                return false;

            // Also reject 0.0.0.0 (common DHCP placeholder)
            if (parsedIp.AddressFamily == AddressFamily.InterNetwork && parsedIp.GetAddressBytes()[0] == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Determine whether the address is a loopback resolver (127.x/::1); loopback must be excluded from upstreams
        /// and not treated as the original DNS in restore, otherwise we form a resolver loop with our own listener.
        /// </summary>
        private static bool IsLoopbackResolver(string server)
        {
            if (string.IsNullOrWhiteSpace(server))
                return false;
            if (!IPAddress.TryParse(server.Trim(), out var parsed))
                return false;
            if (IPAddress.IsLoopback(parsed))
                return true;
            return parsed.AddressFamily == AddressFamily.InterNetwork && parsed.GetAddressBytes()[0] == 127;
        }

        /// <summary>
        /// Get current system DNS server list
        /// </summary>
        private async Task<List<string>> GetSystemDnsServersAsync()
        {
            var servers = new List<string>();

            try
            {
                if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
                {
                    var (exitCode, stdout, _) = await RunCommandAsync("netsh", "interface ip show dns");

                    if (exitCode == 0)
                    {
                        var lines = stdout.Split('\n');
                        foreach (var line in lines)
                        {
                            var trimmed = line.Trim();
                            // Every line mentioning "DNS" is scanned for tokens that parse as IP
                            // addresses. A trailing colon is stripped first.
                            if (trimmed.Contains("DNS", StringComparison.OrdinalIgnoreCase))
                            {
                                var parts = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (var part in parts)
                                {
                                    if (IPAddress.TryParse(part.TrimEnd(':'), out var ip))
                                    {
                                        servers.Add(ip.ToString());
                                    }
                                }
                            }
                        }
                    }

                    // netsh display format varies by Windows version; fallback to PowerShell
                    if (servers.Count == 0)
                    {
                        try
                        {
                            var (psExit, psStdout, _) = await RunCommandAsync("powershell",
                                "-NoProfile -Command \"Get-DnsClientServerAddress | Where-Object { $_.ServerAddresses.Count -gt 0 } | Select-Object -ExpandProperty ServerAddresses -ErrorAction SilentlyContinue\"");

                            if (psExit == 0)
                            {
                                foreach (var line in psStdout.Split('\n'))
                                {
                                    if (IPAddress.TryParse(line.Trim(), out var ip))
                                    {
                                        servers.Add(ip.ToString());
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "PowerShell Get-DnsClientServerAddress fallback failed");
                        }
                    }
                }
                else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Linux))
                {
                    // resolv.conf often points to 127.0.0.53 on systemd-resolved systems;
                    // loopback entries are replaced below by the real upstreams from resolvectl.
                    if (File.Exists("/etc/resolv.conf"))
                    {
                        foreach (var line in File.ReadAllLines("/etc/resolv.conf"))
                        {
                            var trimmed = line.Trim();
                            if (trimmed.StartsWith("nameserver", StringComparison.OrdinalIgnoreCase))
                            {
                                var parts = trimmed.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                if (parts.Length > 1 && IPAddress.TryParse(parts[1], out var ip))
                                {
                                    servers.Add(ip.ToString());
                                }
                            }
                        }
                    }

                    // resolv.conf only shows loopback (systemd-resolved stub) — resolvectl gives real upstreams
                    if (servers.Count == 0 || servers.All(IsLoopbackResolver))
                    {
                        try
                        {
                            var (rectlExit, rectlOut, _) = await RunCommandAsync("resolvectl", "dns");
                            if (rectlExit == 0)
                            {
                                var real = new List<string>();
                                // Format: "Link 2 (lorronex0):\n192.168.1.1\n" or "DNS Servers: 192.168.1.1 192.168.1.2"
                                foreach (var line in rectlOut.Split('\n'))
                                {
                                    foreach (var tok in line.Split(new[] { ' ', ':', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        if (IPAddress.TryParse(tok, out var ip) && !IsLoopbackResolver(ip.ToString()))
                                        {
                                            real.Add(ip.ToString());
                                        }
                                    }
                                }
                                if (real.Count > 0)
                                {
                                    Log.Information("MagicDNS: resolv.conf points to loopback resolver, using real upstreams from resolvectl: {Servers}", string.Join(", ", real.Distinct()));
                                    servers = real.Distinct().ToList();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "MagicDNS: failed to read upstreams via resolvectl");
                        }
                    }
                }
                else if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
                {
                    // Only the service named "Wi-Fi" is read, so other services contribute no
                    // servers.
                    var (exitCode, stdout, _) = await RunCommandAsync("networksetup", "-getdnsservers Wi-Fi");
                    if (exitCode == 0)
                    {
                        foreach (var line in stdout.Split('\n'))
                        {
                            if (IPAddress.TryParse(line.Trim(), out var ip))
                            {
                                servers.Add(ip.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Failed to get system DNS server list");
            }

            return servers;
        }

        #endregion

        #region UDP DNS Server

        private UdpClient? _dnsUdpClient;
        private volatile bool _dnsServerRunning;
        private Task? _dnsServerTask;

        /// <summary>
        /// Start the built-in UDP DNS server
        /// Listens on 127.0.0.1:53, falling back to 0.0.0.0:53 if the loopback bind fails
        /// </summary>
        private void StartDnsServer()
        {
            // A second call while the listener is up does nothing.
            if (_dnsServerRunning)
                return;

            // Android platform: skip starting the user-level UDP DNS listener,
            // DNS handling is delegated to VpnService.Builder.
            if (IsAndroidPlatform())
            {
                Log.Debug("Skipping in-process MagicDNS UDP server on Android: DNS handling is delegated to VpnService.Builder");
                return;
            }

            var listenIp = "127.0.0.1";

            try
            {
                _dnsUdpClient = new UdpClient(new IPEndPoint(IPAddress.Loopback, 53));
                _dnsUdpClient.Client.ReceiveTimeout = 5000;
                _dnsServerRunning = true;

                _dnsServerTask = Task.Run(DnsServerLoopAsync);

                Log.Information("MagicDNS UDP server started, listening on {DnsIp}:53", listenIp);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "Cannot start MagicDNS UDP server on {DnsIp}:53", listenIp);

                // Fallback: use 0.0.0.0
                try
                {
                    // This fallback listens on port 53 on every interface, not only loopback.
                    _dnsUdpClient = new UdpClient(new IPEndPoint(IPAddress.Any, 53));
                    _dnsUdpClient.Client.ReceiveTimeout = 5000;
                    _dnsServerRunning = true;

                    _dnsServerTask = Task.Run(DnsServerLoopAsync);

                    Log.Information("MagicDNS UDP server started, listening on 0.0.0.0:53");
                }
                catch (Exception ex2)
                {
                    Log.Warning(ex2, "Cannot start MagicDNS UDP server");
                    throw;
                }
            }
        }

        /// <summary>
        /// Stop UDP DNS server
        /// </summary>
        private async Task StopDnsServerAsync()
        {
            // The flag is cleared first so the loop and any in-flight replies stop before the
            // socket closes.
            _dnsServerRunning = false;

            try
            {
                _dnsUdpClient?.Close();
                _dnsUdpClient?.Dispose();
                _dnsUdpClient = null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: error closing UDP client");
            }

            // Wait for DNS server task to complete
            if (_dnsServerTask != null)
            {
                try
                {
                    // The wait for the loop is capped at 3 seconds, and shutdown goes on even if
                    // the loop has not ended.
                    await Task.WhenAny(_dnsServerTask, Task.Delay(TimeSpan.FromSeconds(3)));
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "MagicDNS: error waiting for DNS server task to complete");
                }

                _dnsServerTask = null;
            }

            Log.Information("MagicDNS UDP server stopped");
        }

        /// <summary>
        /// DNS server message loop
        /// </summary>
        private async Task DnsServerLoopAsync()
        {
            while (_dnsServerRunning && !_cts!.IsCancellationRequested)
            {
                // A local copy is kept because StopDnsServerAsync sets the field to null while
                // this loop may still be running.
                var client = _dnsUdpClient;
                if (client is null) break;

                try
                {
                    var result = await client.ReceiveAsync(_cts!.Token);

                    var queryData = result.Buffer;
                    var remoteEndpoint = result.RemoteEndPoint;
                    if (!IPAddress.IsLoopback(remoteEndpoint.Address))
                        continue;

                    // Capture client instance; on shutdown it is closed, discard result if SendAsync fails (avoid unhandled exceptions)
                    var capturedClient = client;

                    // Process DNS query asynchronously (don't block receiving new queries)
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            var responseData = await ProcessDnsQueryAsync(queryData);
                            // The running flag is checked again after the lookup, so no reply is
                            // sent once stopping has begun.
                            if (responseData != null && _dnsServerRunning && capturedClient is not null)
                            {
                                try
                                {
                                    await capturedClient.SendAsync(
                                        responseData, responseData.Length, remoteEndpoint);
                                }
                                catch (ObjectDisposedException)
                                {
                                    // UdpClient has been closed during shutdown; discard result
                                }
                                catch (SocketException ex) when (
                                    ex.SocketErrorCode == SocketError.Disconnecting ||
                                    ex.SocketErrorCode == SocketError.NotConnected)
                                {
                                    // Remote closed / disconnected during shutdown, no need to send response
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Log.Debug(ex, "Failed to process DNS query");
                        }
                    }, _cts!.Token);
                }
                catch (ObjectDisposedException)
                {
                    // UdpClient closed, exit loop
                    Log.Debug("MagicDNS UDP server: object disposed, exiting loop");
                    break;
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.ConnectionReset)
                {
                    // Windows ICMP Port Unreachable → UDP socket throws ConnectionReset
                    // This is not a fatal error; simply ignore it and continue receiving.
                    continue;
                }
                catch (SocketException ex) when (ex.SocketErrorCode == SocketError.TimedOut)
                {
                    // ReceiveTimeout reached; caused by the 5-second timeout (normal behavior)
                    // Loop again to avoid logging the exception on every timeout
                    if (_dnsServerRunning && !_cts.IsCancellationRequested)
                    {
                        continue;
                    }
                    break;
                }
                catch (SocketException ex)
                {
                    // Other network errors (e.g. host unreachable), log and exit loop
                    Log.Debug("MagicDNS UDP server: socket error {ErrorCode}, exiting loop", ex.SocketErrorCode);
                    break;
                }
                catch (OperationCanceledException)
                {
                    Log.Debug("MagicDNS UDP server: operation canceled, exiting loop");
                    break;
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "MagicDNS UDP receive error");

                    // Brief back-off before retrying
                    try
                    {
                        await Task.Delay(100, _cts.Token);
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            // The flag is cleared on every exit path, so a later StartDnsServer call can bind
            // again.
            _dnsServerRunning = false;
            Log.Warning("MagicDNS UDP server loop exited");
        }

        /// <summary>
        /// Process DNS query
        /// </summary>
        private async Task<byte[]?> ProcessDnsQueryAsync(byte[] queryData)
        {
            // Anything shorter than the 12-byte DNS header gets no reply at all.
            if (queryData.Length < 12)
                return null;

            // Parse DNS query header
            var transactionId = System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(queryData.AsSpan(0, 2));
            var flags = System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(queryData.AsSpan(2, 2));
            var qdCount = System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(queryData.AsSpan(4, 2));

            // Only process DNS queries (QR bit clear, qdcount > 0)
            if ((flags & 0x8000) != 0 || qdCount == 0)
                return null;

            // Parse Question section (starts after DNS header, 12 bytes)
            var offset = 12;
            // Only the first question is looked at; any further questions are ignored.
            var hostname = ReadDnsName(queryData, ref offset);
            if (string.IsNullOrEmpty(hostname))
                return BuildDnsResponseNoData(queryData);

            // QTYPE and QCLASS
            if (offset + 4 > queryData.Length)
                return null;

            var queryType = System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(queryData.AsSpan(offset, 2));
            var queryClass = System.Buffers.Binary.BinaryPrimitives.ReadUInt16BigEndian(queryData.AsSpan(offset + 2, 2));

            Log.Debug("MagicDNS query: {Hostname} type={Type}", hostname, queryType);

            // Lookup record by hostname
            var ip = Resolve(hostname);
            var ipv6 = ResolveIpv6(hostname);

            // Check if the query matches MagicDNS name
            // Virtual IP: hostnames without domain suffix (debian13) or full domains with suffix (debian13.lorronex.com)
            // Infrastructure domains (control/api/derp/turn/stun.*): NOT virtual IPs, must be forwarded upstream
            if (IsMagicDnsName(hostname) && !IsInfraDomain(hostname))
            {
                // A queries: return existing IPv4 result
                if (queryType == 1 && !string.IsNullOrEmpty(ip))
                {
                    var ipBytes = IPAddress.Parse(ip).GetAddressBytes();
                    var response = BuildDnsResponse(queryData, hostname, queryType, queryClass, ipBytes, 300);
                    Log.Debug("MagicDNS resolved: {Hostname} -> {Ip} (type=A)", hostname, ip);
                    ReportLocalResolveHit(hostname, queryType);
                    return response;
                }

                // AAAA queries: return IPv6 result if available
                if (queryType == 28 && !string.IsNullOrEmpty(ipv6))
                {
                    var ipv6Bytes = IPAddress.Parse(ipv6).GetAddressBytes();
                    var response = BuildDnsResponse(queryData, hostname, queryType, queryClass, ipv6Bytes, 300);
                    Log.Debug("MagicDNS resolved: {Hostname} -> {Ipv6} (type=AAAA)", hostname, ipv6);
                    ReportLocalResolveHit(hostname, queryType);
                    return response;
                }

                // AAAA query but no IPv6 → return NoData (hostname exists in IPv4 but not dual-stack),
                // so the AAAA query does not leak to public DNS
                if (queryType == 28 && !string.IsNullOrEmpty(ip))
                {
                    // Record in the negative cache that AAAA is known to be absent
                    _negativeCache[hostname] = DateTime.UtcNow;
                    return BuildDnsResponseNoData(queryData);
                }

                // hostname unknown → forward to upstreams (filter loopback to avoid looping back to our own 127.0.0.1:53)
                List<string> upstreams;
                // The upstream list is copied under the lock because RefreshUpstreamDnsAsync
                // clears and refills it from another thread.
                lock (_upstreamDnsServers)
                {
                    upstreams = GetSafeNonLoopbackUpstreams(_upstreamDnsServers);
                }
                var upstreamResponse = await ForwardToUpstreamsAsync(queryData, upstreams);
                if (upstreamResponse != null)
                {
                    Log.Debug("MagicDNS: no local record for {Hostname}, forwarded to safe upstream", hostname);
                    return upstreamResponse;
                }

                // Forwarding failed (or no safe upstream) → log negative result and return NxDomain
                _negativeCache[hostname] = DateTime.UtcNow;
                Log.Debug("MagicDNS: no record for {Hostname}, returning NxDomain (no safe upstream forwarding)", hostname);
                return BuildDnsResponseNxDomain(queryData);
            }

            // All other queries (including infrastructure domains) go to upstream DNS, not intercepted by MagicDNS:
            // control/turn/api/derp/stun.* must resolve via real DNS, never to a virtual IP.
            if (_upstreamDnsServers.Count > 0)
            {
                try
                {
                    var upstreamResponse = await ForwardToUpstreamAsync(queryData);
                    if (upstreamResponse != null)
                    {
                        return upstreamResponse;
                    }
                }
                catch (Exception ex)
                {
                    Log.Debug(ex, "MagicDNS upstream forwarding failed: {Hostname}", hostname);
                }
            }

            // When forwarding fails or there are no upstreams, even names outside the mesh get
            // NXDOMAIN.
            return BuildDnsResponseNxDomain(queryData);
        }

        /// <summary>
        /// Read DNS name (supports pointer compression)
        /// </summary>
        private static string ReadDnsName(byte[] data, ref int offset)
        {
            var parts = new List<string>();
            var pos = offset;
            var jumped = false;
            // lowestTarget starts at the packet length, so the first pointer only has to point
            // before its own position. After that every pointer must go strictly lower than the
            // previous target. The target therefore keeps shrinking and the loop always ends, even
            // on a packet whose pointers form a cycle. For example, a pointer at 30 that points to
            // 12 is followed; a pointer met later at 16 that points to 20 is refused, because 20
            // is not below min(16, 12).
            var lowestTarget = data.Length;

            while (pos < data.Length)
            {
                var length = data[pos++];

                if (length == 0)
                    break;

                // Pointer compression
                if ((length & 0xC0) == 0xC0)
                {
                    if (pos >= data.Length)
                        break;

                    // pointerStart is the index of the pointer's first byte. The target must lie
                    // before it.
                    var pointerStart = pos - 1;
                    // A compression pointer is 14 bits: the low 6 bits of the first byte followed
                    // by the whole second byte. For example, 0xC0 0x0C gives 12, the start of the
                    // question name.
                    var pointer = ((length & 0x3F) << 8) | data[pos++];

                    if (!jumped)
                    {
                        // Once a pointer has been taken, the name ends in the packet two bytes
                        // after the first pointer, wherever the jump leads. The caller reads QTYPE
                        // and QCLASS from this offset, so only the first jump may set it.
                        offset = pos;
                        jumped = true;
                    }

                    // Each pointer must refer to a position before both itself and any earlier pointer target
                    if (pointer >= Math.Min(pointerStart, lowestTarget))
                        break;

                    // Continue reading the pointer-linked name
                    lowestTarget = pointer;
                    pos = pointer;
                    continue;
                }

                // Regular label
                if (pos + length > data.Length)
                    break;

                // Labels are decoded as ASCII, so any byte above 0x7F becomes '?'. It cannot match
                // a stored hostname.
                var label = System.Text.Encoding.ASCII.GetString(data, pos, length);
                parts.Add(label);
                pos += length;
            }

            // Without any pointer the name ends just past its zero terminator. If the packet is
            // truncated, it ends at the end of the data.
            if (!jumped)
                offset = pos;

            // A truncated or malformed name returns the labels read so far. A name that starts
            // with a zero byte returns an empty string, and ProcessDnsQueryAsync answers it with
            // an empty NOERROR reply.
            return string.Join(".", parts);
        }

        /// <summary>
        /// Get the byte length of the Question section (from offset 12 to end of QTYPE/QCLASS)
        /// </summary>
        private static int GetQuestionLength(byte[] queryData)
        {
            // A packet of 12 bytes or fewer gives 0, so the reply carries an empty question
            // section.
            if (queryData == null || queryData.Length <= 12)
                return 0;
            // Walks the first question name only. The walk stops after the zero terminator or
            // after a two-byte pointer, then adds 4 bytes for QTYPE and QCLASS. For example, "a.b"
            // is encoded as 1 'a' 1 'b' 0, so pos goes 12 → 14 → 16 → 17, end is 21, and the
            // result is 9.
            int pos = 12;
            while (pos < queryData.Length)
            {
                int len = queryData[pos];
                if (len == 0)
                {
                    pos++;
                    break;
                }
                if ((len & 0xC0) == 0xC0)
                {
                    pos += 2;
                    break;
                }
                pos += len + 1;
            }
            int end = pos + 4;
            // The length is clamped to the buffer, so a truncated question is copied only as far
            // as it exists and Write never reads past the end.
            if (end > queryData.Length)
                end = queryData.Length;
            return end - 12;
        }

        /// <summary>
        /// Build DNS response message
        /// </summary>
        private static byte[] BuildDnsResponse(byte[] queryData, string hostname, ushort queryType, ushort queryClass, byte[] ipBytes, int ttl)
        {
            using var ms = new System.IO.MemoryStream();
            using var bw = new System.IO.BinaryWriter(ms);

            // Response header (same as query, flags set to 0x8180 = standard response, recursion available)
            bw.Write(queryData, 0, 2); // Transaction ID
            // 0x8180 sets QR (response), RD and RA with RCODE 0. ReverseEndianness followed by
            // GetBytes produces big-endian network order on a little-endian host.
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0x8180))), 0, 2); // Flags
            // QDCOUNT is always 1 because only the first question is copied back, even when the
            // query declared more.
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)1))), 0, 2); // QDCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)1))), 0, 2); // ANCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // NSCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // ARCOUNT

            // Question section — complete copy from query (QNAME + QTYPE + QCLASS)
            {
                var qLen = GetQuestionLength(queryData);
                bw.Write(queryData, 12, qLen);
            }

            // Answer section (pointer to name, type, class, TTL, data length, data)
            bw.Write((byte)0xC0);
            // 0xC0 0x0C is a compression pointer to offset 12. It is valid only because the
            // question name is copied to exactly offset 12 of this reply.
            bw.Write((byte)0x0C); // Pointer to question name
            // The answer type and class echo the query. Callers pass a 4-byte address with type 1
            // (A) and a 16-byte address with type 28 (AAAA), so RDLENGTH matches the type.
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(queryType)), 0, 2);
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(queryClass)), 0, 2
            );
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((uint)ttl))), 0, 4); // TTL
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)ipBytes.Length))), 0, 2); // RDLENGTH
            bw.Write(ipBytes); // RDATA

            return ms.ToArray();
        }

        /// <summary>
        /// Build NXDomain response — Question section complete copy from query (QNAME + QTYPE + QCLASS)
        /// </summary>
        private static byte[] BuildDnsResponseNxDomain(byte[] queryData)
        {
            using var ms = new System.IO.MemoryStream();
            using var bw = new System.IO.BinaryWriter(ms);

            bw.Write(queryData, 0, 2); // Transaction ID
            // 0x8183 is the same response flags with RCODE 3 (NXDOMAIN): the name does not exist.
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0x8183)))
                , 0, 2
            ); // Flags (NXDOMAIN)
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)1))), 0, 2); // QDCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // ANCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // NSCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // ARCOUNT

            var qLen = GetQuestionLength(queryData);
            bw.Write(queryData, 12, qLen);

            return ms.ToArray();
        }

        /// <summary>
        /// Build NoData response (NOERROR but ANCOUNT=0) — Used when AAAA query hits an existing hostname but has no IPv6 record
        /// </summary>
        private static byte[] BuildDnsResponseNoData(byte[] queryData)
        {
            using var ms = new System.IO.MemoryStream();
            using var bw = new System.IO.BinaryWriter(ms);

            bw.Write(queryData, 0, 2); // Transaction ID
            // NOERROR with ANCOUNT 0 tells the resolver that the name exists but has no record of
            // this type. Unlike NXDOMAIN, this does not make the name look absent for its A
            // record.
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0x8180)))
                , 0, 2
            ); // Flags (NOERROR)
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)1))), 0, 2); // QDCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // ANCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // NSCOUNT
            bw.Write(System.BitConverter.GetBytes(System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(((ushort)0))), 0, 2); // ARCOUNT

            var qLen = GetQuestionLength(queryData);
            bw.Write(queryData, 12, qLen);

            return ms.ToArray();
        }

        /// <summary>
        /// Forward DNS query to upstream DNS servers
        /// </summary>
        private async Task<byte[]?> ForwardToUpstreamAsync(byte[] queryData)
        {
            List<string> upstreams;
            lock (_upstreamDnsServers)
            {
                if (_upstreamDnsServers.Count == 0)
                    return null;
                upstreams = _upstreamDnsServers.ToList();
            }

            return await ForwardToUpstreamsAsync(queryData, upstreams);
        }

        /// <summary>
        /// Filter the configured upstream set down to entries that are safe for forwarding:
        /// only entries that parse as an IP and are not loopback (which could be our own 127.0.0.1:53 listener).
        /// This prevents forwarded queries from looping back to our own listener.
        /// When nothing safe remains the list is empty and the caller answers NxDomain.
        /// </summary>
        internal static List<string> GetSafeNonLoopbackUpstreams(IEnumerable<string> upstreams)
        {
            var result = new List<string>();
            foreach (var s in upstreams)
            {
                // Host names are dropped here because they do not parse as IP addresses. Only IP
                // literals outside loopback pass.
                if (IPAddress.TryParse(s, out var ip) && !IPAddress.IsLoopback(ip))
                    result.Add(s);
            }
            return result;
        }

        /// <summary>
        /// Forward DNS query to the specified upstream list (race strategy).
        /// Sends all upstream queries in parallel, returns the first successful response, cancels remaining queries.
        /// The race strategy lets any available upstream win when the first one is unreachable.
        /// </summary>
        private async Task<byte[]?> ForwardToUpstreamsAsync(byte[] queryData, List<string> upstreams)
        {
            if (upstreams.Count == 0)
                return null;

            // A single upstream skips the race and just uses its own timeout.
            if (upstreams.Count == 1)
            {
                using var singleCts = new CancellationTokenSource(_upstreamTimeout);
                return await ForwardToSingleUpstreamAsync(upstreams[0], queryData, singleCts.Token);
            }

            // All candidates share one 3-second budget. Each single forward also links its own
            // 3-second timeout to this token.
            using var cts = new CancellationTokenSource(_upstreamTimeout);
            var tasks = upstreams.Select(upstream => ForwardToSingleUpstreamAsync(upstream, queryData, cts.Token)).ToList();

            try
            {
                while (tasks.Count > 0)
                {
                    // ForwardToSingleUpstreamAsync catches every exception and returns null.
                    // Failed candidates therefore complete normally, are discarded here, and the
                    // next finisher is awaited.
                    var completed = await Task.WhenAny(tasks);
                    tasks.Remove(completed);

                    if (completed.IsCompletedSuccessfully && completed.Result is not null)
                    {
                        // The first non-null reply wins and the remaining sends are cancelled. The
                        // reply is returned unchanged; it carries the client's transaction ID
                        // because the query bytes were forwarded unchanged.
                        cts.Cancel();
                        return completed.Result;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Timeout — all candidates lost
            }

            return null;
        }

        /// <summary>
        /// Forward DNS query to a single upstream (one request, one response, no retries).
        /// Timeout: return null → the caller treats it as a forwarding failure.
        /// </summary>
        private async Task<byte[]?> ForwardToSingleUpstreamAsync(string upstream, byte[] queryData, CancellationToken cancellationToken = default)
        {
            // Create linked CancellationTokenSource, combining parent cancellation token and internal timeout
            using var linkedTimeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            linkedTimeoutCts.CancelAfter(_upstreamTimeout);
            var effectiveToken = linkedTimeoutCts.Token;

            try
            {
                IPAddress? upstreamIp;

                // Try parsing as a direct IP
                if (IPAddress.TryParse(upstream, out var directIp))
                {
                    upstreamIp = directIp;
                }
                else
                {
                    // Async DNS resolution
                    var addresses = await Dns.GetHostAddressesAsync(upstream, effectiveToken);
                    upstreamIp = addresses.FirstOrDefault();
                }

                if (upstreamIp is null)
                {
                    Log.Debug("MagicDNS upstream {Upstream} failed to resolve address", upstream);
                    return null;
                }

                // The socket family follows the upstream address, so IPv6 upstreams get an IPv6
                // socket.
                using var udpClient = new UdpClient(upstreamIp.AddressFamily);
                udpClient.Client.SendTimeout = (int)_upstreamTimeout.TotalMilliseconds;
                udpClient.Client.ReceiveTimeout = (int)_upstreamTimeout.TotalMilliseconds;

                var remoteEndpoint = new IPEndPoint(upstreamIp, 53);
                await udpClient.SendAsync(queryData, remoteEndpoint, effectiveToken);

                // The first datagram received is returned as the answer.
                var receiveResult = await udpClient.ReceiveAsync(effectiveToken);
                return receiveResult.Buffer;
            }
            catch (OperationCanceledException)
            {
                // Timeout is normal behavior: single upstream timeout → return null → caller treats as forwarding failure
                return null;
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS upstream {Upstream} forwarding failed", upstream);
                return null;
            }
        }

        #endregion

        #region Process Helpers

        /// <summary>
        /// Run command and return output
        /// </summary>
        private Task<(int ExitCode, string StdOut, string StdErr)> RunCommandAsync(string command, string arguments)
        {
            // The arguments form a single string that is split by the process-start rules. That is
            // why callers sanitize the values they put into it.
            var psi = new ProcessStartInfo
            {
                FileName = command,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            return RunProcessWithStartInfoAsync(psi);
        }

        private Task<(int ExitCode, string StdOut, string StdErr)> RunCommandAsync(string command, IReadOnlyList<string> arguments)
        {
            var psi = new ProcessStartInfo
            {
                FileName = command,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            foreach (var arg in arguments)
            {
                // Each list element reaches the process as exactly one argument, so spaces in a
                // path need no quoting.
                psi.ArgumentList.Add(arg);
            }
            return RunProcessWithStartInfoAsync(psi);
        }

        private static async Task<(int ExitCode, string StdOut, string StdErr)> RunProcessWithStartInfoAsync(ProcessStartInfo startInfo, int timeoutMs = 30000)
        {
            try
            {
                using var process = new Process { StartInfo = startInfo };
                process.Start();

                using var timeoutCts = new CancellationTokenSource(timeoutMs);
                // Both streams are read before waiting for exit. A child that fills one pipe would
                // otherwise block and never exit.
                var stdoutTask = process.StandardOutput.ReadToEndAsync(timeoutCts.Token);
                var stderrTask = process.StandardError.ReadToEndAsync(timeoutCts.Token);

                try
                {
                    await process.WaitForExitAsync(timeoutCts.Token);
                    await Task.WhenAll(stdoutTask, stderrTask);
                    return (process.ExitCode, stdoutTask.Result, stderrTask.Result);
                }
                catch (OperationCanceledException)
                {
                    // On timeout the whole process tree is killed. The caller gets exit -1 and a
                    // message, not an exception.
                    try { process.Kill(entireProcessTree: true); } catch { /* ignore */ }
                    return (-1, string.Empty, $"Command '{startInfo.FileName}' timed out after {timeoutMs}ms");
                }
            }
            catch (Exception ex)
            {
                // A start failure also comes back as exit -1 with the exception message. Callers
                // only ever see a non-zero exit.
                return (-1, string.Empty, ex.Message);
            }
        }

        #endregion

        #region Pending Resolve Queue

        private void EnqueueResolve(MagicDnsResolveEvent evt)
        {
            // Events without a network id or hostname are dropped.
            if (string.IsNullOrWhiteSpace(evt.NetworkId) || string.IsNullOrWhiteSpace(evt.FullHostname))
                return;
            _pendingResolves.Enqueue(evt);
        }

        /// <summary>
        /// Record a MagicDNS resolve that was answered from local cache (no fresh coordination query).
        /// Domain stats are based on actual DNS lookups, not RTT telemetry.
        /// </summary>
        private void ReportLocalResolveHit(string hostname, int queryType)
        {
            try
            {
                DnsRecord? record;
                // The exact name is tried first, then the part before the first dot. For example,
                // "debian13.lorronex.com" is also tried as "debian13".
                if (!_records.TryGetValue(hostname, out record))
                {
                    var dotIndex = hostname.IndexOf('.');
                    if (dotIndex > 0)
                    {
                        var shortName = hostname[..dotIndex];
                        _records.TryGetValue(shortName, out record);
                    }
                }
                if (record is null || string.IsNullOrWhiteSpace(record.NetworkId))
                    return;
                // The reported name is rebuilt from the stored record and lowercased. A query for
                // "DEBIAN13" is reported as "debian13.lorronex.com".
                var fullHostname = string.IsNullOrWhiteSpace(record.Suffix)
                    ? hostname
                    : $"{record.Hostname}.{record.Suffix}";
                EnqueueResolve(new MagicDnsResolveEvent(record.NetworkId, fullHostname.ToLowerInvariant(), queryType, DateTime.UtcNow));
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: failed to enqueue resolution event");
            }
        }

        private async Task FlushPendingResolvesLoopAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    await Task.Delay(FlushInterval, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    break;
                }

                await FlushPendingResolvesOnceAsync(cancellationToken);
            }

            // Final flush before exiting
            try
            {
                // The loop's token is already cancelled at this point, so the final flush gets its
                // own 2-second token.
                using var shutdownCts = new CancellationTokenSource(TimeSpan.FromSeconds(2));
                await FlushPendingResolvesOnceAsync(shutdownCts.Token);
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "MagicDNS: final flush on shutdown");
            }
        }

        private async Task FlushPendingResolvesOnceAsync(CancellationToken cancellationToken)
        {
            // With no client available, the queue is emptied so it does not grow while nothing can
            // send it.
            var coordinationClient = _coordinationClientProvider?.Invoke();
            if (coordinationClient is null)
            {
                _pendingResolves.Clear();
                return;
            }

            // The lock keeps the periodic flush and the final flush from sending overlapping
            // batches.
            await _flushLock.WaitAsync(cancellationToken);
            try
            {
                if (_pendingResolves.IsEmpty)
                    return;

                var batch = new List<MagicDnsResolveEvent>();
                // Everything queued so far is drained. Events enqueued after this go into the next
                // batch.
                while (_pendingResolves.TryDequeue(out var evt))
                    batch.Add(evt);

                if (batch.Count == 0)
                    return;

                try
                {
                    var request = new ReportMagicDnsResolvesRequest();
                    foreach (var evt in batch)
                    {
                        request.Events.Add(new LorroNex.Coordination.V1.MagicDnsResolveEvent
                        {
                            NetworkId = evt.NetworkId,
                            FullHostname = evt.FullHostname,
                            QueryType = evt.QueryType,
                            ResolvedAt = Timestamp.FromDateTime(evt.ResolvedAtUtc.ToUniversalTime())
                        });
                    }

                    var response = await coordinationClient.ReportMagicDnsResolvesAsync(request, cancellationToken);
                    Log.Debug("MagicDNS: reported {Count} resolution events -> accepted={Accepted}, failed={Failed}",
                        batch.Count, response.AcceptedCount, response.FailedCount);
                }
                catch (Exception ex)
                {
                    // A failed batch is not put back in the queue; those events are lost.
                    Log.Warning(ex, "MagicDNS: failed to report resolution events in batch ({Count} dropped)", batch.Count);
                }
            }
            finally
            {
                _flushLock.Release();
            }
        }

        #endregion
    }
}
