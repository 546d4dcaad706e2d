using System.Diagnostics;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using Serilog;

namespace LorroNex.Client.Core.Services.Core.SubServices;

/// <summary>
/// Represents an available client update manifest.
/// </summary>
public sealed record UpdateInfo(
    string Version,
    string DownloadUrl,
    string Sha256,
    string? Signature,
    bool Mandatory);

/// <summary>
/// Result of applying an update.
/// </summary>
public sealed record UpdateResult(
    bool Success,
    string? Error = null,
    bool RequiresRestart = false,
    string? PreviousVersion = null);

/// <summary>
/// Update service: asks an optional manifest fetcher for an available update and applies it
/// through an optional installer, or by default downloads the payload over HTTPS.
/// </summary>
public sealed class UpdateService : IUpdateService
{
    /// <summary>
    /// Shared by all instances. GetAsync buffers the whole body by default, so the 5-minute timeout
    /// covers the full download.
    /// </summary>
    private static readonly HttpClient _httpClient = new()
    {
        Timeout = TimeSpan.FromMinutes(5)
    };
    private readonly Func<string, Task<UpdateInfo?>>? _manifestFetcher;
    private readonly Func<UpdateInfo, Task<UpdateResult>>? _installer;

    public string CurrentVersion { get; }

    public UpdateService(
        string? currentVersion = null,
        Func<string, Task<UpdateInfo?>>? manifestFetcher = null,
        Func<UpdateInfo, Task<UpdateResult>>? installer = null)
    {
        // The "unknown" fallback is the value handed to the fetcher and compared against manifest
        // versions.
        CurrentVersion = currentVersion ?? "unknown";
        _manifestFetcher = manifestFetcher;
        _installer = installer;
    }

    /// <summary>
    /// Never throws. Fetch failures are logged and reported as null, the same as "no update".
    /// </summary>
    public async Task<UpdateInfo?> CheckForUpdateAsync(CancellationToken ct = default)
    {
        try
        {
            if (_manifestFetcher is not null)
            {
                var info = await _manifestFetcher(CurrentVersion);
                if (info is null)
                {
                    Log.Information("UpdateService: no update available (current={Version})", CurrentVersion);
                    return null;
                }
                // Only an exact match (ignoring case) counts as current. There is no ordering, so
                // any different version, older or newer, is returned.
                if (string.Equals(info.Version, CurrentVersion, StringComparison.OrdinalIgnoreCase))
                {
                    Log.Debug("UpdateService: manifest version equals current ({Version})", CurrentVersion);
                    return null;
                }
                Log.Information("UpdateService: update available {Current} -> {New}", CurrentVersion, info.Version);
                return info;
            }

            Log.Debug("UpdateService: no manifest fetcher configured, returning null");
            return null;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "UpdateService: CheckForUpdateAsync failed");
            return null;
        }
    }

    /// <summary>
    /// Never throws. Failures come back as Success=false, with the exception message as Error.
    /// </summary>
    public async Task<UpdateResult> ApplyUpdateAsync(UpdateInfo info, CancellationToken ct = default)
    {
        if (info is null)
            return new UpdateResult(false, "info is null");

        try
        {
            // A bound installer replaces the default path entirely, and its result is returned
            // unchanged.
            if (_installer is not null)
                return await _installer(info);

            // Default behaviour: validate the download URL and download the payload.
            // If the hosting environment does not provide an installer, a valid +
            // reachable URL whose payload matches the manifest SHA-256 is still
            // reported as a failure, since nothing is installed or kept.
            if (string.IsNullOrEmpty(info.DownloadUrl) ||
                !info.DownloadUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                return new UpdateResult(false, "insecure or missing download url");
            }

            using var resp = await _httpClient.GetAsync(info.DownloadUrl, ct);
            if (!resp.IsSuccessStatusCode)
            {
                return new UpdateResult(false, $"download failed: HTTP {(int)resp.StatusCode}");
            }

            // The whole payload is held in memory for hashing.
            var content = await resp.Content.ReadAsByteArrayAsync(ct);
            if (content.Length == 0)
                return new UpdateResult(false, "downloaded payload is empty");

            if (string.IsNullOrWhiteSpace(info.Sha256))
                return new UpdateResult(false, "missing sha256 in update manifest");

            // ToHexString gives 64 uppercase hex characters. The manifest value is trimmed and
            // compared ignoring case, so lowercase or padded hashes still match.
            var actualHash = Convert.ToHexString(SHA256.HashData(content));
            if (!string.Equals(actualHash, info.Sha256.Trim(), StringComparison.OrdinalIgnoreCase))
            {
                Log.Warning("UpdateService: sha256 mismatch for version {Version}", info.Version);
                return new UpdateResult(false, "downloaded payload sha256 mismatch");
            }

            Log.Information("UpdateService: downloaded {Bytes} bytes for version {Version} (no installer bound)",
                content.Length, info.Version);
            // The download is verified but nothing is installed or kept, so this is not a success.
            return new UpdateResult(false, "no installer bound; payload was not installed", PreviousVersion: CurrentVersion);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "UpdateService: ApplyUpdateAsync failed for version {Version}", info.Version);
            return new UpdateResult(false, ex.Message);
        }
    }
}
