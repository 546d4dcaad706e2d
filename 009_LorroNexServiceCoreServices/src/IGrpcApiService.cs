/*
 * Declares a service started on a port and later stopped, reporting whether it runs, and sending
 * GET, POST and DELETE calls by path that return JsonElement results.
 */
using System.Text.Json;

namespace LorroNex.Service.Core.Services;

public interface IGrpcApiService
{
    Task StartAsync(int port, CancellationToken cancellationToken = default);
    Task StopAsync();
    bool IsRunning { get; }

    Task<JsonElement> GetAsync(string path, CancellationToken cancellationToken = default);
    Task<JsonElement> PostAsync(string path, object? body = null, CancellationToken cancellationToken = default);
    Task<JsonElement> DeleteAsync(string path, CancellationToken cancellationToken = default);
}
