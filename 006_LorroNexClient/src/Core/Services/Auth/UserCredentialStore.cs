using System.Text.Json;
using LorroNex.Client.Models.Auth;

namespace LorroNex.Client.Core.Services.Auth;

/// <summary>
/// Keeps the signed-in account session between runs in a per-user file readable by its owner
/// only (on Linux ~/.config/LorroNex/account-session.json).
/// </summary>
public sealed class UserCredentialStore
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };
    /// <summary>
    /// Serializes file access within this instance only; another instance on the same path is not
    /// covered.
    /// </summary>
    private readonly SemaphoreSlim _gate = new(1, 1);

    public UserCredentialStore(string? filePath = null)
    {
        // SpecialFolderOption.Create creates the per-user data folder when it is missing.
        FilePath = filePath ?? Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
            "LorroNex", "account-session.json");
    }

    public string FilePath { get; }

    public async Task SaveAsync(AuthSession session, CancellationToken cancellationToken = default)
    {
        await _gate.WaitAsync(cancellationToken);
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
            // Writing to a side file and then moving it means a reader sees either the old file or
            // the complete new one. A failed write leaves the old file untouched.
            var temp = FilePath + ".tmp";
            await using (var stream = new FileStream(temp, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Owner-only mode (0600) is set before any content is written. On Windows the file
                // keeps the folder's inherited permissions.
                if (!OperatingSystem.IsWindows())
                    File.SetUnixFileMode(temp, UnixFileMode.UserRead | UnixFileMode.UserWrite);
                await JsonSerializer.SerializeAsync(stream, session, JsonOptions, cancellationToken);
            }
            File.Move(temp, FilePath, overwrite: true);
        }
        finally
        {
            _gate.Release();
        }
    }

    /// <summary>Returns the stored session, or null when there is none or it cannot be read.</summary>
    public async Task<AuthSession?> LoadAsync(CancellationToken cancellationToken = default)
    {
        await _gate.WaitAsync(cancellationToken);
        try
        {
            if (!File.Exists(FilePath))
                return null;
            await using var stream = File.OpenRead(FilePath);
            var session = await JsonSerializer.DeserializeAsync<AuthSession>(stream, JsonOptions, cancellationToken);
            // A JSON null, or a session lacking a token or server address, counts as no session.
            return session is { AccessToken.Length: > 0, ServerUrl.Length: > 0 } ? session : null;
        }
        catch (Exception ex) when (ex is JsonException or IOException or UnauthorizedAccessException)
        {
            Serilog.Log.Warning(ex, "Stored account session at {Path} could not be read", FilePath);
            return null;
        }
        finally
        {
            _gate.Release();
        }
    }

    public async Task ClearAsync(CancellationToken cancellationToken = default)
    {
        await _gate.WaitAsync(cancellationToken);
        try
        {
            // Clearing when there is no file does nothing. A leftover .tmp file from a failed save
            // is not removed.
            if (File.Exists(FilePath))
                File.Delete(FilePath);
        }
        finally
        {
            _gate.Release();
        }
    }
}
