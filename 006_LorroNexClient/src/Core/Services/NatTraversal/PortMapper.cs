/*
 * Creates and removes router port mappings for this host, first through UPnP and otherwise through
 * NAT-PMP, and keeps a table of the mappings it made. IsAvailableAsync runs discovery once. It
 * finds the local address, then finds a gateway by SSDP multicast or by guessing the .1 address.
 * It then probes UPnP SOAP and, only if that fails, NAT-PMP, and caches the results in nullable
 * flags. MapPortAsync and UnmapPortAsync use the gateway, control URL and service type that
 * discovery left behind, add or drop entries in the mapping table, and raise MappingChanged.
 * Dispose starts removals for every recorded mapping without awaiting them.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Serilog;
using LorroNex.Client.Services;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// 端口映射实现 - 支持 UPnP 和 NAT-PMP
/// </summary>
public class PortMapper : IPortMapper, IDisposable
{
    private readonly ILogger _logger;
    /// <summary>
    /// Holds the mappings this instance created, keyed as "externalPort/protocol", e.g.
    /// "50000/UDP". The key uses default ordinal string comparison, so "UDP" and "udp" are separate
    /// entries.
    /// </summary>
    private readonly Dictionary<string, PortMappingInfo> _mappings = new();
    private IPEndPoint? _gatewayEndpoint;
    private IPAddress? _externalIp;
    private IPAddress? _localIp;
    private IPAddress? _localIpV6;
    private bool _disposed;
    /// <summary>
    /// Null means discovery has not completed. IsAvailableAsync sets this to true or false on every
    /// path, so a non-null value also marks discovery as done.
    /// </summary>
    private bool? _upnpAvailable;
    /// <summary>
    /// Stays null when UPnP succeeds, because NAT-PMP is only probed after UPnP fails.
    /// </summary>
    private bool? _natPmpAvailable;
    /// <summary>
    /// Holds the LOCATION header of the first usable SSDP reply. GetUpnpControlUrlAsync reads the
    /// device description from it; without it, the fixed fallback control URLs are used.
    /// </summary>
    private string? _upnpLocation;
    /// <summary>
    /// Holds the control URL that answered GetExternalIPAddress; it is reused for AddPortMapping
    /// and DeletePortMapping.
    /// </summary>
    private string? _upnpControlUrl;
    /// <summary>
    /// Switched to WANPPPConnection when only that service answers. The map and unmap requests
    /// rewrite the WANIPConnection namespace in their SOAP templates with this value.
    /// </summary>
    private string _upnpServiceType = "WANIPConnection";

    public event EventHandler<PortMappingEventArgs>? MappingChanged;

    public PortMapper()
    {
        _logger = Log.ForContext<PortMapper>();
    }

    /// <summary>
    /// 检查端口映射协议是否可用
    /// </summary>
    public async Task<bool> IsAvailableAsync()
    {
        // Once a check has completed, the cached result is returned. Later calls do not retry,
        // even after a cached failure.
        if (_upnpAvailable.HasValue) return _upnpAvailable.Value || (_natPmpAvailable ?? false);

        try
        {
            // 发现本地 IP
            _localIp = await DiscoverLocalIpAsync();
            // Without a local IPv4 address, discovery stops here and both methods are cached as
            // unavailable.
            if (_localIp == null)
            {
                _upnpAvailable = false;
                _natPmpAvailable = false;
                return false;
            }

            // 发现网关
            var gateway = await DiscoverGatewayAsync();
            if (gateway == null)
            {
                _upnpAvailable = false;
                _natPmpAvailable = false;
                return false;
            }

            // The port here is not used; the map and unmap helpers read only Address and use their
            // own ports.
            _gatewayEndpoint = new IPEndPoint(gateway, 0);

            // 尝试 UPnP 发现
            _upnpAvailable = await TryUpnpDiscoveryAsync(gateway);

            // 尝试 NAT-PMP 发现
            if (!_upnpAvailable.Value)
            {
                // NAT-PMP is probed only when UPnP failed, so when UPnP works this flag stays null
                // and GetValueOrDefault below treats it as false.
                _natPmpAvailable = await TryNatPmpDiscoveryAsync(gateway);
            }

            var available = _upnpAvailable.Value || _natPmpAvailable.GetValueOrDefault();
            _logger.Information("Port mapper availability: UPnP={Upnp}, NAT-PMP={NatPmp}, Available={Available}",
                _upnpAvailable, _natPmpAvailable, available);

            return available;
        }
        catch (Exception ex)
        {
            // Any exception during discovery caches both methods as unavailable, so later calls
            // return false without probing again.
            _logger.Debug(ex, "Port mapper availability check failed");
            _upnpAvailable = false;
            _natPmpAvailable = false;
            return false;
        }
    }

    /// <summary>
    /// 请求端口映射
    /// </summary>
    public async Task<bool> MapPortAsync(int internalPort, int externalPort, string protocol = "UDP", string description = "LorroNex")
    {
        // Refreshes the address fields directly. The return value is ignored because an IPv6-only
        // host leaves _localIp null but may set _localIpV6.
        if (_localIp == null && _localIpV6 == null)
        {
            await DiscoverLocalIpAsync();
            if (_localIp == null && _localIpV6 == null)
            {
                return false;
            }
        }

        // Runs discovery lazily on first use. Its boolean result is not needed because the flags
        // it caches are checked below.
        if (_upnpAvailable == null)
        {
            await IsAvailableAsync();
        }

        // IPv4 is preferred; the IPv6 address is used only when no IPv4 address was found.
        var localIp = _localIp ?? _localIpV6;
        if (localIp == null) return false;

        // 尝试 UPnP
        if (_upnpAvailable == true)
        {
            // The chosen local address becomes NewInternalClient in the AddPortMapping request, so
            // the router forwards traffic to this host.
            var success = await UpnpMapPortAsync(internalPort, externalPort, protocol, localIp.ToString(), description);
            if (success)
            {
                AddMapping(internalPort, externalPort, protocol, description, PortMappingMethod.Upnp);
                return true;
            }
        }

        // 尝试 NAT-PMP
        if (_natPmpAvailable == true)
        {
            // _natPmpAvailable is only set when UPnP discovery failed, so a failed UPnP mapping
            // does not fall through to NAT-PMP. This branch serves gateways that answered only
            // NAT-PMP.
            var success = await NatPmpMapPortAsync(internalPort, externalPort, protocol);
            if (success)
            {
                AddMapping(internalPort, externalPort, protocol, description, PortMappingMethod.NatPmp);
                return true;
            }
        }

        _logger.Warning("Failed to map port {ExternalPort}/{Protocol} - no available method", externalPort, protocol);
        return false;
    }

    /// <summary>
    /// 取消端口映射
    /// </summary>
    public async Task<bool> UnmapPortAsync(int externalPort, string protocol = "UDP")
    {
        // Must be built exactly as in AddMapping, including the protocol's casing, or the lookup
        // misses.
        var key = $"{externalPort}/{protocol}";
        if (!_mappings.TryGetValue(key, out var mapping))
        {
            // Unknown mappings count as removed, so a repeated call, or a call for a port this
            // instance never mapped, sends nothing and returns true.
            return true; // 映射不存在
        }

        // Removal goes back through the same protocol that created the mapping. The default arm
        // covers any other method value and just drops the entry.
        var success = mapping.Method switch
        {
            PortMappingMethod.Upnp => await UpnpUnmapPortAsync(externalPort, protocol),
            PortMappingMethod.NatPmp => await NatPmpUnmapPortAsync(externalPort, protocol),
            _ => true
        };

        // On failure the entry stays in the table so the caller can retry. The entry must still be
        // present while NatPmpUnmapPortAsync runs, because that method reads the internal port
        // from it.
        if (success)
        {
            _mappings.Remove(key);
            MappingChanged?.Invoke(this, new PortMappingEventArgs
            {
                ExternalPort = externalPort,
                Protocol = protocol,
                Mapped = false,
                Method = mapping.Method
            });
        }

        return success;
    }

    /// <summary>
    /// 获取当前映射
    /// </summary>
    public PortMappingInfo? GetMapping(int externalPort, string protocol = "UDP")
    {
        var key = $"{externalPort}/{protocol}";
        return _mappings.TryGetValue(key, out var mapping) ? mapping : null;
    }

    private void AddMapping(int internalPort, int externalPort, string protocol, string description, PortMappingMethod method)
    {
        // A second mapping for the same external port and protocol replaces the first one in the
        // table and raises another Mapped event.
        var key = $"{externalPort}/{protocol}";
        var mapping = new PortMappingInfo
        {
            InternalPort = internalPort,
            ExternalPort = externalPort,
            Protocol = protocol,
            InternalIp = _localIp?.ToString() ?? string.Empty,
            ExternalIp = _externalIp?.ToString() ?? string.Empty,
            Description = description,
            CreatedAt = DateTime.UtcNow,
            Method = method
        };

        _mappings[key] = mapping;
        // Handlers are invoked synchronously, before this method logs and returns.
        MappingChanged?.Invoke(this, new PortMappingEventArgs
        {
            ExternalPort = externalPort,
            Protocol = protocol,
            Mapped = true,
            Method = method
        });

        _logger.Information("Port mapping added: {ExternalPort}/{Protocol} -> {InternalIp}:{InternalPort} via {Method}",
            externalPort, protocol, mapping.InternalIp, internalPort, method);
    }

    #region 发现方法

    /// <summary>
    /// 发现本地 IP
    /// </summary>
    private async Task<IPAddress?> DiscoverLocalIpAsync()
    {
        // Detect IPv4
        try
        {
            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Connecting a UDP socket sends no packet. It only makes the OS choose the route and
            // local address it would use to reach that public address, which is then read back
            // from LocalEndPoint.
            await socket.ConnectAsync(new IPEndPoint(IPAddress.Parse("8.8.8.8"), 53));
            var endpoint = socket.LocalEndPoint as IPEndPoint;
            _localIp = endpoint?.Address;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[PortMapper] Failed to detect local IPv4 address");
        }

        // Detect IPv6
        try
        {
            using var socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
            await socket.ConnectAsync(new IPEndPoint(IPAddress.Parse("2001:4860:4860::8888"), 53));
            var endpoint = socket.LocalEndPoint as IPEndPoint;
            // Loopback and link-local results are skipped, so _localIpV6 keeps its previous value,
            // or null, unless a routable IPv6 source address is found.
            if (endpoint?.Address != null && !endpoint.Address.Equals(IPAddress.IPv6Loopback) &&
                !endpoint.Address.IsIPv6LinkLocal)
            {
                _localIpV6 = endpoint.Address;
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[PortMapper] Failed to detect local IPv6 address");
        }

        // Only the IPv4 result is returned; the IPv6 result is visible only through _localIpV6.
        return _localIp;
    }

    /// <summary>
    /// 发现网关
    /// </summary>
    private async Task<IPAddress?> DiscoverGatewayAsync()
    {
        // 尝试 SSDP 发现
        try
        {
            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.Bind(new IPEndPoint(IPAddress.Any, 0));
            socket.EnableBroadcast = true;

            // 发送 SSDP 搜索
            var ssdpRequest = BuildSsdpSearchMessage();
            var data = Encoding.UTF8.GetBytes(ssdpRequest);
            var ssdpEndpoint = new IPEndPoint(IPAddress.Parse("239.255.255.250"), 1900);
            await socket.SendToAsync(new ArraySegment<byte>(data), ssdpEndpoint);

            // 接收响应
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
            var buffer = new byte[4096];
            // Each reply is parsed on its own. A reply without a LOCATION header, or whose
            // LOCATION host is a name rather than an IP literal, is skipped, and listening
            // continues until the token expires.
            while (!cts.Token.IsCancellationRequested)
            {
                try
                {
                    // WaitAsync bounds every receive by the shared 3-second token, so the whole
                    // search takes about 3 seconds at most. Expiry surfaces as
                    // OperationCanceledException and ends the loop.
                    var result = await socket.ReceiveFromAsync(new ArraySegment<byte>(buffer),
                        ssdpEndpoint).WaitAsync(cts.Token);
                    var response = Encoding.UTF8.GetString(buffer, 0, result.ReceivedBytes);

                    var locationMatch = ExtractHeaderValue(response, "LOCATION");
                    if (!string.IsNullOrEmpty(locationMatch))
                    {
                        var ip = ExtractIpFromUrl(locationMatch);
                        if (ip != null)
                        {
                            // Saved for GetUpnpControlUrlAsync. The first usable reply wins and
                            // later replies are not read.
                            _upnpLocation = locationMatch;
                            _logger.Debug("Discovered UPnP gateway at {Gateway}", ip);
                            return ip;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    break;
                }
                catch (Exception ex)
                {
                    _logger.Debug(ex, "[PortMapper] Error processing SSDP response");
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "SSDP discovery failed");
        }

        // 回退: 尝试 .1 结尾的地址
        return await GuessGatewayAsync();
    }

    /// <summary>
    /// 猜测网关地址
    /// </summary>
    private async Task<IPAddress?> GuessGatewayAsync()
    {
        // The guess is built from the IPv4 address, so without one there is no gateway.
        if (_localIp == null) return null;

        try
        {
            var bytes = _localIp.GetAddressBytes();
            bytes[3] = 1;
            var gateway = new IPAddress(bytes);

            // Prefer ICMP ping for reachability check
            var icmpResult = await IcmpEchoProbe.SendAsync(gateway.ToString(), 1000).ConfigureAwait(false);
            // The guessed address is returned only when IcmpEchoProbe reports success; otherwise
            // discovery ends with no gateway.
            if (icmpResult.Success)
            {
                _logger.Debug("Guessed gateway at {Gateway}", gateway);
                return gateway;
            }
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[PortMapper] Gateway guess failed");
        }

        return null;
    }

    private string BuildSsdpSearchMessage()
    {
        // Searches for InternetGatewayDevice:1 only. MX: 3 lets devices delay their reply by up to
        // 3 seconds, which matches the receive window in DiscoverGatewayAsync.
        return "M-SEARCH * HTTP/1.1\r\n" +
               "HOST: 239.255.255.250:1900\r\n" +
               "ST: urn:schemas-upnp-org:device:InternetGatewayDevice:1\r\n" +
               "MAN: \"ssdp:discover\"\r\n" +
               "MX: 3\r\n\r\n";
    }

    private string? ExtractHeaderValue(string response, string headerName)
    {
        var lines = response.Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        foreach (var line in lines)
        {
            if (line.StartsWith(headerName, StringComparison.OrdinalIgnoreCase))
            {
                var colonIndex = line.IndexOf(':');
                if (colonIndex > 0)
                {
                    return line.Substring(colonIndex + 1).Trim();
                }
            }
        }
        return null;
    }

    private IPAddress? ExtractIpFromUrl(string url)
    {
        try
        {
            var uri = new Uri(url);
            // Host names fail TryParse, so a LOCATION that uses a DNS name is not accepted as a
            // gateway. A malformed URL makes the Uri constructor throw, which also yields null.
            return IPAddress.TryParse(uri.Host, out var ip) ? ip : null;
        }
        catch
        {
            return null;
        }
    }

    #endregion

    #region UPnP 实现

    /// <summary>
    /// 尝试 UPnP 发现
    /// </summary>
    private async Task<bool> TryUpnpDiscoveryAsync(IPAddress gateway)
    {
        try
        {
            // 获取外部 IP
            using var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };
            // Prefers the control URL from the device description and otherwise falls back to a
            // fixed path on port 49152.
            var url = await GetUpnpControlUrlAsync(httpClient, "WANIPConnection") ?? $"http://{gateway}:49152/upnp/control/WANIPConn1";

            var soapBody = BuildUpnpGetExternalIpSoap();
            var content = new StringContent(soapBody, Encoding.UTF8, "text/xml");
            // The SOAPAction header names the service and action and must agree with the namespace
            // in the body.
            content.Headers.Add("SOAPAction", "\"urn:schemas-upnp-org:service:WANIPConnection:1#GetExternalIPAddress\"");

            var response = await httpClient.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var xmlResponse = await response.Content.ReadAsStringAsync();
                // Success needs both a 2xx status and a parseable NewExternalIPAddress; only then
                // is the URL remembered for later mapping calls.
                var externalIp = ExtractExternalIpFromSoap(xmlResponse);
                if (externalIp != null)
                {
                    _externalIp = externalIp;
                    _upnpControlUrl = url;
                    return true;
                }
            }

            // 尝试备用 URL
            url = await GetUpnpControlUrlAsync(httpClient, "WANPPPConnection") ?? $"http://{gateway}:49152/upnp/control/WANPPPConn1";
            // Reuses the same GetExternalIPAddress body with its namespace switched to
            // WANPPPConnection.
            content = new StringContent(soapBody.Replace("WANIPConnection:1", "WANPPPConnection:1"), Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", "\"urn:schemas-upnp-org:service:WANPPPConnection:1#GetExternalIPAddress\"");

            response = await httpClient.PostAsync(url, content);
            if (response.IsSuccessStatusCode)
            {
                var xmlResponse = await response.Content.ReadAsStringAsync();
                var externalIp = ExtractExternalIpFromSoap(xmlResponse);
                if (externalIp != null)
                {
                    _externalIp = externalIp;
                    _upnpControlUrl = url;
                    // Recorded so that UpnpMapPortAsync and UpnpUnmapPortAsync switch their
                    // templates and SOAPAction to the PPP service.
                    _upnpServiceType = "WANPPPConnection";
                    return true;
                }
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "UPnP discovery failed for gateway {Gateway}", gateway);
            return false;
        }
    }

    /// <summary>
    /// UPnP 端口映射
    /// </summary>
    private async Task<bool> UpnpMapPortAsync(int internalPort, int externalPort, string protocol,
        string internalIp, string description)
    {
        // Needs the gateway address found by IsAvailableAsync; without discovery the call fails at
        // once.
        if (_gatewayEndpoint == null) return false;

        try
        {
            var gatewayIp = _gatewayEndpoint.Address;
            using var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            // After successful UPnP discovery _upnpControlUrl is set on both success paths, so the
            // fixed path is used only if discovery never stored one.
            var url = _upnpControlUrl ?? $"http://{gatewayIp}:49152/upnp/control/WANIPConn1";

            // The template is written for WANIPConnection. The Replace switches its namespace to
            // the service type found during discovery, e.g. service:WANPPPConnection:1.
            var soapBody = BuildUpnpAddPortMappingSoap(internalPort, externalPort, protocol, internalIp, description)
                .Replace("service:WANIPConnection:1", $"service:{_upnpServiceType}:1");
            var content = new StringContent(soapBody, Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", $"\"urn:schemas-upnp-org:service:{_upnpServiceType}:1#AddPortMapping\"");

            var response = await httpClient.PostAsync(url, content);

            // Only the HTTP status is checked; any 2xx response counts as a created mapping.
            if (response.IsSuccessStatusCode)
            {
                _logger.Information("UPnP port mapping created: {ExternalPort}/{Protocol} -> {InternalIp}:{InternalPort}",
                    externalPort, protocol, internalIp, internalPort);
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "UPnP port mapping failed for {ExternalPort}/{Protocol}", externalPort, protocol);
            return false;
        }
    }

    /// <summary>
    /// UPnP 取消端口映射
    /// </summary>
    private async Task<bool> UpnpUnmapPortAsync(int externalPort, string protocol)
    {
        if (_gatewayEndpoint == null) return false;

        try
        {
            var gatewayIp = _gatewayEndpoint.Address;
            using var httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
            var url = _upnpControlUrl ?? $"http://{gatewayIp}:49152/upnp/control/WANIPConn1";

            var soapBody = BuildUpnpDeletePortMappingSoap(externalPort, protocol)
                .Replace("service:WANIPConnection:1", $"service:{_upnpServiceType}:1");
            var content = new StringContent(soapBody, Encoding.UTF8, "text/xml");
            content.Headers.Add("SOAPAction", $"\"urn:schemas-upnp-org:service:{_upnpServiceType}:1#DeletePortMapping\"");

            var response = await httpClient.PostAsync(url, content);

            _logger.Information("UPnP port mapping removed: {ExternalPort}/{Protocol}, Success={Success}",
                externalPort, protocol, response.IsSuccessStatusCode);

            // The result depends only on the HTTP status. UnmapPortAsync keeps the table entry
            // when this is false.
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "UPnP port unmapping failed for {ExternalPort}/{Protocol}", externalPort, protocol);
            return false;
        }
    }

    private async Task<string?> GetUpnpControlUrlAsync(HttpClient httpClient, string serviceType)
    {
        // Without an SSDP LOCATION there is no description to read, so callers fall back to fixed
        // URLs.
        if (_upnpLocation == null) return null;

        try
        {
            // The description is downloaded on every call, so TryUpnpDiscoveryAsync may fetch it
            // twice, once per service type.
            var descriptionXml = await httpClient.GetStringAsync(_upnpLocation);
            // Uses text search rather than XML parsing. It finds the service type, then takes the
            // first <controlURL> after it in the document.
            var typeIndex = descriptionXml.IndexOf($"urn:schemas-upnp-org:service:{serviceType}:1", StringComparison.OrdinalIgnoreCase);
            if (typeIndex < 0) return null;

            const string startTag = "<controlURL>";
            var startIndex = descriptionXml.IndexOf(startTag, typeIndex, StringComparison.OrdinalIgnoreCase);
            if (startIndex < 0) return null;

            startIndex += startTag.Length;
            var endIndex = descriptionXml.IndexOf("</controlURL>", startIndex, StringComparison.OrdinalIgnoreCase);
            if (endIndex < 0) return null;

            return new Uri(new Uri(_upnpLocation), descriptionXml[startIndex..endIndex].Trim()).ToString();
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "[PortMapper] Failed to read UPnP device description");
            return null;
        }
    }

    private string BuildUpnpGetExternalIpSoap()
    {
        return @"<?xml version=""1.0""?>
<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/"" s:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">
  <s:Body>
    <u:GetExternalIPAddress xmlns:u=""urn:schemas-upnp-org:service:WANIPConnection:1"">
    </u:GetExternalIPAddress>
  </s:Body>
</s:Envelope>
";
    }

    private string BuildUpnpAddPortMappingSoap(int internalPort, int externalPort, string protocol, string internalIp, string description)
    {
        // In UPnP IGD, a NewLeaseDuration of 0 requests a mapping with no expiry, and an empty
        // NewRemoteHost matches any remote host.
        return $@"<?xml version=""1.0""?>
<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/"" s:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">
  <s:Body>
    <u:AddPortMapping xmlns:u=""urn:schemas-upnp-org:service:WANIPConnection:1"">
      <NewRemoteHost></NewRemoteHost>
      <NewExternalPort>{externalPort}</NewExternalPort>
      <NewProtocol>{protocol}</NewProtocol>
      <NewInternalPort>{internalPort}</NewInternalPort>
      <NewInternalClient>{internalIp}</NewInternalClient>
      <NewEnabled>1</NewEnabled>
      <NewPortMappingDescription>{description}</NewPortMappingDescription>
      <NewLeaseDuration>0</NewLeaseDuration>
    </u:AddPortMapping>
  </s:Body>
</s:Envelope>
";
    }

    private string BuildUpnpDeletePortMappingSoap(int externalPort, string protocol)
    {
        return $@"<?xml version=""1.0""?>
<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/"" s:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">
  <s:Body>
    <u:DeletePortMapping xmlns:u=""urn:schemas-upnp-org:service:WANIPConnection:1"">
      <NewRemoteHost></NewRemoteHost>
      <NewExternalPort>{externalPort}</NewExternalPort>
      <NewProtocol>{protocol}</NewProtocol>
    </u:DeletePortMapping>
  </s:Body>
</s:Envelope>
";
    }

    private IPAddress? ExtractExternalIpFromSoap(string soapResponse)
    {
        // 简单解析 NewExternalIPAddress
        var startTag = "<NewExternalIPAddress>";
        var endTag = "</NewExternalIPAddress>";
        var startIndex = soapResponse.IndexOf(startTag, StringComparison.OrdinalIgnoreCase);
        if (startIndex < 0) return null;

        startIndex += startTag.Length;
        var endIndex = soapResponse.IndexOf(endTag, startIndex, StringComparison.OrdinalIgnoreCase);
        if (endIndex < 0) return null;

        // The text between the tags is trimmed and must parse as an IP address. Otherwise null is
        // returned, and discovery treats that service as failed.
        var ipStr = soapResponse[startIndex..endIndex].Trim();
        return IPAddress.TryParse(ipStr, out var ip) ? ip : null;
    }

    #endregion

    #region NAT-PMP 实现

    /// <summary>
    /// 尝试 NAT-PMP 发现
    /// </summary>
    private async Task<bool> TryNatPmpDiscoveryAsync(IPAddress gateway)
    {
        try
        {
            using var udp = new UdpClient();
            udp.Client.ReceiveTimeout = 3000;

            // 发送外部地址请求
            var request = new byte[12];
            // Only the first two bytes carry the request (version 0, opcode 0); the rest of the
            // 12-byte buffer stays zero.
            request[0] = 0; // Version 0
            request[1] = 0; // OpCode 0 (External Address Request)

            var endpoint = new IPEndPoint(gateway, 5351); // NAT-PMP port
            await udp.SendAsync(request, request.Length, endpoint);

            // 等待响应
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
            // The receive is bounded by the 3-second token. Expiry throws and is caught below as a
            // failed probe.
            var result = await udp.ReceiveAsync().WaitAsync(cts.Token);

            // 解析响应
            if (result.Buffer.Length >= 12 && result.Buffer[0] == 0 && result.Buffer[1] == 128)
            {
                // Reached only for a version-0 reply with opcode 128, the external-address
                // response. The public IPv4 address is read from bytes 8 to 11.
                var ipBytes = new byte[4];
                Buffer.BlockCopy(result.Buffer, 8, ipBytes, 0, 4);
                _externalIp = new IPAddress(ipBytes);
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "NAT-PMP discovery failed for gateway {Gateway}", gateway);
            return false;
        }
    }

    /// <summary>
    /// NAT-PMP 端口映射
    /// </summary>
    private async Task<bool> NatPmpMapPortAsync(int internalPort, int externalPort, string protocol)
    {
        if (_gatewayEndpoint == null) return false;

        try
        {
            var gatewayIp = _gatewayEndpoint.Address;
            using var udp = new UdpClient();
            udp.Client.ReceiveTimeout = 3000;

            // Opcode 1 maps UDP and opcode 2 maps TCP. Any protocol string other than TCP, in any
            // casing, is sent as UDP.
            var opCode = protocol.Equals("TCP", StringComparison.OrdinalIgnoreCase) ? (byte)2 : (byte)1;

            // 构建 NAT-PMP 请求
            var request = new byte[12];
            request[0] = 0; // Version
            request[1] = opCode; // OpCode
            request[2] = 0; // Reserved
            request[3] = 0; // Reserved
            // Ports are written big-endian, high byte first. For example, 50000 (0xC350) becomes
            // bytes 195 and 80.
            request[4] = (byte)(internalPort >> 8); // Internal Port High
            request[5] = (byte)(internalPort); // Internal Port Low
            request[6] = (byte)(externalPort >> 8); // External Port High
            request[7] = (byte)(externalPort); // External Port Low
            request[8] = 0; // Lifetime
            request[9] = 0;
            // Bytes 8 to 11 hold the requested lifetime in seconds, big-endian: 0,0,30,0 is 30 ×
            // 256 = 7680 seconds.
            request[10] = 30;
            request[11] = 0;

            var endpoint = new IPEndPoint(gatewayIp, 5351);
            await udp.SendAsync(request, request.Length, endpoint);

            // 等待响应
            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(3));
            var result = await udp.ReceiveAsync().WaitAsync(cts.Token);

            // 解析响应
            if (result.Buffer.Length >= 16 && result.Buffer[1] == opCode + 128 &&
                result.Buffer[2] == 0 && result.Buffer[3] == 0)
            {
                // Accepted when the reply is at least 16 bytes long, echoes the opcode plus 128,
                // and carries result code 0 in bytes 2 and 3. The ports and lifetime in the reply
                // are not read.
                _logger.Information("NAT-PMP port mapping created: {ExternalPort}/{Protocol} -> {InternalPort}",
                    externalPort, protocol, internalPort);
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "NAT-PMP port mapping failed for {ExternalPort}/{Protocol}", externalPort, protocol);
            return false;
        }
    }

    /// <summary>
    /// NAT-PMP 取消端口映射
    /// </summary>
    private async Task<bool> NatPmpUnmapPortAsync(int externalPort, string protocol)
    {
        if (_gatewayEndpoint == null) return false;

        try
        {
            var gatewayIp = _gatewayEndpoint.Address;
            using var udp = new UdpClient();
            udp.Client.ReceiveTimeout = 3000;

            var opCode = protocol.Equals("TCP", StringComparison.OrdinalIgnoreCase) ? (byte)2 : (byte)1;

            // 构建取消请求（Lifetime = 0）
            var request = new byte[12];
            request[0] = 0; // Version
            request[1] = opCode; // OpCode
            request[2] = 0;
            request[3] = 0;
            // Reads the internal port from the mapping table, which still holds the entry because
            // UnmapPortAsync removes it only after this method returns. An unknown mapping sends
            // port 0.
            var internalPort = GetMapping(externalPort, protocol)?.InternalPort ?? 0;
            request[4] = (byte)(internalPort >> 8); // Internal Port
            request[5] = (byte)(internalPort);
            request[6] = (byte)(externalPort >> 8);
            request[7] = (byte)(externalPort);
            request[8] = 0;
            request[9] = 0;
            // A lifetime of 0 asks the gateway to delete the mapping.
            request[10] = 0; // Lifetime = 0 (cancel)
            request[11] = 0;

            var endpoint = new IPEndPoint(gatewayIp, 5351);
            await udp.SendAsync(request, request.Length, endpoint);

            // Success here means the request was sent; no reply is awaited.
            return true;
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "NAT-PMP port unmapping failed");
            return false;
        }
    }

    #endregion

    public void Dispose()
    {
        // Makes repeated disposal a no-op.
        if (_disposed) return;
        _disposed = true;

        // 清理所有映射
        foreach (var mapping in _mappings.Values.ToList())
        {
            // Iterates over a copy because each unmap removes its entry from _mappings. Each call
            // reads its entry synchronously before its first await, so the gateway requests are
            // started. Dispose does not wait for them, and their results are discarded.
            _ = UnmapPortAsync(mapping.ExternalPort, mapping.Protocol);
        }
        // Clears the table at once. Unmaps still in flight later find their keys gone, and their
        // Remove calls do nothing.
        _mappings.Clear();
    }
}

/// <summary>
/// Payload of MappingChanged. Mapped is true when AddMapping recorded a mapping and false when
/// UnmapPortAsync removed one.
/// </summary>
public class PortMappingEventArgs : EventArgs
{
    public int ExternalPort { get; set; }
    public string Protocol { get; set; } = "UDP";
    public bool Mapped { get; set; }
    public PortMappingMethod Method { get; set; }
}

/// <summary>
/// Snapshot stored by AddMapping. InternalIp is the IPv4 address, empty when none was found, and
/// ExternalIp is the address discovery read from the gateway, empty if none.
/// </summary>
public class PortMappingInfo
{
    public int InternalPort { get; set; }
    public int ExternalPort { get; set; }
    public string Protocol { get; set; } = "UDP";
    public string InternalIp { get; set; } = string.Empty;
    public string ExternalIp { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public DateTime CreatedAt { get; set; }
    public TimeSpan? LeaseDuration { get; set; }
    public PortMappingMethod Method { get; set; }
}
