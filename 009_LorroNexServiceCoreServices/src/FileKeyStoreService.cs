/*
 * Stores a single private key as plain text in a fixed file under the user profile, creating its
 * folder up front, and on Unix limits the file to owner read and write. Reads and existence checks
 * go straight to disk, with no cached copy.
 */
namespace LorroNex.Service.Core.Services;

/// <summary>
/// File-backed key store.
/// </summary>
public class FileKeyStoreService : IKeyStoreService
{
    private readonly string _keyFilePath;

    public FileKeyStoreService()
    {
        var keyDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorronex", "keys");
        Directory.CreateDirectory(keyDir);
        _keyFilePath = Path.Combine(keyDir, "private.key");
    }

    public Task<string?> GetPrivateKeyAsync()
    {
        try
        {
            // A missing file and any read error both yield null, so callers cannot tell the two
            // apart.
            if (!File.Exists(_keyFilePath)) return Task.FromResult<string?>(null);
            return Task.FromResult<string?>(File.ReadAllText(_keyFilePath));
        }
        catch
        {
            return Task.FromResult<string?>(null);
        }
    }

    public Task SavePrivateKeyAsync(string privateKey)
    {
        if (OperatingSystem.IsWindows())
        {
            File.WriteAllText(_keyFilePath, privateKey);
        }
        else
        {
            // An existing file is narrowed to 0600 before it is truncated and rewritten, because
            // UnixCreateMode applies only when the file is newly created.
            if (File.Exists(_keyFilePath))
            {
                File.SetUnixFileMode(_keyFilePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            }
            var options = new FileStreamOptions
            {
                Mode = FileMode.Create,
                Access = FileAccess.Write,
                UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite
            };
            using var writer = new StreamWriter(_keyFilePath, options);
            writer.Write(privateKey);
        }

        // File is sensitive — keep it 0600 on Unix.
        if (!OperatingSystem.IsWindows())
        {
            File.SetUnixFileMode(_keyFilePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }

        return Task.CompletedTask;
    }

    public Task DeletePrivateKeyAsync()
    {
        if (File.Exists(_keyFilePath))
        {
            File.Delete(_keyFilePath);
        }
        return Task.CompletedTask;
    }

    /// <summary>
    /// Checks existence only, so an empty or unreadable file still counts as present.
    /// </summary>
    public bool HasPrivateKey() => File.Exists(_keyFilePath);
}
