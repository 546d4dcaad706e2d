/*
 * Hosts a loopback-only, HTTP/2-only gRPC server, and gives a small JSON REST client that runs on
 * its own HttpClient. StartAsync builds a fresh WebApplication, hands it five services resolved
 * from the outer container, maps LorroNexControlService and starts it. CleanupAsync tears it down,
 * and StopAsync and DisposeAsync both go through it. `_app` and `_cts` are the shared server
 * state, read and swapped under `_stateLock`. The REST helpers need a base URL from SetBaseUrl or
 * EnsureBaseUrlFromConfig first, or BuildUrl throws.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Serilog;
using LorroNex.Client.Services;
using LorroNex.Service.Core.GrpcServices;
using ClientConfig = LorroNex.Client.Models.Config.ClientConfig;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Hosts the local gRPC API and provides a simple HTTP client for REST calls
/// </summary>
public class GrpcApiService : IGrpcApiService, IAsyncDisposable
{
    /// <summary>
    /// Non-null means the server counts as running. It is set by StartAsync and cleared only by
    /// CleanupAsync, under `_stateLock`.
    /// </summary>
    private WebApplication? _app;
    /// <summary>
    /// Linked to the caller's start token, so cancelling either source aborts startup. CleanupAsync
    /// cancels and disposes it.
    /// </summary>
    private CancellationTokenSource? _cts;
    private readonly IServiceProvider _serviceProvider;
    /// <summary>
    /// Makes DisposeAsync return at once on a second call, without touching the HttpClient again.
    /// </summary>
    private bool _disposed;
    /// <summary>
    /// Used only by GetAsync, PostAsync and DeleteAsync. It is disposed in DisposeAsync.
    /// </summary>
    private readonly HttpClient _httpClient;
    /// <summary>
    /// Empty until SetBaseUrl runs, and stored without a trailing slash so that BuildUrl can always
    /// add exactly one.
    /// </summary>
    private string _baseUrl = string.Empty;
    private readonly object _stateLock = new();

    public bool IsRunning
    {
        get
        {
            lock (_stateLock)
            {
                // This turns true as soon as `builder.Build()` assigns `_app`, which is before the
                // server's own StartAsync has finished.
                return _app != null;
            }
        }
    }

    public GrpcApiService(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
        _httpClient = new HttpClient
        {
            Timeout = TimeSpan.FromSeconds(30)
        };
    }

    public void SetBaseUrl(string baseUrl)
    {
        _baseUrl = baseUrl.TrimEnd('/');
    }

    /// <summary>
    /// Fetches a URL, and EnsureSuccessStatusCode throws HttpRequestException on any non-2xx status
    /// before the body is read. A body that is empty or only whitespace returns
    /// `default(JsonElement)`, whose ValueKind is Undefined, so callers must check that before
    /// reading properties.
    /// </summary>
    public async Task<JsonElement> GetAsync(string path, CancellationToken cancellationToken = default)
    {
        var url = BuildUrl(path);
        Log.Debug("HTTP GET: {Url}", url);
        
        var response = await _httpClient.GetAsync(url, cancellationToken);
        response.EnsureSuccessStatusCode();
        
        var content = await response.Content.ReadAsStringAsync(cancellationToken);
        if (string.IsNullOrWhiteSpace(content))
        {
            return default;
        }
        
        var doc = JsonDocument.Parse(content);
        // Clone gives an element that stays valid on its own, independent of the JsonDocument that
        // was parsed.
        return doc.RootElement.Clone();
    }

    /// <summary>
    /// Serializes `body` with the default JsonSerializer options, so property names go out exactly
    /// as declared. A null body sends a POST with no content. The response is handled the same way
    /// as in GetAsync.
    /// </summary>
    public async Task<JsonElement> PostAsync(string path, object? body = null, CancellationToken cancellationToken = default)
    {
        var url = BuildUrl(path);
        Log.Debug("HTTP POST: {Url}", url);
        
        HttpContent? content = null;
        if (body != null)
        {
            var json = JsonSerializer.Serialize(body);
            content = new StringContent(json, Encoding.UTF8, "application/json");
        }
        
        var response = await _httpClient.PostAsync(url, content, cancellationToken);
        response.EnsureSuccessStatusCode();
        
        var responseContent = await response.Content.ReadAsStringAsync(cancellationToken);
        if (string.IsNullOrWhiteSpace(responseContent))
        {
            return default;
        }
        
        var doc = JsonDocument.Parse(responseContent);
        return doc.RootElement.Clone();
    }

    /// <summary>
    /// Same flow as GetAsync but with DELETE. An empty reply body yields an Undefined element.
    /// </summary>
    public async Task<JsonElement> DeleteAsync(string path, CancellationToken cancellationToken = default)
    {
        var url = BuildUrl(path);
        Log.Debug("HTTP DELETE: {Url}", url);
        
        var response = await _httpClient.DeleteAsync(url, cancellationToken);
        response.EnsureSuccessStatusCode();
        
        var content = await response.Content.ReadAsStringAsync(cancellationToken);
        if (string.IsNullOrWhiteSpace(content))
        {
            return default;
        }
        
        var doc = JsonDocument.Parse(content);
        return doc.RootElement.Clone();
    }

    private string BuildUrl(string path)
    {
        if (string.IsNullOrEmpty(_baseUrl))
        {
            // Thrown before any request is sent.
            throw new InvalidOperationException("Base URL is not configured. Call SetBaseUrl() first or ensure control server URL is set in configuration.");
        }
        
        var normalizedPath = path.StartsWith("/") ? path : "/" + path;
        return _baseUrl + normalizedPath;
    }

    /// <summary>
    /// Only one live `_app` is kept. A failure during build or start runs CleanupAsync, so a later
    /// call can try again.
    /// </summary>
    public async Task StartAsync(int port, CancellationToken cancellationToken = default)
    {
        lock (_stateLock)
        {
            if (_app != null)
            {
                Log.Warning("gRPC API service is already running");
                // Returns quietly and ignores the `port` argument when a server already exists.
                return;
            }
        }

        Log.Information("Starting gRPC API service on port {Port}", port);
        
        // CleanupAsync cancels this source, so a StopAsync during startup also ends the server's
        // StartAsync.
        var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        _cts = cts;

        try
        {
            // Create WebApplication with gRPC support
            var builder = WebApplication.CreateBuilder();

            // Configure Kestrel to listen on specified port with HTTP/2 only
            builder.WebHost.ConfigureKestrel(options =>
            {
                // gRPC endpoint - HTTP/2 only
                options.Listen(System.Net.IPAddress.Loopback, port, listenOptions =>
                {
                    // HTTP/2 only, and without TLS, so clients must speak HTTP/2 with prior
                    // knowledge. Even the "/" text endpoint answers only such clients.
                    listenOptions.Protocols = HttpProtocols.Http2;
                });
            });

            // Add gRPC services
            builder.Services.AddGrpc(options =>
            {
                // The interceptor is resolved from the app's container, which is why it is also
                // registered as a singleton below.
                options.Interceptors.Add<ErrorHandlingInterceptor>();
            });

            // The app's own container answers IServiceProvider itself, so the services
            // LorroNexControlService takes are handed on from the service's container one by one.
            builder.Services.AddSingleton(_ => _serviceProvider.GetRequiredService<IConfigService>());
            builder.Services.AddSingleton(_ => _serviceProvider.GetRequiredService<AsyncServiceFactory>());
            builder.Services.AddSingleton(_ => _serviceProvider.GetRequiredService<IAuditLogService>());
            builder.Services.AddSingleton(_ => _serviceProvider.GetRequiredService<IConfigValidator>());
            // Each factory asks the outer provider on first use. If the outer container lacks one
            // of these services, GetRequiredService throws at that point, not here.
            builder.Services.AddSingleton(_ => _serviceProvider.GetRequiredService<INodeManager>());

            // Register error handling interceptor
            builder.Services.AddSingleton<ErrorHandlingInterceptor>();

            // Assigned outside the lock and before the server starts, so IsRunning already reports
            // true during startup.
            _app = builder.Build();

            // Map gRPC service
            _app.MapGrpcService<LorroNexControlService>();

            // Map a simple HTTP endpoint for testing
            _app.MapGet("/", () => "LorroNex gRPC API is running!");

            await _app.StartAsync(_cts.Token);

            Log.Information("gRPC API service started successfully on port {Port}", port);
        }
        catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
        {
            // Only cancellation of the caller's token lands here. The method then returns normally
            // with everything cleaned up, while any other OperationCanceledException goes to the
            // general catch and is rethrown.
            Log.Information("gRPC API service startup was cancelled");
            await CleanupAsync();
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to start gRPC API service");
            // Cleanup runs before the rethrow, so `_app` is null again and a retry is not blocked
            // by the "already running" check.
            await CleanupAsync();
            throw;
        }
    }

    /// <summary>
    /// When nothing is running, CleanupAsync finds both fields null and does nothing except the log
    /// lines.
    /// </summary>
    public async Task StopAsync()
    {
        Log.Information("Stopping gRPC API service");
        
        await CleanupAsync();
        
        Log.Information("gRPC API service stopped");
    }

    /// <summary>
    /// Takes both fields out under the lock, so a concurrent or repeated call sees nulls and skips
    /// the teardown. Then it cancels the token, stops the app, disposes the app and disposes the
    /// token, in that order. Each step's exception is logged at debug level and swallowed so the
    /// later steps still run.
    /// </summary>
    private async Task CleanupAsync()
    {
        CancellationTokenSource? ctsToDispose;
        WebApplication? appToDispose;

        lock (_stateLock)
        {
            ctsToDispose = _cts;
            _cts = null;
            appToDispose = _app;
            _app = null;
        }

        if (ctsToDispose != null)
        {
            try
            {
                ctsToDispose.Cancel();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[GrpcApi] Error cancelling CTS during stop");
            }
        }

        if (appToDispose != null)
        {
            try
            {
                // Allows the server up to 10 seconds to stop gracefully, then continues to
                // DisposeAsync.
                await appToDispose.StopAsync(TimeSpan.FromSeconds(10));
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error stopping gRPC API service");
            }
            
            try
            {
                await appToDispose.DisposeAsync();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "Error disposing gRPC API service");
            }
        }

        if (ctsToDispose != null)
        {
            try
            {
                ctsToDispose.Dispose();
            }
            catch (Exception ex)
            {
                Log.Debug(ex, "[GrpcApi] Error disposing CTS during stop");
            }
        }
    }

    /// <summary>
    /// Disposes the HttpClient before stopping the server, so REST helper calls made after this
    /// throw ObjectDisposedException.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed)
            return;

        _disposed = true;
        _httpClient.Dispose();
        await CleanupAsync();
    }
}

/// <summary>
/// Extension methods for GrpcApiService
/// </summary>
public static class GrpcApiServiceExtensions
{
    /// <summary>
    /// Configures the base URL from the client configuration
    /// </summary>
    /// <param name="apiService">The gRPC API service</param>
    /// <param name="serviceProvider">Service provider to get config service</param>
    /// <returns>The configured API service</returns>
    public static GrpcApiService EnsureBaseUrlFromConfig(this GrpcApiService apiService, IServiceProvider serviceProvider)
    {
        // Never throws. A missing IConfigService, config or ServerUrl only logs a warning and
        // leaves the base URL unchanged. An empty ServerUrl is passed through and leaves BuildUrl
        // throwing later.
        try
        {
            var configService = serviceProvider.GetRequiredService<IConfigService>();
            var config = configService.Config;
            
            if (config != null && config.Control?.ServerUrl != null)
            {
                apiService.SetBaseUrl(config.Control.ServerUrl);
            }
            else
            {
                Log.Warning("Control server URL is not configured. DNS commands require a configured server URL. Run 'lorronex init' first.");
            }
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to load configuration for API service");
        }
        
        // Returns the same instance so the call can be chained.
        return apiService;
    }
}
