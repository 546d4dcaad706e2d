using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Serilog;

namespace LorroNex.Client.Services.Platform;

/// <summary>
/// macOS firewall service – uses pfctl to configure PF (Packet Filter) rules.
/// Rules are written into the LorroNex-owned anchor "lorronex", which is
/// attached to the main ruleset through an "anchor" statement in /etc/pf.conf.
/// </summary>
public class MacOSFirewallService : IFirewallService
{
    private const string AnchorName = "lorronex";
    private readonly ILogger _logger;
    private readonly string _pfConfPath = "/etc/pf.anchors/lorronex";
    private string? _lastConfiguredCidrV4;
    private int _lastRequiredNatRuleCount;

    public MacOSFirewallService()
    {
        _logger = Log.ForContext<MacOSFirewallService>();
    }

    public async Task<bool> ConfigureFirewallAsync(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        try
        {
            _logger.Information("Configuring macOS firewall (pf) rules for LorroNex...");

            if (!HasAdminPrivileges())
            {
                _logger.Warning("Not running with admin privileges. Firewall rules may not be configured.");
                return false;
            }

            if (!IsPfctlAvailable())
            {
                _logger.Warning("pfctl not found. Cannot configure firewall rules.");
                return false;
            }

            // Remove any previously installed LorroNex rules first
            await RemoveFirewallRulesAsync();

            _lastConfiguredCidrV4 = !string.IsNullOrEmpty(cidrV4) ? cidrV4! : "100.100.0.0/16";

            // Write the anchor config to /etc/pf.anchors/lorronex
            var pfConfig = GenerateAnchorConfig(interfaceName, listenPort, cidrV6, _lastConfiguredCidrV4);
            await WriteAnchorFileAsync(pfConfig);

            // 1. Load the anchor ruleset (filter rules + nat rules) into the anchor.
            var loadResult = await ExecutePfctlAsync($"-a {AnchorName} -f {_pfConfPath}");
            if (!loadResult.Success)
            {
                _logger.Error("Loading pf anchor '{Anchor}' FAILED — rules are NOT in effect. pfctl stderr: {Error}",
                    AnchorName, loadResult.Error.Trim());
                return false;
            }

            // 2. Ensure /etc/pf.conf references our anchor so the rules are evaluated
            //    as part of the main ruleset. Without an anchor reference in the MAIN
            //    ruleset, the anchor is loaded but never visited.
            var pfConfChanged = await EnsurePfConfReferencesAsync();

            // 3. Reload the main ruleset only when we actually changed /etc/pf.conf
            //    (and need the main ruleset reloaded to see the new anchor references).
            if (pfConfChanged)
            {
                var reloadResult = await ExecutePfctlAsync("-f /etc/pf.conf");
                if (!reloadResult.Success)
                {
                    _logger.Error("Reloading /etc/pf.conf FAILED after installing anchor '{Anchor}'. stderr: {Error}",
                        AnchorName, reloadResult.Error.Trim());
                    return false;
                }
            }

            // 4. Enable pf after loading rules.
            //    "pf already enabled" results in a non-zero exit code but is not a real error.
            var enableResult = await ExecutePfctlAsync("-e");
            if (!enableResult.Success &&
                !enableResult.Error.Contains("already enabled", StringComparison.OrdinalIgnoreCase))
            {
                _logger.Warning("pfctl -e failed (pf may stay disabled): {Error}", enableResult.Error.Trim());
            }

            // 5. Verify NAT rules are actually loaded into the anchor.
            var expectedNatRules = _lastRequiredNatRuleCount;
            var verifyNatResult = await ExecutePfctlAsync($"-a {AnchorName} -sn");
            var natRuleCount = CountNatRules(verifyNatResult.Output);
            if (expectedNatRules > 0 && natRuleCount == 0)
            {
                _logger.Error("Anchor '{Anchor}' reports success but contains 0 NAT rules (expected {Expected})"
                    + " — NAT will not work", AnchorName, expectedNatRules);
                return false;
            }

            _logger.Information("macOS firewall rules configured successfully (filter anchor + {NatRules} NAT rule(s) active)",
                natRuleCount);

            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to configure macOS firewall rules");
            return false;
        }
    }

    public async Task<bool> RemoveFirewallRulesAsync()
    {
        try
        {
            _logger.Information("Removing LorroNex firewall rules...");

            if (!HasAdminPrivileges() || !IsPfctlAvailable())
            {
                return false;
            }

            // Flush all rules within the LorroNex anchor (filter + NAT)
            var flushResult = await ExecutePfctlAsync($"-a {AnchorName} -F all");

            // Delete the anchor file if it exists
            if (File.Exists(_pfConfPath))
            {
                try
                {
                    var psStartInfo = new ProcessStartInfo
                    {
                        FileName = "sudo",
                        Arguments = $"rm -f {_pfConfPath}",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    };
                    using var process = Process.Start(psStartInfo);
                    process?.WaitForExit();
                    _logger.Debug("Deleted anchor config file: {Path}", _pfConfPath);
                }
                catch (Exception ex)
                {
                    _logger.Debug(ex, "Failed to delete anchor file via sudo, trying direct delete");
                    try { File.Delete(_pfConfPath); } catch (Exception ex2) { _logger.Debug(ex2, "[MacFW] Direct delete also failed"); }
                }
            }

            // Remove the LorroNex anchor reference from /etc/pf.conf so stale
            // anchor statements do not break pf reload on the next run
            var pfConfPath = "/etc/pf.conf";
            if (File.Exists(pfConfPath))
            {
                try
                {
                    var original = await File.ReadAllTextAsync(pfConfPath);
                    var lines = original
                        .Replace("\r\n", "\n")
                        .Split('\n');
                    var filtered = new System.Collections.Generic.List<string>();
                    foreach (var line in lines)
                    {
                        // Drop lines that reference our anchor or its nat-anchor alias
                        if (IsAnchorReference(line, "anchor") || IsAnchorReference(line, "nat-anchor"))
                        {
                            continue;
                        }
                        filtered.Add(line);
                    }

                    if (filtered.Count != lines.Length)
                    {
                        await WritePfConfAsync(pfConfPath, string.Join("\n", filtered));
                        var unloadReload = await ExecutePfctlAsync($"-f {pfConfPath}");
                        if (!unloadReload.Success)
                        {
                            _logger.Warning("pf.conf reload failed after removing anchor '{Anchor}': {Error}",
                                AnchorName, unloadReload.Error.Trim());
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.Warning(ex, "Failed to remove anchor reference from pf.conf");
                }
            }

            if (flushResult.Success != true)
            {
                _logger.Warning("Flushing pf anchor '{Anchor}' returned a non-zero exit code", AnchorName);
                return false;
            }

            _logger.Information("LorroNex firewall rules removed successfully");
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to remove LorroNex firewall rules");
            return false;
        }
    }

    public bool RulesExist(int listenPort)
    {
        try
        {
            if (!IsPfctlAvailable())
            {
                return false;
            }

            var rulesOutput = RunPfctlQuery($"-a {AnchorName} -s rules");
            return !string.IsNullOrWhiteSpace(rulesOutput);
        }
        catch
        {
            return false;
        }
    }

    public Task ConfigureThirdPartyCompatAsync(string interfaceName, string? cidrV6 = null, string? cidrV4 = null, int? listenPort = null)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Returns true when the pf NAT or filter rules in the anchor already contain the
    /// given tunnel CIDRv4 (or the default CIDRv4 when none is given).
    /// </summary>
    public bool NatCidrMatches(string cidrV4)
    {
        var expected = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";
        try
        {
            if (!IsPfctlAvailable())
            {
                return false;
            }

            var anchorNat = RunPfctlQuery($"-a {AnchorName} -sn");
            var anchorRules = RunPfctlQuery($"-a {AnchorName} -s rules");
            var combined = anchorNat + anchorRules;
            return combined.Contains(expected, StringComparison.Ordinal);
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Runs "pfctl &lt;args&gt;" with elevated privileges and returns the stdout when the command succeeds.
    /// </summary>
    private static string RunPfctlQuery(string arguments)
    {
        try
        {
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "sudo",
                Arguments = "pfctl " + arguments,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(psStartInfo);
            if (process == null)
            {
                return string.Empty;
            }
            var stdout = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode == 0 ? stdout : string.Empty;
        }
        catch
        {
            return string.Empty;
        }
    }

    private string GenerateAnchorConfig(string interfaceName, int listenPort, string? cidrV6 = null, string? cidrV4 = null)
    {
        // Defense-in-depth: refuse to render firewall rules from anything that
        // looks like a shell metacharacter or an absurd port number.
        if (!string.IsNullOrEmpty(interfaceName) && !ProcessHelper.IsValidInterfaceName(interfaceName))
        {
            throw new ArgumentException("Invalid interface name: " + interfaceName, nameof(interfaceName));
        }
        if (listenPort < 0 || listenPort > 65535)
        {
            throw new ArgumentException($"Invalid port number: {listenPort}", nameof(listenPort));
        }

        var ifaceName = interfaceName ?? string.Empty;

        var safeCidrV6 = !string.IsNullOrEmpty(cidrV6) ? cidrV6 : "fd9e:6f2c:3a08::/64";
        var safeCidrV4 = !string.IsNullOrEmpty(cidrV4) ? cidrV4 : "100.100.0.0/16";

        var sbNat = new System.Text.StringBuilder();
        var sbFilter = new System.Text.StringBuilder();
        var natRuleCount = 0;

        // --- NAT for dual-stack tunnel CIDRs ---
        // SNAT traffic sourced from the tunnel CIDRs when leaving via non-VPN interfaces.
        if (!string.IsNullOrEmpty(ifaceName))
        {
            sbNat.AppendLine("# NAT (masquerade) for traffic going out via non-VPN interfaces");
            sbNat.AppendLine("# NOTE: translation rules must precede all filter rules");

            var activeInterfaces = GetActiveNetworkInterfaces();
            foreach (var outIface in activeInterfaces)
            {
                if (outIface == ifaceName)
                {
                    continue;
                }

                sbNat.AppendLine($"nat on {outIface} from {safeCidrV4} to any -> ({outIface})");
                sbNat.AppendLine($"nat on {outIface} inet6 from {safeCidrV6} to any -> ({outIface})");
                natRuleCount += 2;
            }
            sbNat.AppendLine();
        }

        _lastRequiredNatRuleCount = natRuleCount;

        // --- Filter rules (pass/block) ---
        sbFilter.AppendLine("# Allow WireGuard UDP port");
        sbFilter.AppendLine($"pass in quick proto udp from any to any port {listenPort}");
        sbFilter.AppendLine($"pass out quick proto udp from any to any port {listenPort}");
        sbFilter.AppendLine();

        sbFilter.AppendLine("# Allow ICMP (ping)");
        sbFilter.AppendLine("pass in inet proto icmp all icmp-type echoreq keep state");
        sbFilter.AppendLine("pass out inet proto icmp all icmp-type echoreq keep state");
        sbFilter.AppendLine("pass in inet6 proto ipv6-icmp all icmp6-type echoreq keep state");
        sbFilter.AppendLine("pass out inet6 proto ipv6-icmp all icmp6-type echoreq keep state");
        sbFilter.AppendLine();

        if (!string.IsNullOrEmpty(ifaceName))
        {
            sbFilter.AppendLine($"# Allow VPN interface traffic ({ifaceName})");
            sbFilter.AppendLine($"pass in on {ifaceName} all");
            sbFilter.AppendLine($"pass out on {ifaceName} all");
            sbFilter.AppendLine();
        }

        // Both NAT and filter rules live in the same anchor ("-a lorronex -f <path>").
        return "# LorroNex Firewall Rules\n" +
               "# Auto-generated - Do not edit manually\n\n" +
               "# ---- Translation (must come before filtering) ----\n" + sbNat +
               "# ---- Filtering ----\n" + sbFilter;
    }

    /// <summary>
    /// Ensure /etc/pf.conf contains anchor references for the LorroNex anchor so pf
    /// evaluates our anchor's rules as part of the main ruleset. A missing nat-anchor is
    /// inserted before the first filter rule (or appended when there is none), a missing
    /// filter anchor is appended, and trailing blank lines are dropped.
    ///
    /// Returns true when the file was modified (caller must reload pf.conf); false
    /// when the references were already present.
    /// </summary>
    private async Task<bool> EnsurePfConfReferencesAsync()
    {
        const string pfConfPath = "/etc/pf.conf";

        if (!File.Exists(pfConfPath))
        {
            return false;
        }

        string original;
        try
        {
            original = await File.ReadAllTextAsync(pfConfPath);
        }
        catch (Exception ex)
        {
            _logger.Warning(ex, "[MacFW] Cannot read {Path}, skip anchor reference", pfConfPath);
            return false;
        }

        var lines = original.Replace("\r\n", "\n").Split('\n').ToList();
        var changed = false;

        // 1. Insert the missing references: the nat-anchor goes before the first
        //    filter rule, the filter anchor is appended.
        var hasNatAnchor = lines.Any(line => IsAnchorReference(line, "nat-anchor"));
        if (!hasNatAnchor)
        {
            var natAnchorLine = $"nat-anchor \"{AnchorName}\"";
            var firstFilter = lines.FindIndex(IsFirstFilterSectionLine);
            if (firstFilter >= 0)
            {
                lines.Insert(firstFilter, natAnchorLine);
            }
            else
            {
                lines.Add(natAnchorLine);
            }
            changed = true;
            _logger.Debug("[MacFW] Inserted nat-anchor for {Anchor} into {Path}", AnchorName, pfConfPath);
        }
        var hasAnchor = lines.Any(line => IsAnchorReference(line, "anchor"));
        if (!hasAnchor)
        {
            lines.Add($"anchor \"{AnchorName}\"");
            changed = true;
            _logger.Debug("[MacFW] Appended filter anchor for {Anchor} into {Path}", AnchorName, pfConfPath);
        }

        if (!changed)
        {
            return false;
        }

        // 2. Drop trailing blank lines and write back via sudo tee.
        while (lines.Count > 0 && lines[^1].Trim().Length == 0)
        {
            lines.RemoveAt(lines.Count - 1);
        }
        var newContent = string.Join("\n", lines) + "\n";
        await WritePfConfAsync(pfConfPath, newContent);
        return true;
    }

    private static bool IsAnchorReference(string line, string keyword)
    {
        var trimmed = line.Trim();

        if (trimmed.Length == 0 || trimmed.StartsWith("#", StringComparison.Ordinal))
        {
            return false;
        }
        if (!trimmed.StartsWith(keyword, StringComparison.Ordinal))
        {
            return false;
        }
        return trimmed.Contains(AnchorName, StringComparison.Ordinal);
    }

    /// <summary>
    /// True for a non-comment line of /etc/pf.conf that starts a filter rule
    /// (pass, block, match, anchor or antispoof).
    /// </summary>
    private static bool IsFirstFilterSectionLine(string line)
    {
        var trimmed = line.Trim();
        if (trimmed.Length == 0 || trimmed.StartsWith("#", StringComparison.Ordinal))
        {
            return false;
        }
        foreach (var keyword in new[] { "pass", "block", "match", "anchor", "antispoof" })
        {
            if (trimmed == keyword || trimmed.StartsWith(keyword + " ", StringComparison.Ordinal))
            {
                return true;
            }
        }
        return false;
    }

    private async Task WritePfConfAsync(string path, string newContent)
    {
        var psStartInfo = new ProcessStartInfo
        {
            FileName = "sudo",
            Arguments = $"tee {path}",
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
            CreateNoWindow = true
        };

        using var process = Process.Start(psStartInfo);
        if (process == null)
        {
            throw new Exception($"Failed to write {path}: process not started");
        }

        var stdoutTask = process.StandardOutput.ReadToEndAsync();
        var stderrTask = process.StandardError.ReadToEndAsync();

        await process.StandardInput.WriteAsync(newContent);
        process.StandardInput.Close();
        await process.WaitForExitAsync();

        await stdoutTask;
        var stderr = await stderrTask;

        if (process.ExitCode != 0)
        {
            throw new Exception($"Failed to write {path}: {stderr}");
        }
    }

    /// <summary>
    /// Count the number of "nat on" lines in pfctl NAT output (pfctl -sn).
    /// </summary>
    private static int CountNatRules(string pfctlNatOutput)
    {
        if (string.IsNullOrWhiteSpace(pfctlNatOutput))
        {
            return 0;
        }
        return pfctlNatOutput.Split('\n', StringSplitOptions.RemoveEmptyEntries)
            .Count(line => line.TrimStart().StartsWith("nat on ", StringComparison.Ordinal));
    }

    private async Task WriteAnchorFileAsync(string content)
    {
        try
        {
            // Ensure directory exists
            var directory = Path.GetDirectoryName(_pfConfPath);
            if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch (Exception ex)
                {
                    _logger.Debug(ex, "[MacFW] Failed to create directory for anchor file");
                }
            }

            // Write file (may need sudo)
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "sudo",
                Arguments = $"tee {_pfConfPath}",
                RedirectStandardInput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(psStartInfo);
            if (process != null)
            {
                // Read stderr concurrently to avoid a pipe deadlock.
                var stderrTask = process.StandardError.ReadToEndAsync();

                await process.StandardInput.WriteAsync(content);
                process.StandardInput.Close();

                await process.WaitForExitAsync();

                var stderr = await stderrTask;
                if (process.ExitCode != 0)
                {
                    throw new Exception($"Failed to write anchor file: {stderr}");
                }

                _logger.Debug("Written anchor config file: {Path}", _pfConfPath);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error writing anchor file");
            throw;
        }
    }

    private async Task<(bool Success, string Output, string Error)> ExecutePfctlAsync(string arguments)
    {
        try
        {
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "sudo",
                Arguments = $"pfctl {arguments}",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };

            using var process = Process.Start(psStartInfo);
            if (process == null)
            {
                _logger.Error("Failed to start pfctl: {Arguments}", arguments);
                return (false, string.Empty, "failed to start pfctl");
            }

            // Read stdout/stderr before waiting for exit to avoid a pipe deadlock
            // when the pipe buffer fills up while pfctl is still writing.
            var stdoutTask = process.StandardOutput.ReadToEndAsync();
            var stderrTask = process.StandardError.ReadToEndAsync();

            await process.WaitForExitAsync();

            var stdout = await stdoutTask;
            var stderr = await stderrTask;

            if (process.ExitCode != 0)
            {
                _logger.Warning("pfctl command failed: {Arguments}, Error: {Error}", arguments, stderr.Trim());
                return (false, stdout, stderr);
            }

            _logger.Debug("pfctl command succeeded: {Arguments}", arguments);
            return (true, stdout, stderr);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Error executing pfctl command: {Arguments}", arguments);
            return (false, string.Empty, ex.Message);
        }
    }

    private bool HasAdminPrivileges()
    {
        try
        {
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "id",
                Arguments = "-u",
                RedirectStandardOutput = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(psStartInfo);
            if (process != null)
            {
                process.WaitForExit();
                var output = process.StandardOutput.ReadToEnd().Trim();
                return output == "0" || Environment.UserName == "root";
            }
        }
        catch { }
        return false;
    }

    private bool IsPfctlAvailable()
    {
        try
        {
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "which",
                Arguments = "pfctl",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(psStartInfo);
            if (process != null)
            {
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
        catch { }
        return false;
    }

    private System.Collections.Generic.List<string> GetActiveNetworkInterfaces()
    {
        var interfaces = new System.Collections.Generic.List<string>();
        try
        {
            var psStartInfo = new ProcessStartInfo
            {
                FileName = "ifconfig",
                Arguments = "-l",
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                CreateNoWindow = true
            };
            using var process = Process.Start(psStartInfo);
            if (process != null)
            {
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode == 0)
                {
                    var names = output.Split(new[] { ' ', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var n in names)
                    {
                        if (n.StartsWith("en") || n.StartsWith("bridge") || n.StartsWith("awdl") || n.StartsWith("llw"))
                        {
                            if (!interfaces.Contains(n))
                            {
                                interfaces.Add(n);
                            }
                        }
                    }
                }
            }
            if (interfaces.Count == 0)
            {
                interfaces.Add("en0");
            }
        }
        catch
        {
            interfaces.Add("en0");
        }
        return interfaces;
    }
}
