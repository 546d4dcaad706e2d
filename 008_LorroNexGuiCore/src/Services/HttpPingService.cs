namespace LorroNex.Gui.Core.Services;

/// <summary>Checks whether an HTTP endpoint answers with a success status.</summary>
public interface IHttpPingService
{
    Task<bool> PingAsync(Uri url, CancellationToken cancellationToken = default);
}

public sealed class HttpPingService : IHttpPingService, IDisposable
{
    private readonly HttpClient _httpClient = new(new SocketsHttpHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(5) };

    public async Task<bool> PingAsync(Uri url, CancellationToken cancellationToken = default)
    {
        try
        {
            using var response = await _httpClient.GetAsync(url, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode;
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException && !cancellationToken.IsCancellationRequested)
        {
            return false;
        }
    }

    public void Dispose() => _httpClient.Dispose();
}
