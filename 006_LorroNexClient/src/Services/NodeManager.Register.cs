using System.Runtime.InteropServices;
using Grpc.Core;
using VersionInfo = LorroNex.Client.Core.Infrastructure.VersionInfo;
using Serilog;
using LorroNex.Client.Exceptions;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using LorroNex.Client.Services.Diagnostics;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// Node Manager implementation
/// </summary>
public partial class NodeManager : INodeManager, IAsyncDisposable
{
/// <summary>
/// Registers this node with the coordination server and saves what the server returns. Only one
/// register or start operation runs at a time, guarded by _operationLock. Exceptions that are not
/// RpcException, such as the timeout, rejection and argument errors thrown below, leave this method
/// unchanged; the finally block still releases the lock.
/// </summary>
public async Task RegisterAsync(string controlServerUrl, string? networkId = null, string? networkCode = null, string? userToken = null)
{
// Normalize the application code primary argument: trim spaces, empty string is treated as null.
            networkId = string.IsNullOrEmpty(networkId) ? null : networkId.Trim();
// Only null or empty inputs become null; any other value is trimmed. The null check below
// therefore runs on the normalized values.
networkCode = string.IsNullOrEmpty(networkCode) ? null : networkCode.Trim();

// At least one of networkId / networkCode is required.
            if (networkId == null && networkCode == null)
            {
                    throw new ArgumentException("必须提供 networkId 或 networkCode");
                }
                // Checked before waiting on the lock, so a disposed manager fails at once instead
                // of after up to 60 seconds.
                if (Volatile.Read(ref _disposed) != 0) throw new ObjectDisposedException(nameof(NodeManager));

                // Register for possible long-time (coordination server might be slow on first start);
                // WaitAsync The timeout is explicitly shortened to avoid false rejections due to lock preemption.
                if (!await _operationLock.WaitAsync(TimeSpan.FromSeconds(60)))
                {
                    // Raised when the lock is not free within 60 seconds. The lock was never taken
                    // here, so this path must not reach the finally block that releases it.
                    throw new InvalidOperationException("另一个注册或启动操作正在进行中，请稍后再试");
                }
                // Set only after the lock is held. The finally block clears it again before
                // releasing the lock, so the flag is never left set after this method exits.
                Volatile.Write(ref _isStarting, true);
                try
                {
                    Log.Information("Starting node registration with networkId={NetworkId}, networkCode={NetworkCode}...", networkId ?? "(null)", networkCode ?? "(null)");

                                        // A failure while clearing leftover identity data is only
                                        // logged. Registration then goes on with whatever the
                                        // config already holds.
                                        try
                    {
                            // This must run before InitializeAsync and GenerateOrLoadKeysAsync, so
                            // that the key step sees the cleared private key and server node id.
                            var preCfg = _configService.Config;

                            // Residue judgment: node Id is empty → leftover identity data is cleared
                            if (string.IsNullOrEmpty(preCfg.Node.Id))
                            {
                                Serilog.Log.Information("[RegisterAsync] missing identity detected (NodeId empty), generating a new identity");
                                // Clear a possible residual public/private key (to prevent accidental push before the identity is regenerated)
                                preCfg.Node.PrivateKey = string.Empty;
                                preCfg.Node.ServerNodeId = string.Empty;
                                // Clear out the old client_key so that we can re-generate when registering and push a new identity with no approval.
                                                                preCfg.Control ??= new Models.Config.ControlPlaneConfig();
                                // With ClientKey emptied, PreviousClientKey in the request below
                                // goes out as an empty string for a node without an id.
                                preCfg.Control.ClientKey = string.Empty;
                                // The cleared fields are saved right away, not held until a later
                                // save.
                                await _configService.SaveConfigAsync(preCfg);
                            }
                        }
                        catch (Exception registerEx)
                        {
                            Serilog.Log.Warning(registerEx, "[RegisterAsync] residue detection exception, continuing registration as no-residue");
                        }

                                        // 1) Initiate the service platform (config file)
                    await InitializeAsync();

                    // 2) Generate/see the key
                    var identity = await _keyManager.GenerateOrLoadKeysAsync();

                    // Wrap with local variable, cooperate with ?. to avoid the AsyncStateMachine NRT analysis approach CS8604 warning
                                        var initialCfg = _configService.Config;
                    // The default machine name is written into the config, and every branch after
                    // a reply saves it.
                    if (string.IsNullOrEmpty(initialCfg.Node.Hostname))
                    {
                        initialCfg.Node.Hostname = Environment.MachineName;
                    }

                    // Extract the Client Version,
                    string clientVersion = VersionInfo.Version;

                    // Create a gRPC client (ordered from the list of control servers)
                                        var initialClient = await _coordinationClientFactory.CreateAndConnectWithFailoverAsync(controlServerUrl);
                    // Hot-swap + Return the replaced client to ensure that the old client channel is actively closed.
                                        await ReplaceCoordinationClientAsync(initialClient);

                    // Send a registration request
                    // NetworkId/NetworkCode may be null at the same time; the server routes from user_profiles.current_network_id 单源决议;
                    // Normalized (already done before the method enters): empty string equals null to avoid being interpreted as "must carry value" by the server.
                    var registerRequest = new RegisterNodeRequest
                    {
                        NetworkId = networkId ?? networkCode,
                        NodeId = identity.NodeId,
                        PublicKey = identity.PublicKey,
                        Hostname = initialCfg.Node.Hostname,
                        // Platform: Go The platform identifier sent by the service is a lowercase canonical string (new version); the old version is an uppercase enumeration (LINUX/WINDOWS/...), and the new server will reject it,
                        // The client is detected at runtime and sent directly: Windows | Linux | macOS.
                        Platform = !string.IsNullOrEmpty(initialCfg.Node.Platform) ? initialCfg.Node.Platform : GetPlatform(),
                        Version = clientVersion,
                        OsName = !string.IsNullOrEmpty(initialCfg.Node.OsName) ? initialCfg.Node.OsName : VersionInfo.GetOsName(),
                        OsVersion = !string.IsNullOrEmpty(initialCfg.Node.OsVersion) ? initialCfg.Node.OsVersion : VersionInfo.GetOsVersion(),
                        ClientVersion = clientVersion,
                        PreviousClientKey = initialCfg.Control.ClientKey ?? string.Empty,
                    };

                    // Submit the subnet route information during registration (if there is any, this is the client's main model to form the interconnection topology between multiple nets, the old implementation does not pass along it)
                                        registerRequest.IsSubnetRouter = CollectSubnetRouterConfig(initialCfg, out var registerSubnetCidrs) && registerSubnetCidrs.Count > 0;
                    // Sent as the config holds it, even when IsSubnetRouter is false.
                    registerRequest.ManagesSubnetRoutes = initialCfg.Network.SubnetRouter.Managed;
                    foreach (var cidr in registerSubnetCidrs)
                    {
                        registerRequest.SubnetCidrs.Add(cidr);
                    }

                    // Protobuf string setters reject null, so the token is assigned only when it
                    // is present. Otherwise the field keeps its empty default.
                    if (!string.IsNullOrEmpty(userToken))
                    {
                        registerRequest.UserToken = userToken;
                    }

                    // Detects the local network and adds it to the registration request so that the server can obtain the client's LAN address and perform the STUN punch-through for this time.
                                        registerRequest.Endpoints.AddRange(await GetLocalEndpointsAsync());

                    // Send a registration request (quit in case of timeout or default call)
                    // Timeout policy: 10s for 30s per attempt causes the first installation of registration request Server slow processing to fail at once,
                                        // The client immediately reports "Registration request timed out" as an error, creating an installation loop;
                                        // 30s per attempt covers the upper bound of the old architecture (Go Privilege seconds to create duties, publish registration messages immediately),
                                        // The Node.js rewrite's registration primitive volume (Create table + allocate IP + Audited + publish message) needs to be covered,
                                        // 3 times the total timeout = 90s, is still shorter than MaxSendMessageLength-derived server-side TaskTimeout (Default 120s),
                                        // Combined with lean retry (2s × attempt number), you can avoid the case where the first registration will always be rejected because of the old architecture speed difference.
                                        const int maxAttempts = 3; // First 1 times + retry 2 times
                                        // Waits grow with the attempt number: 2 s after the first
                                        // failure and 4 s after the second. With 30 s per call,
                                        // the worst case is about 30 + 2 + 30 + 4 + 30 = 96 s.
                                        var retryDelay = TimeSpan.FromSeconds(2);
                    RegisterNodeResponse? response = null;
                    // Each failure either retries or throws. On the third attempt, Unavailable and
                    // DeadlineExceeded no longer match the filters below and reach the general
                    // RpcException handler further down.
                    for (int attempt = 1; attempt <= maxAttempts; attempt++)
                    {
                        try
                        {
                            // Every attempt gets its own new 30-second budget, so one slow call
                            // does not shorten the next.
                            using var callCts = new CancellationTokenSource(TimeSpan.FromSeconds(30));
                            response = await _coordinationClient.RegisterNodeAsync(registerRequest, callCts.Token);
                            // The loop ends here on the first reply, whatever that reply contains.
                            // Success is checked after the loop.
                            break; // be successful
                        }
                        catch (OperationCanceledException)
                        {
                            // gRPC Timeout (DeadlineExceeded is also canceled through CTS)
                                                        if (attempt == maxAttempts)
                                throw new LorroNex.Client.Exceptions.TimeoutException($"注册请求超时（已重试 {maxAttempts} 次），请检查网络连接后重试");
                            // This path runs only on attempts 1 and 2, because attempt 3 throws
                            // TimeoutException above. That exception is not an RpcException, so
                            // the handlers below do not catch it.
                            Log.Warning("Registration request timed out, retry {Attempt}/{Max}...", attempt, maxAttempts);
                            // This wait takes no cancellation token, so disposal during the wait
                            // does not cut it short.
                            await Task.Delay(retryDelay * attempt);
                        }
                        catch (RpcException ex) when (ex.StatusCode == StatusCode.Unavailable && attempt < maxAttempts)
                        {
                            // Server Unavailable (connection/service down) retry
                            Log.Warning("Server unavailable, retry {Attempt}/{Max}...", attempt, maxAttempts);
                            await Task.Delay(retryDelay * attempt);
                        }
                        catch (RpcException ex) when (ex.StatusCode == StatusCode.DeadlineExceeded && attempt < maxAttempts)
                        {
                            // The coordination server's server-side timeout (TaskTimeout interceptor) kills the RPC half-way through the registration request,
                                                        // Immediately throws DeadlineExceeded before the response is returned. This is fundamentally the same as
                                                        // The client-side OperationCanceledException timeout belongs to the exact same situation (server-side database writing process is slightly slower than the client-side expectation time),
                                                        // StatusCode.DeadlineExceeded (4) does not belong to truly final errors (parameter/authentication/registration rejection, etc.), so move on directly as if it Unavailable Also retry,
                                                        // Prevent an RPC from being interrupted, stopped by the gap caused by a temporary miss on the server side, creating the registration "must succeed the second time" installation loop (see TaskTimeout interceptor background).
                                                        Log.Warning("Registration deadline exceeded (server-side), retry {Attempt}/{Max}...", attempt, maxAttempts);
                            await Task.Delay(retryDelay * attempt);
                        }
                    }

                    // Every failed attempt either retries or throws, so this is reached only if
                    // the call returned null.
                    if (response == null)
                    {
                        throw new InvalidOperationException("注册失败：未收到服务端响应");
                    }

                    // An explicit rejection throws RegistrationRejectedException. It skips the
                    // RpcException handlers below and carries errorCode so callers can branch on
                    // it.
                    if (!response.Success)
                    {
                        // Service uses ErrorCode + 消息 to tell client what the reject has happened, those should no longer be handled by alert 失败(such as an appointed AuthFailure/NodeDisabled),
                                                // Distinguish between license-like rejected errors, client jumps to the license page and notifies the admin to import .lic; other(invalid_argument/node_not_found/
                                                // Account_approved_cannot_rejoin Etc.) 以 RegistrationRejectedException Explicit throws out Rpc wrapping again.
                                                var errorCode = response.ErrorInfo?.Code.ToString() ?? "Unknown";
                        // Both values fall back to placeholder text when ErrorInfo is missing, so
                        // the log and the exception always have text.
                        var errorMessage = response.ErrorInfo?.Message ?? "服务端未返回具体错误信息";

                        Log.Error("Registration failed: server returned Success=false. Code={Code}, Message={Message}", errorCode, errorMessage);

                        // A licence-type rejection gets a message telling the admin to import a
                        // licence. Every other code shows the server's own code and message.
                        throw new RegistrationRejectedException(
                            IsLicenseRejection(errorCode, errorMessage)
                                ? "服务端未导入许可证：请管理员在服务器「系统管理 → 许可证管理」导入 .lic 文件（免费版可在 license-portal.example 领取）"
                                : $"注册被服务端拒绝（{errorCode}）：{errorMessage}",
                            errorCode);
                    }

                    // Registration accepted by the server — any previous suppression (entered when this node was
                    // deleted) no longer applies, so auto re-registration is possible again.
                    Volatile.Write(ref _suppressAutoReRegister, 0);
                    // 4) Update the status and configuration
                    SetStatus(response.Status switch
                    {
                        LorroNex.Coordination.V1.NodeStatus.Pending => Models.NodeStatus.Pending,
                        LorroNex.Coordination.V1.NodeStatus.Authorized => Models.NodeStatus.Authorized,
                        LorroNex.Coordination.V1.NodeStatus.Rejected => Models.NodeStatus.Rejected,
                        _ => Models.NodeStatus.Offline
                    });

                    // Merge the control-plane endpoint list pushed by the server.
                    if (ControlPlaneEndpointMerge.Apply(initialCfg.Control, response.ControlServers))
                    {
                        // Logged only when the merge reports a change.
                        Log.Information(
                            "[Failover] 控制面入口清单已更新（服务端下发 {Pushed} 条，合并后共 {Total} 条）: {Urls}",
                            response.ControlServers.Count,
                            initialCfg.Control.Servers.Count,
                            string.Join(", ", initialCfg.Control.Servers.Select(s => s.Url)));
                    }

                    // Status is read back after SetStatus. Any server status other than Pending or
                    // Rejected, including the Offline fallback, takes the full branch at the
                    // bottom.
                    if (Status == Models.NodeStatus.Pending)
                    {
                        Log.Information("Node registered but pending approval. Virtual IP: {VirtualIp}. Waiting for authorization...",
                            response.VirtualIp);

                        // Marks when the pending registration began. The authorized branch resets
                        // this to DateTime.MinValue.
                        _pendingApprovalRegisteredUtc = DateTime.UtcNow;

                        initialCfg.Control.ServerUrl = controlServerUrl;
                        initialCfg.Control.OriginalServerDomain = ExtractDomainFromUrl(controlServerUrl);
                        initialCfg.Control.NodeToken = response.NodeToken;
                        initialCfg.Control.RefreshToken = response.RefreshToken;
                        initialCfg.Control.TokenExpiresAt = response.TokenExpiresAt?.ToDateTime();
                        // An empty ClientKey in the reply leaves the stored key as it is, so a
                        // reply without a key never blanks it.
                        if (!string.IsNullOrEmpty(response.ClientKey))
                        {
                            initialCfg.Control.ClientKey = response.ClientKey;
                        }
                        // The server's NetworkId wins. The fallback is only the caller's
                        // networkId, never networkCode, and the result is an empty string if both
                        // are missing.
                        initialCfg.Network.NetworkId = !string.IsNullOrEmpty(response.NetworkId) ? response.NetworkId : networkId ?? string.Empty;
                        initialCfg.Network.VirtualIp = response.VirtualIp;
                        initialCfg.Network.Cidr = response.NetworkCidr;
                        // IPv6 dual-stack address (script section 16.7): server has been assigned even if you are pending approval, you want it back after OTA restart IPv6
                                                initialCfg.Network.VirtualIpv6 = response.VirtualIpv6;
                        initialCfg.Network.CidrV6 = response.NetworkCidrV6;
                        initialCfg.Network.Ipv6Enabled = response.Ipv6Supported;
                        initialCfg.Network.NetworkName = response.NetworkName;
                        // Prefers the code over the id, which is the reverse of the NetworkId
                        // field sent in the request.
                        initialCfg.Network.LastNetworkCode = networkCode ?? networkId ?? string.Empty;
                        if (!string.IsNullOrEmpty(response.ServerNodeId))
                        {
                            // An empty ServerNodeId in the reply leaves the stored one in place.
                            initialCfg.Node.ServerNodeId = response.ServerNodeId;
                        }
                        // MagicDNS part that is also pending at the ApplyMagicDnsConfig configuration:
                        // Without this step, after OTA restarts the MagicDNS configuration will be cold-read from the client's old configuration, preventing resolution by friendly domain name before approval is granted.
                                                ApplyMagicDnsConfig(initialCfg, response.MagicDnsConfig);

                        // The config is saved first. Then the same token is given to the live
                        // client, so the file and the running connection carry one token.
                        await _configService.SaveConfigAsync(initialCfg);
                        // Again synchronize the settled NodeToken to the current gRPC Client:
                        // Pending's RegisterNode response also returns a long-lived token (when reviewed through the pending queue,
                                                // To be granted eligibility), if not synchronized, subsequent StartCoreAsync reads will be line The cold reloaded Token will be overwritten with the empty value just written back,
                                                // So that the online push identity of the coordination stream is still the token before registration, an auth error will be reported immediately after review (sec-3 IDOR check).
                                                if (_coordinationClient != null && !string.IsNullOrEmpty(response.NodeToken))
                        {
                            // Skipped when the reply has no token. The client then keeps whatever
                            // token it had before.
                            _coordinationClient.SetNodeToken(response.NodeToken);
                        }
                                            }
                    else if (Status == Models.NodeStatus.Rejected)
                    {
                        Log.Warning("Node registration rejected by server");
                        // Nothing from the reply is stored here. Tokens, addresses and keys keep
                        // their earlier values, and only earlier changes such as the hostname are
                        // saved.
                        await _configService.SaveConfigAsync(initialCfg);
                                            }
                    else
                    {
                        // Apart from applying the virtual addresses and handling relay servers and
                        // startup, this branch stores the same fields as the pending branch.
                        Log.Information("Node registered successfully. Virtual IP: {VirtualIp}, Network CIDR: {NetworkCidr}",
                            response.VirtualIp, response.NetworkCidr);

                        // The registration was successful and all pending backoffs were cleared.
                                                _pendingApprovalRegisteredUtc = DateTime.MinValue;

                        initialCfg.Control.ServerUrl = controlServerUrl;
                        initialCfg.Control.OriginalServerDomain = ExtractDomainFromUrl(controlServerUrl);
                        initialCfg.Control.NodeToken = response.NodeToken;
                        initialCfg.Control.RefreshToken = response.RefreshToken;
                        initialCfg.Control.TokenExpiresAt = response.TokenExpiresAt?.ToDateTime();
                        if (!string.IsNullOrEmpty(response.ClientKey))
                        {
                            initialCfg.Control.ClientKey = response.ClientKey;
                        }
                        initialCfg.Network.NetworkId = !string.IsNullOrEmpty(response.NetworkId) ? response.NetworkId : networkId ?? string.Empty;
                        initialCfg.Network.VirtualIp = response.VirtualIp;
                        initialCfg.Network.Cidr = response.NetworkCidr;
                        initialCfg.Network.VirtualIpv6 = response.VirtualIpv6;
                        initialCfg.Network.CidrV6 = response.NetworkCidrV6;
                        initialCfg.Network.Ipv6Enabled = response.Ipv6Supported;
                        initialCfg.Network.NetworkName = response.NetworkName;
                        initialCfg.Network.LastNetworkCode = networkCode ?? networkId ?? string.Empty;

                        // Logged only when the server assigned an IPv6 address. The fields above
                        // are stored either way, even when empty.
                        if (!string.IsNullOrEmpty(response.VirtualIpv6))
                        {
                            Log.Information("IPv6 address assigned: {VirtualIpv6}, CIDR: {CidrV6}",
                                response.VirtualIpv6, response.NetworkCidrV6);
                        }

                        // the registration virtual address was previously only written to configuration and wg set address has not been applied until restart - now immediately os Apply to avoid confusion during preflight
                                                // AbortIfNoVirtualAddress empty address aborted due to misjudgment.
                                                await EnsureVirtualAddressesAppliedAsync("register");

                        // Persistence server returns the node IDs for the next heartbeat and configuration acquisition.
                        if (!string.IsNullOrEmpty(response.ServerNodeId))
                        {
                            // An empty ServerNodeId keeps the stored value, the same as in the
                            // pending branch.
                            initialCfg.Node.ServerNodeId = response.ServerNodeId;
                        }

                        // The relay list is replaced only when the server sends at least one
                        // entry. An empty list keeps the relays that were already configured.
                        if (response.DerpServers.Count > 0)
                        {
                            Log.Information("Received {Count} DERP servers from control plane", response.DerpServers.Count);
                            // When servers arrive, the old list is cleared first, so entries the
                            // server dropped do not remain.
                            initialCfg.Derp.Servers.Clear();
                            foreach (var server in response.DerpServers)
                            {
                                // [DIAG] Log each DERP server received at registration
                                                                Log.Information("[DIAG] DERP server: id={Id} hostname={Host} port={Port} websocketPort={WsPort} stunPort={StunPort}",
                                    server.Id, server.Hostname, server.Port, server.WebsocketPort, server.StunPort);
                                // UseHttps comes from the port alone. For example, port 443 or
                                // 8443 gives true, and 80 or 3478 gives false.
                                initialCfg.Derp.Servers.Add(new Models.Config.DerpServerConfig
                                {
                                    Id = server.Id,
                                    Name = server.Name,
                                    Hostname = server.Hostname,
                                    Port = server.Port,
                                    WebSocketPort = server.WebsocketPort,
                                    StunPort = server.StunPort,
                                    Region = server.Region,
                                    IsRelayAnchor = server.IsRelayAnchor,
                                    PublicKey = server.PublicKey,
                                    Score = server.Score,
                                    CurrentConnections = server.CurrentConnections,
                                    MaxConnections = server.MaxConnections,
                                    LatencyAvg = server.LatencyAvg,
                                    LatencyP95 = server.LatencyP95,
                                    Healthy = server.Healthy,
                                    UseHttps = server.Port == 443 || server.Port == 8443
                                });
                            }
                        }

                        // MagicDNS settings are applied on the pending and authorized paths, but
                        // not when the node is rejected.
                        ApplyMagicDnsConfig(initialCfg, response.MagicDnsConfig);

                        // All changes above are saved in one write, after the addresses were
                        // applied and the relay list was rebuilt.
                        await _configService.SaveConfigAsync(initialCfg);

                        // Synchronize NodeToken to gRPC client (critical fix:
                                                // /coordination.v1.NodeCoordination/GetConfig There is node-token interception, the old version of registerAsync did not run out of SetNodeToken and then
                                                // All subsequent GetConfig There will be a "non-node connection" error).
                                                if (_coordinationClient != null && !string.IsNullOrEmpty(response.NodeToken))
                        {
                            // Skipped when the reply has no token, in which case the client keeps
                            // its earlier token.
                            _coordinationClient.SetNodeToken(response.NodeToken);
                        }

                        // [Critical] registration can be successfully recovered and the server starts pushing P2P routes immediately after execution (registration usually involves changes in lock_generation).
                                                // Make sure to ensure that the client's receive loop / WireGuard backend Ready.
                                                if (Status == Models.NodeStatus.Authorized && !IsWireguardUp && Volatile.Read(ref _disposed) == 0)
                        {
                            // Startup runs only for Authorized, only when the tunnel is not
                            // already up, and only when the manager is not disposed. It is not
                            // awaited, so this method can return and release the lock while
                            // startup is still running.
                            Log.Information("[RegisterAsync] registration returned Authorized, triggering StartCoreAsync fire-and-forget");
                            TriggerStartCoreInBackground();
                        }
                    }
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.InvalidArgument)
                {
                    // Each status code below becomes its own InvalidOperationException. The gRPC
                    // exception is kept as the inner exception.
                    Log.Error("Registration failed: Invalid request - {Message}", ex.Status.Detail);
                    throw new InvalidOperationException("Invalid registration request: " + ex.Status.Detail, ex);
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.NotFound)
                {
                    Log.Error("Registration failed: Network not found - {Message}", ex.Status.Detail);
                    throw new InvalidOperationException("Network not found: " + ex.Status.Detail, ex);
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.FailedPrecondition)
                {
                    Log.Error("Registration failed: Network not active - {Message}", ex.Status.Detail);
                    throw new InvalidOperationException("Network is not active: " + ex.Status.Detail, ex);
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.ResourceExhausted)
                {
                    Log.Error("Registration failed: No available IP addresses - {Message}", ex.Status.Detail);
                    throw new InvalidOperationException("No available IP addresses: " + ex.Status.Detail, ex);
                }
                catch (RpcException ex) when (ex.StatusCode == StatusCode.Unauthenticated || ex.StatusCode == StatusCode.PermissionDenied)
                {
                    // Status.Detail can be null, so an empty string is used. This lets the text
                    // checks below run without a null test.
                    var detail = ex.Status.Detail ?? "";

                    // Distinguish between deleted nodes, disabled nodes, and other authentication failures
                                        if (IsDeletedNodeError(detail))
                    {
                        // The deleted check runs first, so a detail that matches both deleted and
                        // disabled is reported as deleted.
                        Log.Error("Registration failed: Node was previously deleted - {Message}", detail);
                        throw NodeDisabledOrDeletedException.Deleted();
                    }
                    else if (detail.Contains("disabled", StringComparison.OrdinalIgnoreCase) ||
                             detail.Contains("禁用"))
                    {
                        // Matches the English word without regard to case, or the Chinese term as
                        // written.
                        Log.Error("Registration failed: Node is disabled - {Message}", detail);
                        throw NodeDisabledOrDeletedException.Disabled();
                    }
                    else
                    {
                        // Any other Unauthenticated or PermissionDenied error becomes
                        // UnauthorizedAccessException, with the gRPC exception kept inside.
                        Log.Error("Registration failed: Authentication error - {Message}", detail);
                        throw new UnauthorizedAccessException("Authentication failed: " + detail, ex);
                    }
                }
                catch (RpcException ex)
                {
                                        // ex.Status.Detail is often empty (e.g. transport failures); fall back to ExceptionSummary.Describe
                    // so that the logged and surfaced text stays readable.
                    var rpcDetail = !string.IsNullOrWhiteSpace(ex.Status.Detail) ? ex.Status.Detail : ExceptionSummary.Describe(ex, 240);
                    // This also catches Unavailable and DeadlineExceeded from the last retry
                    // attempt, and any other status not handled above.
                    Log.Error(ex, "Registration failed with gRPC error: {StatusCode} - {Message}", ex.StatusCode, rpcDetail);
                    // Raised as a plain Exception, so callers can tell it apart from the typed
                    // cases only by its message or its inner RpcException.
                    throw new Exception($"Registration failed: {ex.StatusCode} — {rpcDetail}", ex);
                }
                finally
                {
                    // Cleared before the lock is released, so the next holder never sees the flag
                    // still set from this call.
                    Volatile.Write(ref _isStarting, false);
                    _operationLock.Release();
                }
}
}
