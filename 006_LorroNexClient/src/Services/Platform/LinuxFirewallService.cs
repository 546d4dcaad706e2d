/*
 * Installs, checks and removes host firewall and NAT rules for a virtual network interface on
 * Linux. It does this by running nft, iptables, ip6tables, ufw, firewall-cmd, which and id as
 * child processes and judging success by their exit codes. ConfigureFirewallAsync is the main
 * path: it requires root, prefers nftables over iptables, clears earlier rules through
 * RemoveFirewallRulesAsync, fills in default CIDRs and writes the backend rules. It then adds
 * compatibility rules for an existing ts-input chain, an active ufw and a running firewalld.
 * Removal undoes the compatibility rules first and then both backends, while RulesExist and
 * NatCidrMatches let callers decide whether a reapply is needed. The last applied IPv4 CIDR and
 * listen port are kept in instance fields so later removal and reapply calls target the same
 * rules.
 */
using Serilog;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace LorroNex.Client.Services.Platform;

/// <summary>
/// Linux firewall service using nftables or iptables
/// </summary>
public class LinuxFirewallService : IFirewallService
{
    /// <summary>
    /// Name of the custom iptables chain; the INPUT jump, the -L existence check and the flush and
    /// delete on removal all use it, so renaming it would leave chains created under the old name
    /// untouched.
    /// </summary>
    private const string ChainName = "LORRONEX";
    /// <summary>
    /// Used as the nftables table name in the generated config, and reused as a fixed interface
    /// name in removal loops and as the zone name in firewalld logging; several commands spell the
    /// same name as a literal, so the two must change together.
    /// </summary>
    private const string NftTableName = "lorronex";
    /// <summary>
    /// IPv6 range used wherever no IPv6 CIDR is supplied: the firewalld zone source, the ts-input
    /// rules, their removal and the prefix match in FindTailscaleDropRuleNum.
    /// </summary>
    private const string DefaultCidrV6 = "fd9e:6f2c:3a08::/64";
    /// <summary>
    /// Logger scoped to this class; the static GetLinuxUid logs through the global Log instead.
    /// </summary>
    private readonly ILogger _logger;
    private readonly FirewallBackend _backend;
    /// <summary>
    /// Null until ConfigureFirewallAsync first accepts a CIDR; both removal paths add it to the
    /// default range when it is set.
    /// </summary>
    private string? _lastConfiguredCidrV4;  // 上次配置的 NAT 源 CIDR，用于删除时兜底匹配
    /// <summary>
    /// Starts at 51820 so a removal before any configure still has a port to target;
    /// ConfigureFirewallAsync updates it after the backend rules, and
    /// ConfigureThirdPartyCompatAsync updates it when given a port in 1..65535.
    /// </summary>
    private int _lastListenPort = 51820;  // 用于 firewalld/ufw 端口管理

    public LinuxFirewallService()
    {
        _logger = Log.ForContext<LinuxFirewallService>();
        // Fixed to Auto, so DetectBackend probes the installed tools on every configure call
        // instead of reusing an earlier answer.
        _backend = FirewallBackend.Auto;
    }
    
    /// <summary>
    /// 配置防火墙规则。
    /// 未提供的 IPv6/IPv4 CIDR 使用默认网段。
    /// </summary>
    public async Task<bool> ConfigureFirewallAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        try
        {
            _logger.Information("Configuring Linux firewall rules for LorroNex...");

            // Returns false before any tool is run, so whatever rules are already present stay as
            // they are.
            if (!IsRunningAsRoot())
            {
                _logger.Warning("Not running as root. Firewall rules may not be configured.");
                return false;
            }

            // Detection comes before the cleanup call, so a host with neither tool returns false
            // without attempting removal.
            var backend = DetectBackend();
            if (backend == FirewallBackend.None)
            {
                _logger.Warning("Neither nftables nor iptables found. Cannot configure firewall rules.");
                return false;
            }

            // Clean existing LorroNex rules
            await RemoveFirewallRulesAsync();

            // cidrV6/cidrV4 may be null or empty — fall back to the default ranges
            var effectiveCidrV6 = !string.IsNullOrEmpty(cidrV6) ? cidrV6 : DefaultCidrV6;
            var effectiveCidrV4 = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";
            // A rejected CIDR returns false after the earlier removal has already run, so the
            // previous rules are gone and no new ones are written.
            if (!IsSafeCidr(effectiveCidrV6) || !IsSafeCidr(effectiveCidrV4))
            {
                _logger.Warning("Invalid CIDR ({CidrV4} / {CidrV6}). Firewall rules not configured.", effectiveCidrV4, effectiveCidrV6);
                return false;
            }
            _lastConfiguredCidrV4 = effectiveCidrV4;  // 记录 NAT 源 CIDR，供删除时兜底匹配

            // Only the detected backend is configured and its result becomes the return value; the
            // port is recorded only after this call, so the removal above still used the previous
            // port.
            bool result = backend == FirewallBackend.Nftables
                ? await ConfigureNftablesAsync(interfaceName, listenPort, effectiveCidrV6, effectiveCidrV4)
                : await ConfigureIptablesAsync(interfaceName, listenPort, effectiveCidrV6, effectiveCidrV4);

            // 记录 listen port 供 firewalld/ufw 清理使用
            _lastListenPort = listenPort;

            // Configure third-party firewall/NAT compatibility
            await ConfigureThirdPartyFirewallCompatAsync(interfaceName, listenPort, effectiveCidrV6, effectiveCidrV4);

            // The compatibility step logs and swallows its own errors, so it cannot change the
            // result returned here.
            return result;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to configure Linux firewall rules");
            return false;
        }
    }
    
    /// <summary>
    /// Remove firewall rules
    /// </summary>
    public async Task<bool> RemoveFirewallRulesAsync()
    {
        try
        {
            // Third-party removal runs first and is given no IPv6 argument, so its ip6tables
            // deletes target DefaultCidrV6 rather than any custom IPv6 range passed at configure
            // time.
            _logger.Information("Removing LorroNex firewall rules...");

            // 检查是否有 root 权限
            if (!IsRunningAsRoot())
            {
                // Unlike configure, a non-root call returns false without logging a warning.
                return false;
            }

            // Remove third-party compatibility rules first
            await RemoveThirdPartyFirewallCompatAsync();

            // 分别清理两个后端，避免因其中一个失败而遗漏另一个留下残留规则
            bool nftRemoved = await RemoveNftablesRulesAsync();
            // Both backends are tried regardless of which one configure used; each returns false
            // when its tool is missing or it found nothing to remove.
            bool iptRemoved = await RemoveIptablesRulesAsync();

            // True if either backend removed something; for example, nft deleting its table while
            // iptables finds no LORRONEX chain still gives true.
            return nftRemoved || iptRemoved;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to remove LorroNex firewall rules");
            return false;
        }
    }
    
    /// <summary>
    /// 检查防火墙规则是否存在。
    /// 除了 nft/iptables 规则链本身，还要确认对应端口在活动 ufw 下被放行 ——
    /// 否则 ufw 活动而其端口缺失时会跳过重新配置。
    /// </summary>
    public bool RulesExist(int listenPort)
    {
        try
        {
            bool rulesExist = false;

            // An existing nft table is enough; the iptables chain is checked only when nft is
            // missing or has no table.
            if (CheckNftablesRulesExist())
            {
                rulesExist = true;
            }
            else if (CheckIptablesRulesExist())
            {
                rulesExist = true;
            }

            if (!rulesExist)
            {
                return false;
            }

            // Even with backend rules present, the result turns false when an active ufw lacks
            // either port; for example, listenPort 51820 needs both 51820/udp and 51822/tcp in the
            // status output.
            return UfwPortsCovered(listenPort);
        }
        catch
        {
            // Any exception reads the same as absent rules.
            return false;
        }
    }

    /// <summary>
    /// Configure third-party firewall and NAT compatibility (e.g. Tailscale).
    ///
    /// Pass <paramref name="listenPort"/> on initial setup. When omitted, the previously
    /// applied port is reused so UDP / TCP accept rules are not dropped during
    /// routine reapply.
    /// </summary>
    public async Task ConfigureThirdPartyCompatAsync(
        string interfaceName,
        string? cidrV6 = null,
        string? cidrV4 = null,
        int? listenPort = null)
    {
        // A null, zero, negative or over-65535 value keeps the stored port, which is 51820 until a
        // configure call sets another; a valid port replaces it before the rules are built.
        if (listenPort is > 0 and <= 65535)
        {
            _lastListenPort = listenPort.Value;
        }
        // CIDR arguments pass through unchanged; null ones are replaced by defaults inside each
        // compatibility step.
        await ConfigureThirdPartyFirewallCompatAsync(interfaceName, _lastListenPort, cidrV6, cidrV4);
    }

    /// <summary>
    /// 验证 NAT MASQUERADE 规则中的 CIDR 是否匹配预期值
    /// </summary>
    public bool NatCidrMatches(string? cidrV4)
    {
        // Same IPv4 default as ConfigureFirewallAsync, so a null argument is compared against the
        // range used when none was given.
        var effectiveCidrV4 = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";
        try
        {
            // When the nft table exists and can be listed, its text alone decides the answer and
            // iptables is not consulted.
            if (CheckNftablesRulesExist())
            {
                // The table listing includes the masquerade rules, which contain the source CIDR.
                var output = RunToolCaptureOutput("nft", "list table inet lorronex");
                if (output != null)
                {
                    // Ordinal substring test on the listing; the CIDR has to appear as the same
                    // text in the rule output.
                    return output.Contains(effectiveCidrV4, StringComparison.Ordinal);
                }
            }

            if (CheckIptablesRulesExist())
            {
                // -n keeps addresses numeric so the CIDR text can be found in the POSTROUTING
                // listing.
                var output = RunToolCaptureOutput("iptables", "-t nat -L POSTROUTING -n");
                if (output != null)
                {
                    return output.Contains(effectiveCidrV4, StringComparison.Ordinal);
                }
            }

            // Neither backend has rules, or both listings failed, so this counts as a mismatch.
            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "NatCidrMatches check failed, assuming mismatch");
            return false;
        }
    }

    /// <summary>
    /// Runs a tool synchronously and returns its standard output only on exit code 0; a failed
    /// start, a nonzero exit or an exception all give null, which callers read as inactive or not
    /// matching.
    /// </summary>
    private string? RunToolCaptureOutput(string fileName, string arguments)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(startInfo);
            if (process == null) return null;
            var stdout = process.StandardOutput.ReadToEnd();
            // stderr is drained after stdout and its text is discarded.
            process.StandardError.ReadToEnd();
            process.WaitForExit(5000);
            return process.ExitCode == 0 ? stdout : null;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error running {Tool} {Args}", fileName, arguments);
            return null;
        }
    }

    /// <summary>
    /// CIDR 仅允许十六进制数字、'.'、':' 和 '/'，防止被拼入命令参数或 nft 配置。
    /// </summary>
    private static bool IsSafeCidr(string? cidr)
    {
        return string.IsNullOrEmpty(cidr) || cidr.All(c => Uri.IsHexDigit(c) || c == ':' || c == '.' || c == '/');
    }
    
    #region Backend Detection
    
    /// <summary>
    /// Returns nft, then iptables, by whichever CheckToolExists finds first, or None; the answer is
    /// not stored.
    /// </summary>
    private FirewallBackend DetectBackend()
    {
        if (_backend != FirewallBackend.Auto)
            return _backend;
        
        // Prefer nftables over iptables
        if (IsNftablesAvailable())
        {
            _logger.Information("Using nftables for firewall rules (preferred)");
            return FirewallBackend.Nftables;
        }
        
        if (IsIptablesAvailable())
        {
            _logger.Information("Using iptables for firewall rules (nftables not available)");
            return FirewallBackend.Iptables;
        }
        
        return FirewallBackend.None;
    }
    
    private static bool IsNftablesAvailable()
    {
        return CheckToolExists("nft");
    }
    
    private static bool IsIptablesAvailable()
    {
        return CheckToolExists("iptables");
    }
    
    /// <summary>
    /// Uses the exit code of 'which': 0 means the name was found on PATH, and any failure to start
    /// or finish counts as not found.
    /// </summary>
    private static bool CheckToolExists(string toolName)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "which",
                Arguments = toolName,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            
            using var process = Process.Start(startInfo);
            if (process != null)
            {
                // Both pipes are drained in the background so the child does not block on a full
                // pipe while this thread waits.
                _ = process.StandardOutput.ReadToEndAsync();
                _ = process.StandardError.ReadToEndAsync();
                // The wait is capped at 5 seconds; reading ExitCode on a process that has not
                // exited throws, and the catch turns that into false.
                process.WaitForExit(5000);
                return process.ExitCode == 0;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    private static bool IsRunningAsRoot()
    {
        try
        {
            // On Linux the effective UID from 'id -u' decides; GetLinuxUid returns -1 on failure,
            // which is treated as not root.
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
            {
                var uid = GetLinuxUid();
                return uid == 0;
            }
            // On non-Linux, fall back to checking USER/USERNAME env
            return Environment.UserName == "root" ||
                   Environment.GetEnvironmentVariable("USER") == "root";
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Get the real effective UID using Linux `id -u` command.
    /// </summary>
    private static int GetLinuxUid()
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "id",
                Arguments = "-u",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(startInfo);
            if (process != null)
            {
                // Output such as '0' plus a newline is trimmed to '0' and parsed; anything
                // unparsable falls through to -1.
                var output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit(5000);
                if (int.TryParse(output, out int uid))
                    return uid;
            }
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "[LinuxFW] Error getting UID from process");
        }
        return -1;
    }

    #endregion
    
    #region nftables

    /// <summary>
    /// 配置 nftables 防火墙规则与 NAT 转发规则。
    /// <para>
    /// 使用独立的 nftables 表（<c>lorronex</c>），<see cref="RemoveNftablesRulesAsync"/> 通过
    /// <c>delete table inet lorronex</c> 整表删除，确保干净卸载。
    /// </para>
    /// <list type="bullet">
    ///   <item><description>input/output 链：放行监听 UDP 端口、ICMP echo 以及 TUN 接口流量。</description></item>
    ///   <item><description>forward 链：基础 iif/oif 放行。</description></item>
    ///   <item><description>nat-postrouting 链：对离开本机的虚网 IPv4/IPv6 流量 MASQUERADE。</description></item>
    /// </list>
    /// </summary>
    private async Task<bool> ConfigureNftablesAsync(string interfaceName, int listenPort, string cidrV6, string cidrV4)
    {
        // 验证接口名称
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            _logger.Warning("无效的接口名称: {InterfaceName}", interfaceName);
            return false;
        }
        // The range check accepts 0 through 65535 inclusive.
        if (listenPort < 0 || listenPort > 65535)
        {
            _logger.Warning("无效的端口号: {ListenPort}", listenPort);
            return false;
        }

        // In the template below, doubled braces are escapes in the interpolated verbatim string
        // and become single braces, and the inet family lets one table hold both ip and ip6
        // matches. The input and output chains hook at priority -10, ahead of chains at filter
        // priority 0, and every chain has policy accept, so the table only adds accept and
        // masquerade rules.
        _logger.Information("Configuring nftables rules for LorroNex... (NAT source cidr: {CidrV4})", cidrV4);

        // 构建 nftables 配置
        var config = $@"table inet {NftTableName} {{
    chain input {{
        type filter hook input priority -10; policy accept;
        udp dport {listenPort} accept
        icmp type echo-request accept
        icmpv6 type echo-request accept
        iifname ""{interfaceName}"" accept
    }}
    chain output {{
        type filter hook output priority -10; policy accept;
        udp sport {listenPort} accept
        icmp type echo-reply accept
        icmpv6 type echo-reply accept
        oifname ""{interfaceName}"" accept
    }}
    chain forward {{
        type filter hook forward priority 0; policy accept;
        iifname ""{interfaceName}"" accept
        oifname ""{interfaceName}"" accept
    }}
    chain nat-postrouting {{
        type nat hook postrouting priority 100; policy accept;
        oifname != ""{interfaceName}"" ip saddr {cidrV4} masquerade
        oifname != ""{interfaceName}"" ip6 saddr {cidrV6} masquerade
    }}
}}";

        // The config is piped to 'nft -f -', which reads the ruleset from standard input and
        // applies it as one batch, so a syntax error loads none of it.
        var result = await ExecuteCommandAsync("nft", "-f -", config);
        
        if (result)
        {
            _logger.Information("nftables rules configured successfully");
        }
        else
        {
            _logger.Warning("Failed to configure nftables rules, trying iptables fallback");
        }
        
        return result;
    }

    /// <summary>
    /// Remove nftables rules
    /// </summary>
    private async Task<bool> RemoveNftablesRulesAsync()
    {
        if (!IsNftablesAvailable())
            return false;

        // Deleting the table removes all of its chains and rules in one command; when the table
        // does not exist the command fails and false is returned.
        var result = await ExecuteCommandAsync("nft", "delete table inet lorronex");
        if (result)
        {
            _logger.Information("nftables rules removed successfully");
        }
        return result;
    }

    /// <summary>
    /// 当活动 ufw 存在时确认 ufw 放行列表完整 (listenPort udp + listenPort+2 tcp)，否则视为
    /// 不完整以触发重新配置。非 ufw/非活动副本返回 true （不会阻断 nft/iptables 检查结果）。
    /// </summary>
    private bool UfwPortsCovered(int listenPort)
    {
        try
        {
            var output = RunToolCaptureOutput("ufw", "status");
            // A missing ufw, a failed status call or an inactive ufw all count as covered, so only
            // an active ufw can make RulesExist return false.
            if (string.IsNullOrWhiteSpace(output) ||
                !output.Contains("Status: active", StringComparison.OrdinalIgnoreCase))
                return true;

            // The TCP port is listenPort + 2, the same one ConfigureUfwCompatAsync allows; for
            // example, 51820 gives 51822.
            var tcpFallback = listenPort + 2;
            // Both checks are case-insensitive substring searches over the whole status table.
            var hasUdp = output.Contains($"{listenPort}/udp", StringComparison.OrdinalIgnoreCase);
            var hasTcp = output.Contains($"{tcpFallback}/tcp", StringComparison.OrdinalIgnoreCase);
            if (!hasUdp || !hasTcp)
            {
                _logger.Information(
                    "UFW active but ports not fully allowed (udp {Udp}={UdpOk}, tcp {Tcp}={TcpOk}), will reconfigure",
                    listenPort, hasUdp, tcpFallback, hasTcp);
            }

            return hasUdp && hasTcp;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Failed to check ufw port coverage; assuming configured");
            // An error is read as covered, so the nft or iptables result stands on its own.
            return true;
        }
    }

    /// <summary>
    /// Check if nftables rules exist
    /// </summary>
    private bool CheckNftablesRulesExist()
    {
        if (!IsNftablesAvailable())
            return false;

        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "nft",
                Arguments = "list table inet lorronex",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process != null)
            {
                _ = process.StandardOutput.ReadToEndAsync();
                _ = process.StandardError.ReadToEndAsync();
                process.WaitForExit(5000);
                // Exit code 0 from listing the table means it exists; a nonzero code, or an
                // exception when the 5-second wait runs out, gives false.
                return process.ExitCode == 0;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region iptables

    /// <summary>
    /// 配置 iptables 防火墙规则和 NAT 转发规则。
    /// <para>
    /// iptables 无 nftables 那样的表级隔离，因此创建自定义链 <c>LORRONEX</c>，
    /// 卸载时删除本链。
    /// </para>
    /// <list type="bullet">
    ///   <item><description>放行监听 UDP 端口与 ICMP echo。</description></item>
    ///   <item><description>放行 TUN 接口的进出与转发流量。</description></item>
    ///   <item><description>NAT 表：POSTROUTING MASQUERADE，让转发的 VPN 流量离开本机时被 LAN 识别。</description></item>
    /// </list>
    /// </summary>
    private async Task<bool> ConfigureIptablesAsync(string interfaceName, int listenPort, string cidrV6, string cidrV4)
    {
        // 验证接口名称
        if (!ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            _logger.Warning("无效的接口名称: {InterfaceName}", interfaceName);
            return false;
        }
        if (listenPort < 0 || listenPort > 65535)
        {
            _logger.Warning("无效的端口号: {ListenPort}", listenPort);
            return false;
        }

        _logger.Information("Configuring iptables rules for LorroNex...");

        // Checked after the argument checks; without iptables on PATH it returns false before any
        // rule is touched.
        if (!IsIptablesAvailable())
        {
            return false;
        }

        {
            // 创建自定义链
            await ExecuteIptablesAsync($"-N {ChainName}");

            // 允许 WireGuard UDP 端口
            await ExecuteIptablesAsync($"-A {ChainName} -p udp --dport {listenPort} -j ACCEPT");
            // This accept goes directly into the built-in OUTPUT chain, not the custom chain, so
            // removal has to delete it by its full spec with the same port, which
            // RemoveIptablesRulesAsync takes from _lastListenPort.
            await ExecuteIptablesAsync($"-A OUTPUT -p udp --sport {listenPort} -j ACCEPT");

            // 允许 ICMP
            await ExecuteIptablesAsync($"-A {ChainName} -p icmp --icmp-type echo-request -j ACCEPT");
            // Also appended to OUTPUT directly; removal deletes it by the identical text.
            await ExecuteIptablesAsync("-A OUTPUT -p icmp --icmp-type echo-reply -j ACCEPT");

            // 允许 TUN 设备的进出与转发，并对离开本机的虚网流量做 MASQUERADE
            if (!string.IsNullOrEmpty(interfaceName))
            {
                // Inbound traffic on the interface is accepted inside the custom chain, while the
                // OUTPUT and FORWARD rules below go into built-in chains and are deleted one by
                // one on removal.
                await ExecuteIptablesAsync($"-A {ChainName} -i {interfaceName} -j ACCEPT");
                await ExecuteIptablesAsync($"-A OUTPUT -o {interfaceName} -j ACCEPT");
                await ExecuteIptablesAsync($"-A FORWARD -i {interfaceName} -j ACCEPT");
                await ExecuteIptablesAsync($"-A FORWARD -o {interfaceName} -j ACCEPT");
                // NAT is written to the nat table's POSTROUTING chain, and only the IPv4 CIDR is
                // used on this path.
                await ExecuteIptablesAsync($"-t nat -A POSTROUTING -o ! {interfaceName} -s {cidrV4} -j MASQUERADE");
            }

            // 在 INPUT 链末尾跳转到自定义链
            await ExecuteIptablesAsync($"-A INPUT -j {ChainName}");

            _logger.Information("iptables rules configured successfully");
            // Every ExecuteIptablesAsync result above is ignored, so true means the commands were
            // issued; a '-N' that fails because the chain already exists does not stop the appends
            // that follow.
            return true;
        }
    }
    
    /// <summary>
    /// Remove iptables rules
    /// </summary>
    private async Task<bool> RemoveIptablesRulesAsync()
    {
        if (!IsIptablesAvailable())
            return false;
        
        // Only a successful chain deletion sets this; the other deletes may fail quietly when
        // their rule is absent.
        var removed = false;

        {
            // 移除链
            await ExecuteIptablesAsync($"-D INPUT -j {ChainName}");
            await ExecuteIptablesAsync($"-D OUTPUT -p udp --sport {_lastListenPort} -j ACCEPT");
            await ExecuteIptablesAsync("-D OUTPUT -p icmp --icmp-type echo-reply -j ACCEPT");
            // iptables will not delete a chain that is still referenced or not empty, so the INPUT
            // jump is removed first and the chain is flushed here before '-X'.
            await ExecuteIptablesAsync($"-F {ChainName}");
            if (await ExecuteIptablesAsync($"-X {ChainName}"))
            {
                removed = true;
            }

            // 清理 NAT MASQUERADE 规则（按可能记录过的 CIDR 兜底移除，忽略不存在报错）
            var cidrsToRemove = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            if (!string.IsNullOrEmpty(_lastConfiguredCidrV4))
                cidrsToRemove.Add(_lastConfiguredCidrV4);
            // The default range is always added, and the set merges it with a recorded CIDR of the
            // same text, compared case-insensitively.
            cidrsToRemove.Add("100.100.0.0/16");
            // 两个接口名都尝试移除（"lorronex" 与历史名称 "wg0"）
            foreach (var iface in new[] { NftTableName, "wg0" })
            {
                // Interface rules are deleted under the fixed names, and each '-D' deletes one
                // matching rule per call.
                await ExecuteIptablesAsync($"-D OUTPUT -o {iface} -j ACCEPT");
                await ExecuteIptablesAsync($"-D FORWARD -i {iface} -j ACCEPT");
                await ExecuteIptablesAsync($"-D FORWARD -o {iface} -j ACCEPT");
                foreach (var cidr in cidrsToRemove)
                {
                    // Two interface names with, say, two CIDRs make four MASQUERADE deletes;
                    // absent rules only produce a debug log line.
                    await ExecuteIptablesAsync($"-t nat -D POSTROUTING -o ! {iface} -s {cidr} -j MASQUERADE");
                }
            }
        }
        
        if (removed)
        {
            _logger.Information("iptables rules removed successfully");
        }
        
        return removed;
    }
    
    /// <summary>
    /// Check if iptables rules exist
    /// </summary>
    private bool CheckIptablesRulesExist()
    {
        if (!IsIptablesAvailable())
            return false;

        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "iptables",
                Arguments = $"-L {ChainName}",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process != null)
            {
                _ = process.StandardOutput.ReadToEndAsync();
                _ = process.StandardError.ReadToEndAsync();
                process.WaitForExit(5000);
                // Listing a chain that does not exist exits nonzero, so exit code 0 means LORRONEX
                // is present.
                return process.ExitCode == 0;
            }
            return false;
        }
        catch
        {
            return false;
        }
    }
    
    private async Task<bool> ExecuteIptablesAsync(string arguments)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "iptables",
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process != null)
            {
                // Reading stderr starts before the wait so the child cannot stall on a full error
                // pipe; the text is awaited only on failure.
                var stderrTask = process.StandardError.ReadToEndAsync();
                await process.WaitForExitAsync().ConfigureAwait(false);

                if (process.ExitCode != 0)
                {
                    var stderr = await stderrTask.ConfigureAwait(false);
                    _logger.Debug("iptables command failed: {Arguments}, Error: {Error}", arguments, stderr);
                    // Failures are logged only at debug level, which keeps the many deletes in the
                    // removal paths quiet when their rules do not exist.
                    return false;
                }

                _logger.Debug("iptables command succeeded: {Arguments}", arguments);
                return true;
            }
            
            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error executing iptables command: {Arguments}", arguments);
            return false;
        }
    }

    /// <summary>
    /// Same flow as ExecuteIptablesAsync but for ip6tables; there is no availability check, so a
    /// missing binary surfaces as a start exception that is caught and returned as false.
    /// </summary>
    private async Task<bool> ExecuteIp6tablesAsync(string arguments)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "ip6tables",
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process != null)
            {
                var stderrTask = process.StandardError.ReadToEndAsync();
                await process.WaitForExitAsync().ConfigureAwait(false);

                if (process.ExitCode != 0)
                {
                    var stderr = await stderrTask.ConfigureAwait(false);
                    _logger.Debug("ip6tables command failed: {Arguments}, Error: {Error}", arguments, stderr);
                    return false;
                }

                _logger.Debug("ip6tables command succeeded: {Arguments}", arguments);
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error executing ip6tables command: {Arguments}", arguments);
            return false;
        }
    }

    /// <summary>
    /// Execute a firewall tool and wait for completion, optionally writing <paramref name="stdin"/> to its input.
    /// </summary>
    private async Task<bool> ExecuteCommandAsync(string command, string arguments, string? stdin = null)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = command,
                Arguments = arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = stdin != null,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process == null) return false;

            // stderr reading starts before stdin is written, so a tool that reports errors while
            // still reading input cannot block.
            var stderrTask = process.StandardError.ReadToEndAsync();

            if (stdin != null)
            {
                await process.StandardInput.WriteAsync(stdin).ConfigureAwait(false);
                // Closing input sends end-of-file, which 'nft -f -' needs before it parses and
                // applies the ruleset.
                process.StandardInput.Close();
            }

            await process.WaitForExitAsync().ConfigureAwait(false);

            if (process.ExitCode != 0)
            {
                var stderr = await stderrTask.ConfigureAwait(false);
                _logger.Debug("{Command} {Arguments} failed: {Error}", command, arguments, stderr);
                return false;
            }

            // Success is judged only by exit code 0.
            return true;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error executing {Command} {Arguments}", command, arguments);
            return false;
        }
    }
    
    #endregion
    
    #region Third-party Firewall Compatibility

    private async Task ConfigureThirdPartyFirewallCompatAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        try
        {
            // Null CIDRs pass IsSafeCidr and are replaced by defaults in each step; an invalid
            // interface name or CIDR skips all three steps.
            if (!ProcessHelper.IsValidInterfaceName(interfaceName) || !IsSafeCidr(cidrV6) || !IsSafeCidr(cidrV4))
            {
                _logger.Warning("Invalid interface name or CIDR, skipping third-party firewall compatibility");
                return;
            }

            // Steps run in the order ts-input, ufw, firewalld; each catches its own errors, so one
            // failing does not stop the next.
            await ConfigureTailscaleCompatAsync(interfaceName, cidrV6, cidrV4);
            await ConfigureUfwCompatAsync(interfaceName, listenPort);
            await ConfigureFirewalldCompatAsync(listenPort, cidrV6, cidrV4);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error configuring third-party firewall compatibility");
        }
    }

    /// <summary>
    /// Undoes the same three integrations, starting with ts-input; ufw and firewalld removal return
    /// early when their tool is not active.
    /// </summary>
    private async Task RemoveThirdPartyFirewallCompatAsync(string? cidrV6 = null)
    {
        try
        {
            await RemoveTailscaleCompatAsync(cidrV6);
            await RemoveUfwCompatAsync();
            await RemoveFirewalldCompatAsync();
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error removing third-party firewall compatibility");
        }
    }

    private async Task ConfigureFirewalldCompatAsync(int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        try
        {
            // Returns quietly when firewall-cmd is absent or does not report a running state.
            if (!IsFirewalldRunning())
                return;

            _logger.Information("Detected running firewalld: cross-zone forwarding is dropped by default, adding dedicated zone for subnet routing/exit node forwarding");

            // 1. firewalld 默认区域 INPUT 默认丢弃：显式放行 UDP 组网端口 + TCP 传输端口。
            var tcpTransportPort = listenPort + 2;
            // Without '--permanent', firewall-cmd changes the runtime configuration, and each
            // result is ignored, so a failed step does not stop later ones.
            await ExecuteCommandAsync("firewall-cmd", $"--add-port={listenPort}/udp");
            await ExecuteCommandAsync("firewall-cmd", $"--add-port={tcpTransportPort}/tcp");
            _logger.Information("firewalld default zone: opened {UdpPort}/udp and {TcpPort}/tcp for direct connections",
                listenPort, tcpTransportPort);

            // 2. 新建一个独立 zone 绑定虚网 IPv4/IPv6 源网段，target=ACCEPT 并开启转发。
            await ExecuteCommandAsync("firewall-cmd", "--new-zone=lorronex");
            await ExecuteCommandAsync("firewall-cmd", "--zone=lorronex --set-target=ACCEPT");

            // Same defaults as ConfigureFirewallAsync, so the zone sources match the NAT source
            // range when no CIDR is passed.
            var effectiveCidrV4 = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";
            var effectiveCidrV6 = !string.IsNullOrEmpty(cidrV6) ? cidrV6 : DefaultCidrV6;
            await ExecuteCommandAsync("firewall-cmd", $"--zone=lorronex --add-source={effectiveCidrV4}");
            await ExecuteCommandAsync("firewall-cmd", $"--zone=lorronex --add-source={effectiveCidrV6}");
            await ExecuteCommandAsync("firewall-cmd", "--zone=lorronex --add-forward");

            // The log names the zone through NftTableName, while the commands above spell the same
            // name as a literal.
            _logger.Information(
                "firewalld zone '{ZoneName}' configured (target=ACCEPT, sources {CidrV4}/{CidrV6}, forward enabled)",
                NftTableName, effectiveCidrV4, effectiveCidrV6);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error configuring firewalld compatibility");
        }
    }

    private async Task RemoveFirewalldCompatAsync()
    {
        try
        {
            if (!IsFirewalldRunning())
                return;

            // 用最近一次配置时记录的实际端口（默认 51820）清理
            await ExecuteCommandAsync("firewall-cmd", $"--remove-port={_lastListenPort}/udp");
            // Both TCP forms are removed: the one at the UDP port number and the one at port + 2
            // that configure opens; for example, 51820 clears 51820/udp, 51820/tcp and 51822/tcp.
            await ExecuteCommandAsync("firewall-cmd", $"--remove-port={_lastListenPort}/tcp");
            await ExecuteCommandAsync("firewall-cmd", $"--remove-port={_lastListenPort + 2}/tcp");
            await ExecuteCommandAsync("firewall-cmd", "--delete-zone=lorronex");
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error removing firewalld compatibility rules");
        }
    }

    private async Task ConfigureUfwCompatAsync(string interfaceName, int listenPort)
    {
        try
        {
            if (!IsUfwActive())
                return;

            _logger.Information("Detected active UFW: FORWARD policy is DROP, adding route rule for subnet routing/exit node forwarding");

            // 1. forward 链：允许 TUN 接口 in 方向的转发流量（与 firewalld 分支添加 LorroNex zone 对称）。
            var routeOk = await ExecuteCommandAsync("ufw", $"route allow in on {interfaceName}");
            if (routeOk)
                _logger.Information("UFW route rule added: allow in on {InterfaceName}", interfaceName);
            else
                _logger.Warning("Failed to add UFW route rule for {InterfaceName}", interfaceName);

            // 2. input 链：UDP 组网端口与 TCP 传输端口在 ufw 默认拒绝入站的场景下必须
            //    显式放行；直连路径打通的关键。
            var tcpTransportPort = listenPort + 2;
            // These results are logged but not returned, so ufw failures do not change
            // ConfigureFirewallAsync's result; RulesExist later notices missing ports through
            // UfwPortsCovered.
            var ifaceOk = await ExecuteCommandAsync("ufw", $"allow in on {interfaceName}");
            var udpOk = await ExecuteCommandAsync("ufw", $"allow {listenPort}/udp");
            var tcpOk = await ExecuteCommandAsync("ufw", $"allow {tcpTransportPort}/tcp");
            _logger.Information(
                "UFW inbound rules: allow in on {InterfaceName}={Iface}, {PortUdp}/udp={Udp}, {PortTcp}/tcp={Tcp}"
                + " (without these, direct paths are impossible when ufw default is deny)",
                interfaceName, ifaceOk, listenPort, udpOk, tcpTransportPort, tcpOk);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error configuring UFW compatibility");
        }
    }

    private async Task RemoveUfwCompatAsync()
    {
        try
        {
            if (!IsUfwActive())
                return;

            // 1. 删除 route 与 input 的 "in on <iface>" 规则，与创建规则时一致。
            //    同时清理历史遗留的 wg0 接口名规则。
            foreach (var iface in new[] { NftTableName, "wg0" })
            {
                // Deletes by the fixed names "lorronex" and "wg0", not by the interface name
                // passed at configure time.
                await ExecuteCommandAsync("ufw", $"route delete allow in on {iface}");
                await ExecuteCommandAsync("ufw", $"delete allow in on {iface}");
            }

            // 2. inbound transport 端口
            await ExecuteCommandAsync("ufw", $"delete allow {_lastListenPort}/udp");
            await ExecuteCommandAsync("ufw", $"delete allow {_lastListenPort}/tcp");
            await ExecuteCommandAsync("ufw", $"delete allow {_lastListenPort + 2}/tcp");
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error removing UFW compatibility rules");
        }
    }

    /// <summary>
    /// 检查 ufw 是否激活（"Status: active" 输出）。
    /// </summary>
    private bool IsUfwActive()
    {
        try
        {
            var output = RunToolCaptureOutput("ufw", "status");
            // Null output, from a missing ufw or a nonzero exit, means inactive.
            return output != null && output.Contains("Status: active", StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[LinuxFW] UFW status check failed, assuming inactive");
            return false;
        }
    }

    /// <summary>
    /// 检查 firewalld 是否正在运行。通过 firewall-cmd --state 快速判断。
    /// </summary>
    private bool IsFirewalldRunning()
    {
        try
        {
            var output = RunToolCaptureOutput("firewall-cmd", "--state");
            // Null output, from a missing tool or a nonzero exit, counts as not running; otherwise
            // the text is searched case-insensitively for 'running'.
            return output != null && output.Contains("running", StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[LinuxFW] firewalld state check failed, assuming not running");
            return false;
        }
    }

    private async Task ConfigureTailscaleCompatAsync(string interfaceName, string? cidrV6 = null, string? cidrV4 = null)
    {
        // Tailscale traffic uses both IPv4 (100.64.0.0/10) and IPv6 (fd7a:115c:a1e0::/48).
        // Tailscale's ts-input chain filters packets from these ranges that don't come from
        // tailscale0, so we must insert ACCEPT rules before Tailscale's DROP rules.
        await ConfigureTailscaleCompatIPv4Async(interfaceName, cidrV4);
        // IPv4 runs before IPv6; each looks for its own ts-input chain and returns quietly when it
        // is absent.
        await ConfigureTailscaleCompatIPv6Async(interfaceName, cidrV6);
    }

    private async Task ConfigureTailscaleCompatIPv4Async(string interfaceName, string? cidrV4 = null)
    {
        // Skipped entirely when iptables is not on PATH.
        if (!IsIptablesAvailable()) return;

        try
        {
            // Check if ts-input chain exists with Tailscale IPv4 rules
            var startInfo = new ProcessStartInfo
            {
                FileName = "iptables",
                Arguments = "-L ts-input -n",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var checkProcess = Process.Start(startInfo);
            if (checkProcess == null) return;

            // Output is read to the end before waiting for exit, so a long listing cannot fill the
            // pipe and stall the child.
            var output = await checkProcess.StandardOutput.ReadToEndAsync().ConfigureAwait(false);
            await checkProcess.WaitForExitAsync().ConfigureAwait(false);

            if (checkProcess.ExitCode != 0) return;  // Chain doesn't exist

            // Check if Tailscale IPv4 rules exist (100.64.0.0/10 range)
            if (!output.Contains("100.64.0.0/10")) return;

            _logger.Information("Detected Tailscale IPv4 firewall rules (ts-input) that may block LorroNex traffic, adding compatibility rules");

            // Same IPv4 default as the NAT rules, so the accepted source range matches the
            // masqueraded one.
            var lorronexCidr = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";
            // Remove any existing LorroNex compat rule
            await ExecuteIptablesAsync($"-D ts-input -i {interfaceName} -s {lorronexCidr} -j ACCEPT");

            // Find the position of Tailscale's DROP rule and insert before it
            var dropLineNum = FindTailscaleDropRuleNum(tool: "iptables");
            // The delete runs before the lookup, so the line number reflects the chain without the
            // old copy and reapplying does not stack duplicates. '-I ts-input N' puts the ACCEPT
            // at position N and pushes the DROP down so the ACCEPT is checked first; without a
            // matching DROP line, position 2 is used.
            if (dropLineNum > 0)
            {
                await ExecuteIptablesAsync($"-I ts-input {dropLineNum} -i {interfaceName} -s {lorronexCidr} -j ACCEPT");
                _logger.Information("Tailscale IPv4 compatibility rule inserted at position {Pos} (before DROP rule)", dropLineNum);
            }
            else
            {
                // Fallback: insert at position 2
                await ExecuteIptablesAsync($"-I ts-input 2 -i {interfaceName} -s {lorronexCidr} -j ACCEPT");
                _logger.Information("Tailscale IPv4 compatibility rule inserted at position 2 (DROP rule position not found)");
            }

            _logger.Information("Tailscale IPv4 compatibility rules added for interface {InterfaceName}", interfaceName);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error configuring Tailscale IPv4 compatibility rules");
        }
    }

    private async Task ConfigureTailscaleCompatIPv6Async(string interfaceName, string? cidrV6 = null)
    {
        try
        {
            // There is no availability check here; if ip6tables cannot be started the exception is
            // caught below and the step is skipped.
            var startInfo = new ProcessStartInfo
            {
                FileName = "ip6tables",
                Arguments = "-L ts-input -n",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var checkProcess = Process.Start(startInfo);
            if (checkProcess == null) return;

            // Read fully before waiting, as on the IPv4 path.
            var output = await checkProcess.StandardOutput.ReadToEndAsync().ConfigureAwait(false);
            await checkProcess.WaitForExitAsync().ConfigureAwait(false);

            if (checkProcess.ExitCode != 0) return;

            // Check if Tailscale IPv6 rules exist
            var effectiveCidrV6 = !string.IsNullOrEmpty(cidrV6) ? cidrV6 : DefaultCidrV6;
            // For example, the default 'fd9e:6f2c:3a08::/64' becomes 'fd9e:6f2c:3a08' after taking
            // the text before the slash and trimming trailing colons.
            var cidrPrefix = effectiveCidrV6.Split('/')[0].TrimEnd(':');
            // Rules are added when the listing mentions either the other range or this service's
            // own prefix.
            if (!output.Contains("fd7a:115c:a1e0::") && !output.Contains(cidrPrefix)) return;

            _logger.Information("Detected Tailscale IPv6 firewall rules (ts-input) that may block LorroNex traffic, adding compatibility rules");

            // The earlier copy is deleted first, as on the IPv4 path, so reapplying leaves a
            // single rule.
            await ExecuteIp6tablesAsync($"-D ts-input -i {interfaceName} -s {effectiveCidrV6} -j ACCEPT");

            var dropLineNum = FindTailscaleDropRuleNum(tool: "ip6tables", cidrV6: effectiveCidrV6);
            if (dropLineNum > 0)
            {
                await ExecuteIp6tablesAsync($"-I ts-input {dropLineNum} -i {interfaceName} -s {effectiveCidrV6} -j ACCEPT");
                _logger.Information("Tailscale IPv6 compatibility rule inserted at position {Pos} (before DROP rule)", dropLineNum);
            }
            else
            {
                await ExecuteIp6tablesAsync($"-I ts-input 2 -i {interfaceName} -s {effectiveCidrV6} -j ACCEPT");
                _logger.Information("Tailscale IPv6 compatibility rule inserted at position 2 (DROP rule position not found)");
            }

            _logger.Information("Tailscale IPv6 compatibility rules added for interface {InterfaceName}", interfaceName);
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error configuring Tailscale IPv6 compatibility rules");
        }
    }

    /// <summary>
    /// Returns the 1-based position of the first DROP line in ts-input that mentions either range
    /// or the service's own IPv6 prefix, or 0 when there is none or the listing fails.
    /// </summary>
    private int FindTailscaleDropRuleNum(string tool = "iptables", string? cidrV6 = null)
    {
        try
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = tool,
                Arguments = "-L ts-input -n --line-numbers",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(startInfo);
            if (process == null) return 0;

            // stdout is read to the end before the 5-second wait.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit(5000);

            // IPv4 callers pass no cidrV6, so the default prefix still takes part in the match.
            var cidrPrefix = !string.IsNullOrEmpty(cidrV6)
                ? cidrV6.Split('/')[0].TrimEnd(':')
                : DefaultCidrV6.Split('/')[0].TrimEnd(':');

            // Find the rule number with DROP target for Tailscale ranges
            var lines = output.Split('\n');
            foreach (var line in lines)
            {
                // Header lines such as 'Chain ts-input ...' and 'num target ...' contain no DROP
                // and are skipped here.
                if (!line.Contains("DROP")) continue;
                if (!line.Contains("100.64.0.0/10") && !line.Contains("fd7a:115c:a1e0::") && !line.Contains(cidrPrefix)) continue;

                // Line format: "1    DROP       all  --  100.64.0.0/10    anywhere"
                var parts = line.TrimStart().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0 && int.TryParse(parts[0], out var lineNum))
                    return lineNum;
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[LinuxFW] Error getting rule number");
        }

        return 0;
    }

    private async Task RemoveTailscaleCompatAsync(string? cidrV6 = null)
    {
        // When no cidrV6 is passed, which is how RemoveThirdPartyFirewallCompatAsync calls it,
        // only the default IPv6 range is deleted.
        var effectiveCidrV6 = !string.IsNullOrEmpty(cidrV6) ? cidrV6 : DefaultCidrV6;
        // Remove rules inserted by ConfigureTailscaleCompatAsync.
        // Remove both the NAT-authorized CIDR (in case it was saved) and the standard 100.100.0.0/16
        var cidrsToRemove = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        if (!string.IsNullOrEmpty(_lastConfiguredCidrV4))
            cidrsToRemove.Add(_lastConfiguredCidrV4);
        cidrsToRemove.Add("100.100.0.0/16");

        // IPv4 deletes run only when iptables exists; every fixed interface name is paired with
        // every CIDR, so two names and two CIDRs make four deletes.
        if (IsIptablesAvailable())
        {
            foreach (var iface in new[] { NftTableName, "wg0" })
            {
                foreach (var cidr in cidrsToRemove)
                {
                    await ExecuteIptablesAsync($"-D ts-input -i {iface} -s {cidr} -j ACCEPT");
                }
            }
        }

        // IPv6
        try
        {
            // IPv6 deletes are attempted without a tool check, since ExecuteIp6tablesAsync already
            // returns false on start errors.
            foreach (var iface in new[] { NftTableName, "wg0" })
            {
                await ExecuteIp6tablesAsync($"-D ts-input -i {iface} -s {effectiveCidrV6} -j ACCEPT");
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "Error removing Tailscale IPv6 compatibility rules");
        }
    }

    #endregion

    /// <summary>
    /// 防火墙后端类型
    /// </summary>
    private enum FirewallBackend
    {
        /// <summary>
        /// Makes DetectBackend probe the installed tools.
        /// </summary>
        Auto,
        Nftables,
        Iptables,
        /// <summary>
        /// Neither nft nor iptables was found; ConfigureFirewallAsync then returns false.
        /// </summary>
        None
    }
}
