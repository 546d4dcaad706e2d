/*
 * Reads and writes the INI-style WireGuard text configuration. Parse walks the lines once, keeping
 * the current section and the peer being filled. Each key/value line is routed to the interface or
 * peer handler by section, and a peer is appended to the list when the next section header or the
 * end of input is reached. Generate writes the same keys back out in a form Parse accepts.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using WireGuard.NET.Protocol;
using IPNetwork = WireGuard.NET.Protocol.IPNetwork;

namespace WireGuard.NET.Config;

public static class WireGuardConfigParser
{
    private static readonly Regex SectionRegex = new(@"^\[(\w+)\]$", RegexOptions.Compiled);
    private static readonly Regex KeyValueRegex = new(@"^(\w+)\s*=\s*(.+)$", RegexOptions.Compiled);

    public static WireGuardConfig Parse(string configText)
    {
        var config = new WireGuardConfig
        {
            Peers = new List<PeerConfig>()
        };

        // Splitting on both '\r' and '\n' with empty entries removed handles CRLF and LF endings
        // and drops blank lines.
        var lines = configText.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        string? currentSection = null;
        PeerConfig? currentPeer = null;

        foreach (var rawLine in lines)
        {
            var line = rawLine.Trim();

            // Only whole-line comments are skipped; text after '#' on a value line stays part of
            // the value.
            if (string.IsNullOrEmpty(line) || line.StartsWith('#'))
                continue;

            var sectionMatch = SectionRegex.Match(line);
            if (sectionMatch.Success)
            {
                // Section names are lower-cased, so "[Interface]" and "[PEER]" both match. Keys
                // under any other section are ignored.
                var sectionName = sectionMatch.Groups[1].Value.ToLower();

                // Pushes the finished peer before a new header replaces it; the same flush happens
                // again after the loop for the last peer.
                if (currentPeer != null && currentSection == "peer")
                {
                    config.Peers.Add(currentPeer);
                }

                currentSection = sectionName;
                if (sectionName == "peer")
                {
                    currentPeer = new PeerConfig
                    {
                        AllowedIPs = new List<IPNetwork>()
                    };
                }
                continue;
            }

            var kvMatch = KeyValueRegex.Match(line);
            if (kvMatch.Success)
            {
                // Keys are lower-cased for case-insensitive matching. Values keep their case,
                // which matters for base64 keys.
                var key = kvMatch.Groups[1].Value.ToLower();
                var value = kvMatch.Groups[2].Value.Trim();

                if (currentSection == "interface")
                {
                    ParseInterfaceConfig(config, key, value);
                }
                else if (currentSection == "peer" && currentPeer != null)
                {
                    ParsePeerConfig(currentPeer, key, value);
                }
            }
        }

        if (currentPeer != null && currentSection == "peer")
        {
            config.Peers.Add(currentPeer);
        }

        return config;
    }

    private static void ParseInterfaceConfig(WireGuardConfig config, string key, string value)
    {
        switch (key)
        {
            case "privatekey":
                // FromBase64String and int.Parse throw on malformed input, and that exception
                // leaves Parse. MTU instead uses TryParse and keeps its previous value.
                config.PrivateKey = Convert.FromBase64String(value);
                break;
            case "listenport":
                config.ListenPort = int.Parse(value);
                break;
            case "address":
                ParseAddress(config, value);
                break;
            case "mtu":
                if (int.TryParse(value, out int mtu))
                    config.Mtu = mtu;
                break;
        }
    }

    private static void ParseAddress(WireGuardConfig config, string value)
    {
        var addresses = value.Split(',');
        foreach (var addr in addresses)
        {
            var trimmed = addr.Trim();
            if (trimmed.Contains('/'))
            {
                var lastSlashIndex = trimmed.LastIndexOf('/');
                var host = trimmed.Substring(0, lastSlashIndex);
                var prefixLength = int.Parse(trimmed.Substring(lastSlashIndex + 1));

                var ipAddr = IPAddress.Parse(host);
                if (ipAddr.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    // ??= keeps the first address seen for each family when "Address" lists
                    // several.
                    config.AddressV6 ??= ipAddr;
                    config.AddressV6PrefixLength = prefixLength;
                }
                else
                {
                    config.Address ??= ipAddr;
                    config.AddressPrefixLength = prefixLength;
                }
            }
            else
            {
                var ipAddr = IPAddress.Parse(trimmed);
                if (ipAddr.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    config.AddressV6 ??= ipAddr;
                }
                else
                {
                    config.Address ??= ipAddr;
                }
            }
        }
    }

    private static void ParsePeerConfig(PeerConfig peer, string key, string value)
    {
        switch (key)
        {
            case "publickey":
                peer.PublicKey = Convert.FromBase64String(value);
                break;
            case "presharedkey":
                peer.PresharedKey = Convert.FromBase64String(value);
                break;
            case "allowedips":
                ParseAllowedIPs(peer, value);
                break;
            case "endpoint":
                ParseEndpoint(peer, value);
                break;
            case "persistentkeepalive":
                peer.PersistentKeepalive = int.Parse(value);
                break;
        }
    }

    private static void ParseAllowedIPs(PeerConfig peer, string value)
    {
        var allowedIPs = value.Split(',');
        foreach (var allowedIP in allowedIPs)
        {
            var trimmed = allowedIP.Trim();
            if (trimmed.Contains('/'))
            {
                var parts = trimmed.Split('/');
                var address = IPAddress.Parse(parts[0]);
                var prefixLength = int.Parse(parts[1]);
                peer.AllowedIPs.Add(new IPNetwork
                {
                    Address = address,
                    PrefixLength = prefixLength
                });
            }
        }
    }

    private static void ParseEndpoint(PeerConfig peer, string value)
    {
        var trimmed = value.Trim();
        string host;
        int port;

        // A bracketed form such as "[fd00::1]:51820" yields host "fd00::1" and port 51820. It
        // requires ':' right after ']', otherwise Endpoint is left unset.
        if (trimmed.StartsWith('['))
        {
            var closeBracket = trimmed.IndexOf(']');
            if (closeBracket < 0 || closeBracket + 1 >= trimmed.Length || trimmed[closeBracket + 1] != ':')
                return;
            host = trimmed.Substring(1, closeBracket - 1);
            if (!int.TryParse(trimmed.Substring(closeBracket + 2), out port))
                return;
        }
        else
        {
            // Without brackets the last colon separates the port, e.g. "host:51820" gives host
            // "host" and port 51820.
            var lastColon = trimmed.LastIndexOf(':');
            if (lastColon < 0)
                return;
            host = trimmed.Substring(0, lastColon);
            if (!int.TryParse(trimmed.Substring(lastColon + 1), out port))
                return;
        }

        // Literal IPs are used directly. Names are resolved with a blocking DNS lookup that takes
        // the first address. Any exception, from resolution or from IPEndPoint rejecting the port,
        // is swallowed and leaves Endpoint unchanged.
        try
        {
            if (IPAddress.TryParse(host, out var ip))
            {
                peer.Endpoint = new IPEndPoint(ip, port);
                return;
            }

            var addresses = Dns.GetHostAddresses(host);
            if (addresses.Length > 0)
            {
                peer.Endpoint = new IPEndPoint(addresses[0], port);
            }
        }
        catch
        {
        }
    }

    public static string Generate(WireGuardConfig config)
    {
        var sb = new System.Text.StringBuilder();

        sb.AppendLine("[Interface]");
        sb.AppendLine($"PrivateKey = {Convert.ToBase64String(config.PrivateKey)}");
        if (config.ListenPort > 0)
            sb.AppendLine($"ListenPort = {config.ListenPort}");
        // An MTU of 1420 or less than 1 is omitted from the output.
        if (config.Mtu > 0 && config.Mtu != 1420)
            sb.AppendLine($"MTU = {config.Mtu}");
        if (config.Address != null)
            sb.AppendLine($"Address = {config.Address}/{config.AddressPrefixLength}");
        if (config.AddressV6 != null)
            sb.AppendLine($"Address = {config.AddressV6}/{config.AddressV6PrefixLength}");

        sb.AppendLine();

        foreach (var peer in config.Peers)
        {
            sb.AppendLine("[Peer]");
            sb.AppendLine($"PublicKey = {Convert.ToBase64String(peer.PublicKey)}");
            if (peer.PresharedKey != null && peer.PresharedKey.Length > 0)
                sb.AppendLine($"PresharedKey = {Convert.ToBase64String(peer.PresharedKey)}");
            if (peer.AllowedIPs != null && peer.AllowedIPs.Count > 0)
            {
                // AllowedIPs are joined as "addr/prefix" with ", ". Parse splits on ',' and trims,
                // so the list round-trips.
                var allowedString = string.Join(", ", peer.AllowedIPs.Select(ip => $"{ip.Address}/{ip.PrefixLength}"));
                sb.AppendLine($"AllowedIPs = {allowedString}");
            }
            if (peer.Endpoint != null)
                sb.AppendLine($"Endpoint = {peer.Endpoint}");
            if (peer.PersistentKeepalive > 0)
                sb.AppendLine($"PersistentKeepalive = {peer.PersistentKeepalive}");
            sb.AppendLine();
        }

        return sb.ToString();
    }
}
