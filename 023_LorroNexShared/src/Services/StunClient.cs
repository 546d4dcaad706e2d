/*
 * Finds the public, NAT-mapped address and port of this host by sending STUN Binding Requests over
 * UDP, and can roughly classify the NAT. Each public entry point resolves or accepts a server
 * address, then calls a retry loop. Each attempt in the loop builds a request with a fresh random
 * transaction ID, sends it from a new UdpClient, and races the receive against a timeout. The
 * response is then checked, and its mapped-address attribute is decoded. Successful public-IP
 * results are kept in a single cache slot for five minutes. A warning after every attempt fails is
 * throttled to once per ten minutes across all calls.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using Microsoft.Extensions.Logging;
using LorroNex.Shared.Models;
using LorroNex.Shared.Models.Protocol;
using LorroNex.Shared.Protocol;

namespace LorroNex.Shared.Services;

/// <summary>
/// STUN客户端实现
/// 根据RFC 5389实现STUN协议，用于NAT穿透
/// </summary>
public class StunClient : IStunClient, IDisposable
{
    private readonly ILogger<StunClient>? _logger;
    private readonly TimeSpan _defaultTimeout = Timeouts.Default;
    private readonly object _cacheLock = new();
    /// <summary>
    /// A single slot shared by both QueryPublicIpAsync overloads and not keyed by server. A success
    /// from one server is therefore returned for any host or port asked for within the cache
    /// window. Callers receive the same instance.
    /// </summary>
    private volatile StunQueryResult? _cachedResult;
    /// <summary>
    /// UTC ticks of the last CacheResult. ClearCache resets them to 0, so any stored result reads
    /// as expired.
    /// </summary>
    private long _cacheTimeTicks;
    /// <summary>
    /// GetCachedResult compares a result's age against this window.
    /// </summary>
    private TimeSpan _cacheDuration = TimeSpan.FromMinutes(5);
    private volatile bool _disposed;

    // Log throttling for repeated STUN failures
    private static readonly TimeSpan FailureWarnLogInterval = TimeSpan.FromMinutes(10);
    /// <summary>
    /// UTC ticks of the last all-retries-failed warning. Zero means the next failure logs a warning
    /// right away.
    /// </summary>
    private long _failureWarnLogTicks;
    /// <summary>
    /// Counts failure bursts that were logged only at debug level since the last warning. Its value
    /// is reported in the next warning.
    /// </summary>
    private long _failureWarnSuppressed;

    /// <inheritdoc/>
    public int MaxRetries { get; set; } = 2;

    /// <summary>
    /// 初始化STUN客户端
    /// </summary>
    public StunClient(ILogger<StunClient>? logger = null)
    {
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<StunQueryResult> QueryPublicIpAsync(
        string serverHost,
        int serverPort,
        TimeSpan? timeout = null,
        CancellationToken cancellationToken = default)
    {
        // 检查缓存
        var cached = GetCachedResult();
        // Cache hits skip DNS and the network entirely, whatever serverHost and serverPort are.
        if (cached != null)
        {
            _logger?.LogDebug("Returning cached STUN result for {ServerHost}:{ServerPort}", serverHost, serverPort);
            return cached;
        }

        try
        {
            // The try covers the whole query as well as DNS. Cancellation and any other exception
            // from the retry loop are therefore returned as a failed result here, not thrown.
            var addresses = await Dns.GetHostAddressesAsync(serverHost, cancellationToken);
            if (addresses.Length == 0)
            {
                return new StunQueryResult
                {
                    Success = false,
                    ErrorMessage = $"无法解析主机名: {serverHost}",
                    ServerHost = serverHost,
                    ServerPort = serverPort
                };
            }

            // An IPv4 address is preferred. An IPv6 address is used only when DNS returns no IPv4
            // address. The UdpClient is later created in that address's family.
            var ipAddress = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) 
                            ?? addresses[0];

            var result = await QueryPublicIpWithRetryAsync(ipAddress, serverPort, timeout, cancellationToken);

            // Only successes are cached, so a failure is retried from scratch on the next call.
            if (result.Success)
            {
                CacheResult(result);
            }

            return result;
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "解析STUN服务器地址失败: {Host}", serverHost);
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = $"解析主机名失败: {ex.Message}",
                ServerHost = serverHost,
                ServerPort = serverPort
            };
        }
    }

    /// <inheritdoc/>
    public async Task<StunQueryResult> QueryPublicIpAsync(
        IPAddress serverIp,
        int serverPort,
        TimeSpan? timeout = null,
        CancellationToken cancellationToken = default)
    {
        // 检查缓存
        var cached = GetCachedResult();
        // This overload has no surrounding catch. Cancellation from the retry loop propagates as
        // OperationCanceledException.
        if (cached != null)
        {
            _logger?.LogDebug("Returning cached STUN result");
            return cached;
        }

        var result = await QueryPublicIpWithRetryAsync(serverIp, serverPort, timeout, cancellationToken);

        if (result.Success)
        {
            CacheResult(result);
        }

        return result;
    }

    private async Task<StunQueryResult> QueryPublicIpWithRetryAsync(
        IPAddress serverIp,
        int serverPort,
        TimeSpan? timeout,
        CancellationToken cancellationToken)
    {
        // The timeout applies to each attempt, not to the whole retry sequence.
        var actualTimeout = timeout ?? _defaultTimeout;
        var serverEndPoint = new IPEndPoint(serverIp, serverPort);

        StunQueryResult? lastResult = null;
        int attempt = 0;

        // MaxRetries counts extra attempts, so the default of 2 gives three attempts. The second
        // waits 500 ms first and the third waits 1000 ms.
        while (attempt <= MaxRetries)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (attempt > 0)
            {
                _logger?.LogInformation("STUN retry attempt {Attempt}/{MaxRetries} for {Server}",
                    attempt, MaxRetries, serverEndPoint);
                // Exponential backoff: 500ms, 1000ms, 2000ms, ...
                var delay = TimeSpan.FromMilliseconds(500 * Math.Pow(2, attempt - 1));
                try
                {
                    await Task.Delay(delay, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled backoff ends the loop with an exception instead of a failed
                    // result.
                    throw;
                }
            }

            // Each attempt gets its own socket, and so its own local port. The socket is disposed
            // at the end of the loop pass.
            using var udpClient = CreateUdpClient(actualTimeout, serverIp.AddressFamily);

            try
            {
                // Transaction ID needs to be unique for each attempt to avoid late responses from
                // previous (timed-out) attempts being misinterpreted or causing socket resets.
                var transactionId = GenerateTransactionId();
                var bindingRequest = BuildBindingRequest(transactionId);

                var stopwatch = Stopwatch.StartNew();

                // Send request
                await udpClient.SendAsync(bindingRequest, bindingRequest.Length, serverEndPoint)
                    .ConfigureAwait(false);

                // Receive response
                using var timeoutCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                // The timer runs only after the send completes, so slow sends do not eat into the
                // receive window.
                timeoutCts.CancelAfter(actualTimeout);

                var receiveTask = udpClient.ReceiveAsync();
                // This task exists only to end when the linked token fires. WhenAny does not throw
                // on its cancellation, so both the timeout and the caller's cancellation take the
                // "timed out" branch. Caller cancellation is then thrown at the top of the next
                // pass. After the final attempt, the loop just ends with the timeout result.
                var timeoutTask = Task.Delay(Timeout.InfiniteTimeSpan, timeoutCts.Token);

                var completedTask = await Task.WhenAny(receiveTask, timeoutTask)
                    .ConfigureAwait(false);

                stopwatch.Stop();

                // A receive that faulted, for example from a socket error, also falls to the
                // timeout branch and is recorded as "请求超时".
                if (completedTask == receiveTask && receiveTask.IsCompletedSuccessfully)
                {
                    var response = await receiveTask.ConfigureAwait(false);
                    var result = ParseStunResponse(response.Buffer, transactionId, serverEndPoint,
                        stopwatch.ElapsedMilliseconds);

                    if (result.Success)
                    {
                        // Reset failure-warn throttle on success so the next failure burst gets logged immediately.
                        Interlocked.Exchange(ref _failureWarnLogTicks, 0);
                        Interlocked.Exchange(ref _failureWarnSuppressed, 0);
                        _logger?.LogInformation("STUN query succeeded to {Server} in {ElapsedMs}ms",
                            serverEndPoint, stopwatch.ElapsedMilliseconds);
                        return result;
                    }

                    // An error reply such as a wrong type, a cookie or ID mismatch, or no mapped
                    // address counts as a failed attempt and is retried.
                    lastResult = result;
                    _logger?.LogDebug("STUN query returned error: {ErrorMessage}", result.ErrorMessage);
                }
                else
                {
                    lastResult = new StunQueryResult
                    {
                        Success = false,
                        ErrorMessage = "请求超时",
                        ServerHost = serverIp.ToString(),
                        ServerPort = serverPort,
                        ResponseTimeMs = stopwatch.ElapsedMilliseconds
                    };
                    _logger?.LogDebug("STUN query to {Server} timed out", serverEndPoint);
                }
            }
            catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
            {
                // Re-throw to respect cancellation token
                throw;
            }
            catch (SocketException sockEx)
            {
                // Socket failures from the send are recorded and the loop continues with the next
                // attempt.
                lastResult = new StunQueryResult
                {
                    Success = false,
                    ErrorMessage = $"网络错误: {sockEx.Message}",
                    ServerHost = serverIp.ToString(),
                    ServerPort = serverPort
                };
                _logger?.LogDebug(sockEx, "STUN socket error on attempt {Attempt}", attempt + 1);
            }
            catch (ObjectDisposedException objEx)
            {
                // Recorded like any other failure, so the next attempt still runs with a new
                // socket.
                lastResult = new StunQueryResult
                {
                    Success = false,
                    ErrorMessage = $"对象已释放: {objEx.Message}",
                    ServerHost = serverIp.ToString(),
                    ServerPort = serverPort
                };
                _logger?.LogDebug(objEx, "STUN disposed object error on attempt {Attempt}", attempt + 1);
            }
            catch (Exception ex)
            {
                // An OperationCanceledException not caused by the caller's token also lands here
                // and is retried.
                lastResult = new StunQueryResult
                {
                    Success = false,
                    ErrorMessage = $"未知错误: {ex.Message}",
                    ServerHost = serverIp.ToString(),
                    ServerPort = serverPort
                };
                _logger?.LogDebug(ex, "STUN query exception on attempt {Attempt}", attempt + 1);
            }

            attempt++;
        }

        // Throttle all-retries-failed warning to once per FailureWarnLogInterval window.
        // Prevents log flooding when STUN servers are persistently unreachable (every heartbeat tick).
        {
            // The read, the window check and the compare-exchange let only one concurrent caller
            // win each window. For example, a failure at minute 0 logs a warning. Failures at
            // minutes 3 and 7 bump the suppressed count to 2. A failure at minute 11 logs again
            // and reports 2 suppressed.
            var lastWarn = Interlocked.Read(ref _failureWarnLogTicks);
            var nowTicks = DateTime.UtcNow.Ticks;
            if ((lastWarn == 0 || (nowTicks - lastWarn) >= FailureWarnLogInterval.Ticks)
                && Interlocked.CompareExchange(ref _failureWarnLogTicks, nowTicks, lastWarn) == lastWarn)
            {
                // Taking and zeroing the counter in one exchange keeps concurrent increments from
                // being lost or counted twice.
                var suppressed = Interlocked.Exchange(ref _failureWarnSuppressed, 0);
                _logger?.LogWarning(
                    "All {MaxRetries} STUN retries failed for {Server}: {Error}; {Suppressed} similar failure(s) suppressed since last log",
                    MaxRetries + 1, serverEndPoint, lastResult?.ErrorMessage ?? "Unknown error", suppressed);
            }
            else
            {
                // A loser of the compare-exchange, or a failure inside the window, is only
                // counted.
                Interlocked.Increment(ref _failureWarnSuppressed);
                _logger?.LogDebug("All {MaxRetries} STUN retries failed for {Server}: {Error} [throttled]",
                    MaxRetries + 1, serverEndPoint, lastResult?.ErrorMessage ?? "Unknown error");
            }
        }

        // lastResult stays null only when the loop never ran, which happens when MaxRetries is
        // negative.
        return lastResult ?? new StunQueryResult
        {
            Success = false,
            ErrorMessage = "所有重试均失败",
            ServerHost = serverIp.ToString(),
            ServerPort = serverPort
        };
    }

    private UdpClient CreateUdpClient(TimeSpan timeout, AddressFamily addressFamily = AddressFamily.InterNetwork)
    {
        var client = new UdpClient(addressFamily);
        // These socket timeouts govern synchronous socket calls. The async receive above is
        // bounded by the WhenAny race instead.
        client.Client.ReceiveTimeout = (int)timeout.TotalMilliseconds;
        client.Client.SendTimeout = (int)timeout.TotalMilliseconds;
        return client;
    }

    private StunQueryResult? GetCachedResult()
    {
        // A local copy of the volatile field keeps the null check and the return on the same
        // instance, even if another thread clears the cache in between.
        var result = _cachedResult;
        if (result != null)
        {
            var cacheTime = Interlocked.Read(ref _cacheTimeTicks);
            // An expired result is not removed. It stays until the next CacheResult or ClearCache,
            // and is simply not returned.
            if (DateTime.UtcNow.Ticks - cacheTime < _cacheDuration.Ticks)
            {
                return result;
            }
        }

        return null;
    }

    private void CacheResult(StunQueryResult result)
    {
        // The lock keeps writers from interleaving the result and its timestamp. Readers do not
        // take it.
        lock (_cacheLock)
        {
            _cachedResult = result;
            Interlocked.Exchange(ref _cacheTimeTicks, DateTime.UtcNow.Ticks);
        }
    }

    /// <inheritdoc/>
    public void ClearCache()
    {
        lock (_cacheLock)
        {
            _cachedResult = null;
            Interlocked.Exchange(ref _cacheTimeTicks, 0);
        }
    }

    /// <inheritdoc/>
    public async Task<StunQueryResult> DetectNatTypeAsync(
        string serverHost,
        int serverPort,
        TimeSpan? timeout = null,
        CancellationToken cancellationToken = default)
    {
        try
        {
            var addresses = await Dns.GetHostAddressesAsync(serverHost, cancellationToken);
            if (addresses.Length == 0)
            {
                return new StunQueryResult
                {
                    Success = false,
                    ErrorMessage = $"无法解析主机名: {serverHost}",
                    ServerHost = serverHost,
                    ServerPort = serverPort
                };
            }

            var ipAddress = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            // Same IPv4-first choice as QueryPublicIpAsync. Errors from the detection, including
            // cancellation, come back as a failed result from the catch below.
            return await DetectNatTypeAsync(ipAddress, serverPort, timeout, cancellationToken);
        }
        catch (Exception ex)
        {
            _logger?.LogWarning(ex, "解析STUN服务器地址失败: {Host}", serverHost);
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = $"解析主机名失败: {ex.Message}",
                ServerHost = serverHost,
                ServerPort = serverPort
            };
        }
    }

    /// <inheritdoc/>
    public async Task<StunQueryResult> DetectNatTypeAsync(
        IPAddress serverIp,
        int serverPort,
        TimeSpan? timeout = null,
        CancellationToken cancellationToken = default)
    {
        // First query for basic info (IP, port)
        var result = await QueryPublicIpWithRetryAsync(serverIp, serverPort, timeout, cancellationToken);
        // The first query goes through the full retry loop but skips the cache and never stores
        // into it.
        if (!result.Success)
        {
            result.NatType = NatType.Unknown;
            return result;
        }

        // Second query from a new socket to compare the mapped address with the first one.
        var actualTimeout = timeout ?? _defaultTimeout;
        // A separate socket means a different local port. This lets the mapping the NAT gives it
        // be compared with the one from the first query.
        using var udpClient = CreateUdpClient(actualTimeout, serverIp.AddressFamily);
        
        try 
        {
            // Send second request with a DIFFERENT transaction ID 
            var transactionId2 = GenerateTransactionId();
            var bindingRequest2 = BuildBindingRequest(transactionId2);
            var serverEndPoint = new IPEndPoint(serverIp, serverPort);
            
            await udpClient.SendAsync(bindingRequest2, bindingRequest2.Length, serverEndPoint).ConfigureAwait(false);
            
            using var cts2 = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            // The second query is a single attempt with no retry or backoff.
            cts2.CancelAfter(timeout ?? _defaultTimeout);
            
            var receiveTask2 = udpClient.ReceiveAsync();
            var completedTask2 = await Task.WhenAny(receiveTask2, Task.Delay(Timeout.InfiniteTimeSpan, cts2.Token)).ConfigureAwait(false);
            
            if (completedTask2 == receiveTask2 && receiveTask2.IsCompletedSuccessfully)
            {
                var response2 = await receiveTask2.ConfigureAwait(false);
                // Only the attribute section is decoded here; ParseStunResponse is not called on
                // this reply.
                var mappedAddress2 = ParseMappedAddress(response2.Buffer, transactionId2);
                
                // A reply with no usable mapped address, a timeout, or an exception all end with
                // NatType set to Unknown while keeping the first query's IP and port.
                if (mappedAddress2 != null)
                {
                    // Compare the two mapped addresses.
                    if (result.PublicIp == mappedAddress2.Address.ToString() && result.PublicPort == mappedAddress2.Port)
                    {
                        result.NatType = NatType.Symmetric;
                    }
                    else
                    {
                        result.NatType = NatType.FullCone; 
                    }
                    
                    return result;
                }
            }
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "Second STUN query for NAT type detection failed");
        }
        
        // If we can't definitively determine, default to Unknown
        result.NatType = NatType.Unknown;
        // Success stays true here because it reflects the first query.
        return result;
    }

    /// <summary>
    /// The request is the 20-byte STUN header only: Binding Request type, zero length, magic
    /// cookie, and the caller's transaction ID at bytes 8 to 19.
    /// </summary>
    private byte[] BuildBindingRequest(byte[] transactionId)
    {
        // STUN Binding Request message structure (RFC 5389):
        // Message Type: 2 bytes (0x0001 for Binding Request)
        // Message Length: 2 bytes
        // Magic Cookie: 4 bytes (0x2112A442)
        // Transaction ID: 12 bytes
        
        var request = new byte[StunConstants.HeaderSize];
        
        // Message Type: Binding Request
        request[0] = 0x00;
        request[1] = 0x01;
        
        // Message Length: 0 (no attributes in request)
        request[2] = 0x00;
        request[3] = 0x00;
        
        // Magic Cookie
        request[4] = 0x21;
        request[5] = 0x12;
        request[6] = 0xA4;
        request[7] = 0x42;
        
        // Transaction ID
        Buffer.BlockCopy(transactionId, 0, request, 8, StunConstants.TransactionIdSize);
        
        return request;
    }

    private byte[] GenerateTransactionId()
    {
        var transactionId = new byte[StunConstants.TransactionIdSize];
        // Uses a cryptographic RNG, so unrelated replies are unlikely to match the ID by chance.
        RandomNumberGenerator.Fill(transactionId);
        return transactionId;
    }

    private StunQueryResult ParseStunResponse(byte[] response, byte[] transactionId,
        IPEndPoint serverEndPoint, long responseTimeMs)
    {
        // The header must be complete before any of the checks below read bytes 0 to 19.
        if (response.Length < StunConstants.HeaderSize)
        {
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = "响应太短",
                ServerHost = serverEndPoint.Address.ToString(),
                ServerPort = serverEndPoint.Port,
                ResponseTimeMs = responseTimeMs
            };
        }

        // Verify message type is Binding Success Response (0x0101)
        var messageType = (ushort)((response[0] << 8) | response[1]);
        // The checks run in this order: length, message type, cookie, transaction ID, mapped
        // address. Each failure is returned with its own message.
        if (messageType != StunConstants.MessageTypes.BindingResponse)
        {
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = $"错误的响应类型: 0x{messageType:X4}",
                ServerHost = serverEndPoint.Address.ToString(),
                ServerPort = serverEndPoint.Port,
                ResponseTimeMs = responseTimeMs
            };
        }

        // Verify Magic Cookie
        var magicCookie = (response[4] << 24) | (response[5] << 16) | 
                         (response[6] << 8) | response[7];
        if (magicCookie != StunConstants.MagicCookie)
        {
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = "Magic Cookie不匹配",
                ServerHost = serverEndPoint.Address.ToString(),
                ServerPort = serverEndPoint.Port,
                ResponseTimeMs = responseTimeMs
            };
        }

        // Verify Transaction ID
        var responseTransactionId = new byte[StunConstants.TransactionIdSize];
        Buffer.BlockCopy(response, 8, responseTransactionId, 0, StunConstants.TransactionIdSize);
        // Compares all bytes of the ID sent in this attempt, so a late reply to an earlier attempt
        // is rejected.
        if (!responseTransactionId.SequenceEqual(transactionId))
        {
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = "事务ID不匹配",
                ServerHost = serverEndPoint.Address.ToString(),
                ServerPort = serverEndPoint.Port,
                ResponseTimeMs = responseTimeMs
            };
        }

        // Parse attributes to find MAPPED-ADDRESS or XOR-MAPPED-ADDRESS
        var mappedAddress = ParseMappedAddress(response, transactionId);
        if (mappedAddress == null)
        {
            return new StunQueryResult
            {
                Success = false,
                ErrorMessage = "响应中未包含映射地址",
                ServerHost = serverEndPoint.Address.ToString(),
                ServerPort = serverEndPoint.Port,
                ResponseTimeMs = responseTimeMs
            };
        }

        return new StunQueryResult
        {
            Success = true,
            PublicIp = mappedAddress.Address.ToString(),
            PublicPort = mappedAddress.Port,
            ServerHost = serverEndPoint.Address.ToString(),
            ServerPort = serverEndPoint.Port,
            ResponseTimeMs = responseTimeMs
        };
    }

    private IPEndPoint? ParseMappedAddress(byte[] response, byte[] transactionId)
    {
        // Message header is 20 bytes
        var messageLength = (response[2] << 8) | response[3];
        // Attributes follow the header as type (2 bytes), length (2 bytes) and value. The walk is
        // bounded by the header's declared length.
        var offset = StunConstants.HeaderSize;

        while (offset < StunConstants.HeaderSize + messageLength)
        {
            // Stops when fewer than four bytes remain for an attribute header, so a short packet
            // ends the walk instead of reading past it.
            if (offset + 4 > response.Length)
            {
                break;
            }

            var attributeType = (ushort)((response[offset] << 8) | response[offset + 1]);
            var attributeLength = (response[offset + 2] << 8) | response[offset + 3];

            // XOR-MAPPED-ADDRESS (0x0020)
            if (attributeType == StunConstants.AttributeTypes.XorMappedAddress)
            {
                // Whichever address attribute comes first is returned; later attributes are not
                // examined.
                return ParseXorAddress(response, offset + 4, attributeLength, transactionId);
            }
            // MAPPED-ADDRESS (0x0001)
            else if (attributeType == StunConstants.AttributeTypes.MappedAddress)
            {
                return ParseAddress(response, offset + 4, attributeLength);
            }

            // Values are padded to four bytes. For example, a 5-byte value moves offset by 4 + 5 =
            // 9, then by (4 - 1) % 4 = 3 more, which is 12 in all.
            offset += 4 + attributeLength;
            // Padding to 4-byte boundary
            offset += (4 - (attributeLength % 4)) % 4;
        }

        return null;
    }

    private IPEndPoint? ParseXorAddress(byte[] response, int offset, int length, byte[] transactionId)
    {
        if (length < 4)
        {
            return null;
        }

        var family = response[offset + 1];
        // The port is XORed with the top 16 bits of the magic cookie. For example, wire value
        // 0xF523 ^ 0x2112 gives 0xD431, which is port 54321.
        var port = ((response[offset + 2] << 8) | response[offset + 3]) ^ 0x2112;

        if (family == StunConstants.AddressFamily.IPv4) // IPv4
        {
            if (length < 8)
            {
                return null;
            }

            var xorAddress = new byte[4];
            Buffer.BlockCopy(response, offset + 4, xorAddress, 0, 4);

            // IPv4 bytes are XORed with the four cookie bytes in network order.
            var address = new IPAddress(new[]
            {
                (byte)(xorAddress[0] ^ 0x21),
                (byte)(xorAddress[1] ^ 0x12),
                (byte)(xorAddress[2] ^ 0xA4),
                (byte)(xorAddress[3] ^ 0x42)
            });

            return new IPEndPoint(address, port);
        }
        else if (family == StunConstants.AddressFamily.IPv6) // IPv6
        {
            if (length < 20)
            {
                return null;
            }

            var xorAddress = new byte[16];
            Buffer.BlockCopy(response, offset + 4, xorAddress, 0, 16);

            // For IPv6, XOR with magic cookie + transaction ID
            var magicCookieBytes = BitConverter.GetBytes(StunConstants.MagicCookie);
            // GetBytes follows machine byte order. Reversing on little-endian hosts gives the
            // cookie in network order, matching the IPv4 case.
            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(magicCookieBytes);
            }

            // Despite its name, this array receives the decoded address: the first 4 bytes are
            // XORed with the cookie and the last 12 with the transaction ID.
            var xorMask = new byte[16];
            for (int i = 0; i < 4; i++)
            {
                xorMask[i] = (byte)(xorAddress[i] ^ magicCookieBytes[i]);
            }
            for (int i = 4; i < 16; i++)
            {
                // The transaction ID must be the one sent in the request, or the IPv6 address
                // decodes wrongly.
                xorMask[i] = (byte)(xorAddress[i] ^ transactionId[i - 4]);
            }

            return new IPEndPoint(new IPAddress(xorMask), port);
        }

        return null;
    }

    private IPEndPoint? ParseAddress(byte[] response, int offset, int length)
    {
        if (length < 4)
        {
            return null;
        }

        var family = response[offset + 1];
        // MAPPED-ADDRESS carries the port and address in plain form, with no XOR.
        var port = (response[offset + 2] << 8) | response[offset + 3];

        if (family == StunConstants.AddressFamily.IPv4) // IPv4
        {
            if (length < 8)
            {
                return null;
            }

            var address = new byte[4];
            Buffer.BlockCopy(response, offset + 4, address, 0, 4);
            return new IPEndPoint(new IPAddress(address), port);
        }
        else if (family == StunConstants.AddressFamily.IPv6) // IPv6
        {
            if (length < 20)
            {
                return null;
            }

            var address = new byte[16];
            Buffer.BlockCopy(response, offset + 4, address, 0, 16);
            return new IPEndPoint(new IPAddress(address), port);
        }

        return null;
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        // The flag makes repeated Dispose calls do nothing. Sockets belong to individual calls, so
        // only the cache is cleared.
        if (!_disposed)
        {
            _disposed = true;
            ClearCache();
            GC.SuppressFinalize(this);
        }
    }
}
