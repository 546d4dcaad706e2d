/*
 * Has two ways to build a client. A single URL is wrapped as a one-server client, or the
 * selector's ranked candidates become a prioritized server list. Both connecting paths report
 * every outcome back to the selector so later rankings reflect it. On a failed connect the client
 * is disposed before the exception is rethrown, so callers only ever receive a connected client.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// Builds <see cref="HighAvailabilityCoordinationClient"/> instances. The failover variants take
/// the control-plane candidates in the order the endpoint selector ranks them (the rank becomes
/// the client's server priority), connect to the best healthy one, and report the outcome back
/// to the selector.
/// </summary>
public class CoordinationClientFactory : ICoordinationClientFactory
{
    private readonly IConfigService _configService;
    private readonly IControlPlaneEndpointSelector _endpointSelector;

    public CoordinationClientFactory(IConfigService configService, IControlPlaneEndpointSelector? endpointSelector = null)
    {
        _configService = configService ?? throw new ArgumentNullException(nameof(configService));
        // Without an injected selector, one is built from the same configuration.
        _endpointSelector = endpointSelector ?? new ControlPlaneEndpointSelector(configService);
    }

    /// <summary>
    /// The flag is read again for each client, so a configuration change affects clients created
    /// afterwards.
    /// </summary>
    private bool SkipSslCertificateValidation => _configService.Config.Control.SkipSslCertificateValidation;

    public Task<ICoordinationClient> CreateClientAsync(string serverUrl, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace(serverUrl))
            throw new ArgumentException("Control server URL is empty", nameof(serverUrl));
        cancellationToken.ThrowIfCancellationRequested();

        var servers = new List<ControlServerConfig> { new() { Url = serverUrl.Trim().TrimEnd('/') } };
        return Task.FromResult<ICoordinationClient>(new HighAvailabilityCoordinationClient(servers, SkipSslCertificateValidation));
    }

    public async Task<ICoordinationClient> CreateAndConnectAsync(string serverUrl, CancellationToken cancellationToken = default)
    {
        // The cast holds because CreateClientAsync always constructs a
        // HighAvailabilityCoordinationClient.
        var client = (HighAvailabilityCoordinationClient)await CreateClientAsync(serverUrl, cancellationToken);
        try
        {
            await client.ConnectAsync(cancellationToken);
            _endpointSelector.ReportSuccess(serverUrl);
            return client;
        }
        catch (Exception ex)
        {
            // The failure is recorded and the client disposed before rethrowing, so the caller has
            // nothing to clean up.
            _endpointSelector.ReportFailure(serverUrl, ex.Message);
            await client.DisposeAsync();
            throw;
        }
    }

    public Task<ICoordinationClient> CreateAndConnectWithFailoverAsync(CancellationToken cancellationToken = default)
        => CreateAndConnectWithFailoverAsync(preferredUrl: null, cancellationToken);

    public async Task<ICoordinationClient> CreateAndConnectWithFailoverAsync(string? preferredUrl, CancellationToken cancellationToken = default)
    {
        var ranked = await _endpointSelector.RankCandidatesAsync(preferredUrl, cancellationToken);
        // An empty ranking means no server is configured at all, which is different from none
        // being reachable.
        if (ranked.Count == 0)
            throw new InvalidOperationException("No control server is configured (control.server_url / control.servers)");

        // The list position becomes the priority, so the selector's first choice gets 0, the
        // second gets 1, and so on.
        var servers = ranked.Select((c, rank) => new ControlServerConfig
        {
            Url = c.Url,
            Priority = rank,
            Weight = c.Weight,
            HealthCheckEndpoint = c.HealthCheckEndpoint,
            Region = c.Region,
            Source = c.Source
        }).ToList();

        var client = new HighAvailabilityCoordinationClient(servers, SkipSslCertificateValidation);
        try
        {
            await client.ConnectAsync(cancellationToken);
        }
        catch (Exception ex)
        {
            // One connect attempt covered the whole list, so a failure marks every candidate as
            // failed.
            foreach (var server in servers)
                _endpointSelector.ReportFailure(server.Url, ex.Message);
            await client.DisposeAsync();
            Serilog.Log.Warning("No control server reachable among {Servers}: {Error}",
                string.Join(", ", servers.Select(s => s.Url)), ex.Message);
            throw;
        }

        // After a successful connect, each server's probe result is fed back individually. The
        // server actually in use is then confirmed as a success even if its probe was reported as
        // failing.
        foreach (var health in client.GetServerHealthStatus())
        {
            if (health.IsHealthy)
                _endpointSelector.ReportSuccess(health.Url);
            else
                _endpointSelector.ReportFailure(health.Url, "health probe failed");
        }
        if (client.CurrentServer != null)
            _endpointSelector.ReportSuccess(client.CurrentServer.Url);

        return client;
    }
}
