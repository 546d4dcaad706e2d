/*
 * Validates a force-update request and either reports that the running version already matches or
 * has UpdateService download the package through StagePackageAsync. StagePackageAsync accepts only
 * HTTPS, a version that is usable as a single directory name, a non-empty body and a matching hash
 * before it writes anything to disk. CheckForUpdatesAsync only reads what staging left under the
 * updates directory and does no network access. _onUpdateStarted runs only after a package was
 * staged successfully.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Text.Json;
using LorroNex.Client.Core.Services.Core.SubServices;

namespace LorroNex.Client.Services;

/// <summary>
/// Handles the server's force-update message (a <see cref="ForceUpdatePayload"/> as JSON): the
/// package is downloaded over HTTPS, checked against its SHA-256 and staged in
/// &lt;data dir&gt;/updates/&lt;version&gt;/ for the installer of the platform package to pick up.
/// </summary>
public class ClientUpdateService : IClientUpdateService
{
    /// <summary>
    /// Web defaults read camelCase property names case-insensitively.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new(JsonSerializerDefaults.Web);
    /// <summary>
    /// The single shared client uses the default GetAsync behaviour, which buffers the whole body,
    /// so the five-minute timeout covers the entire download.
    /// </summary>
    private static readonly HttpClient HttpClient = new() { Timeout = TimeSpan.FromMinutes(5) };

    private readonly IConfigService _configService;
    private readonly Func<Task>? _onUpdateStarted;

    public ClientUpdateService(IConfigService configService, Func<Task>? onUpdateStarted = null)
    {
        _configService = configService;
        _onUpdateStarted = onUpdateStarted;
    }

    private static string UpdatesDirectory => Path.Combine(ClientPaths.ResolveDataDirectory(), "updates");

    public string GetCurrentVersion() => LorroNex.Client.Core.Infrastructure.VersionInfo.Version;

    public async Task<bool> ProcessForceUpdateAsync(string payload)
    {
        ForceUpdatePayload? update;
        try
        {
            update = JsonSerializer.Deserialize<ForceUpdatePayload>(payload, JsonOptions);
        }
        catch (JsonException ex)
        {
            Serilog.Log.Warning(ex, "Force update payload is not valid JSON");
            return false;
        }

        // All three fields are needed: the version names the staging directory, and the URL and
        // hash drive the download and its check.
        if (update == null || string.IsNullOrWhiteSpace(update.TargetVersion)
            || string.IsNullOrWhiteSpace(update.DownloadUrl) || string.IsNullOrWhiteSpace(update.Sha256))
        {
            Serilog.Log.Warning("Force update payload lacks target version, download URL or SHA-256");
            return false;
        }

        var current = GetCurrentVersion();
        // A matching version counts as success without downloading anything, so a repeated message
        // for the running version still returns true.
        if (string.Equals(update.TargetVersion, current, StringComparison.OrdinalIgnoreCase))
        {
            Serilog.Log.Information("Force update to {Version}: already running that version", current);
            return true;
        }

        Serilog.Log.Information("Force update {Current} -> {Target} (node {NodeId}, forced at {ForcedAt})",
            current, update.TargetVersion, _configService.Config.Node.Id, update.ForcedAt);

        // StagePackageAsync is passed in as the installer step. The update is marked mandatory and
        // carries no signature.
        var updater = new UpdateService(current, installer: StagePackageAsync);
        var result = await updater.ApplyUpdateAsync(
            new UpdateInfo(update.TargetVersion, update.DownloadUrl, update.Sha256, Signature: null, Mandatory: true));
        if (!result.Success)
        {
            Serilog.Log.Warning("Force update to {Version} failed: {Error}", update.TargetVersion, result.Error);
            return false;
        }

        // The callback runs only after staging succeeded. An exception it throws reaches the
        // caller of ProcessForceUpdateAsync.
        if (_onUpdateStarted != null)
            await _onUpdateStarted();
        return true;
    }

    /// <summary>Reports the newest staged package that differs from the running version.</summary>
    public Task<UpdateCheckResult> CheckForUpdatesAsync()
    {
        var current = GetCurrentVersion();
        var result = new UpdateCheckResult { CurrentVersion = current };
        if (!Directory.Exists(UpdatesDirectory))
            return Task.FromResult(result);

        // Picks the most recently written version directory that holds a file and is not the
        // running version. For example, when running 2.1.0 with updates/2.1.0 and updates/2.2.0
        // both filled, 2.2.0 is chosen even if 2.1.0 was written later.
        var staged = Directory.GetDirectories(UpdatesDirectory)
            .Select(d => new DirectoryInfo(d))
            .Where(d => d.EnumerateFiles().Any() && !string.Equals(d.Name, current, StringComparison.OrdinalIgnoreCase))
            .OrderByDescending(d => d.LastWriteTimeUtc)
            .FirstOrDefault();
        if (staged != null)
        {
            result.UpdateAvailable = true;
            result.LatestVersion = staged.Name;
            // The download URL reported here is the local path of the staged file, not the remote
            // address.
            result.DownloadUrl = staged.EnumerateFiles().First().FullName;
            result.IsForced = true;
        }
        return Task.FromResult(result);
    }

    private static async Task<UpdateResult> StagePackageAsync(UpdateInfo info)
    {
        if (!info.DownloadUrl.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            return new UpdateResult(false, "insecure or missing download url");
        // The version becomes a directory name, so a value such as "../x" or one containing a path
        // separator is refused before any download.
        if (info.Version.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || info.Version.Contains(".."))
            return new UpdateResult(false, "invalid target version");

        using var response = await HttpClient.GetAsync(info.DownloadUrl);
        if (!response.IsSuccessStatusCode)
            return new UpdateResult(false, $"download failed: HTTP {(int)response.StatusCode}");

        var content = await response.Content.ReadAsByteArrayAsync();
        // Convert.ToHexString gives uppercase hex, and the expected hash is trimmed and compared
        // without regard to case. An empty body is rejected even when its hash matches.
        var actual = Convert.ToHexString(SHA256.HashData(content));
        if (content.Length == 0 || !string.Equals(actual, info.Sha256.Trim(), StringComparison.OrdinalIgnoreCase))
            return new UpdateResult(false, "downloaded payload sha256 mismatch");

        var dir = Path.Combine(UpdatesDirectory, info.Version);
        Directory.CreateDirectory(dir);
        var fileName = Path.GetFileName(new Uri(info.DownloadUrl).LocalPath);
        if (string.IsNullOrEmpty(fileName))
            fileName = "package";
        var path = Path.Combine(dir, fileName);
        // An earlier file of the same name in the same version directory is overwritten.
        await File.WriteAllBytesAsync(path, content);
        Serilog.Log.Information("Update {Version} staged at {Path} ({Bytes} bytes, sha256 verified)", info.Version, path, content.Length);
        return new UpdateResult(true, RequiresRestart: true);
    }
}
