/*
 * Gives the node its identity and private key, and copies state over from older config locations.
 * KeyManager resolves the key in three steps. First it looks for a key in secure storage under the
 * configured node ID. Next it takes a plaintext base64 key from the config, moves it into secure
 * storage and blanks it. Last it generates a fresh X25519 key pair with a new node ID. KeyManager
 * does not persist the public key; it derives it from the private key each time.
 * LegacyStateMigrator is a separate best-effort step that copies an older config, its .environment
 * file and key files once, guarded by a marker file.
 */
using System.Security.Cryptography;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using TransportWireGuard = WireGuard.NET;

namespace LorroNex.Client.Services;

/// <summary>
/// Creates node identity on first run and persists it through ConfigService.
/// </summary>
public class KeyManager : IKeyManager
{
    private readonly IConfigService _configService;
    private readonly ISecureKeyStorage _secureKeyStorage;

    public KeyManager(IConfigService configService, ISecureKeyStorage? secureKeyStorage = null)
    {
        // A null config service throws. A null storage argument falls back to the default from
        // SecureKeyStorageFactory.
        _configService = configService ?? throw new ArgumentNullException(nameof(configService));
        _secureKeyStorage = secureKeyStorage ?? SecureKeyStorageFactory.Create();
    }

    public async Task<NodeIdentity> GenerateOrLoadKeysAsync()
    {
        var config = _configService.Config;

        // 首先尝试从安全存储加载
        if (!string.IsNullOrEmpty(config.Node.Id))
        {
            // Secure storage is keyed by node ID, so this lookup only happens once the config has
            // an ID. A null result falls through to the plaintext path.
            var privateKeyBytes = await _secureKeyStorage.RetrievePrivateKeyAsync(config.Node.Id);
            if (privateKeyBytes != null)
            {
                var privateKeyBase64 = Convert.ToBase64String(privateKeyBytes);
                // Only the private key comes from storage; the public key is derived from it here.
                var publicKey = TransportWireGuard.Crypto.X25519Crypto.GeneratePublicKey(privateKeyBytes);
                Log.Information("Loaded keys from secure storage for node {NodeId}", config.Node.Id);
                return new NodeIdentity
                {
                    NodeId = config.Node.Id,
                    PrivateKey = privateKeyBase64,
                    PublicKey = Convert.ToBase64String(publicKey)
                };
            }
        }

        // 如果安全存储中没有，检查配置文件中的明文私钥
        if (!string.IsNullOrEmpty(config.Node.PrivateKey) &&
            !string.IsNullOrEmpty(config.Node.Id))
        {
            // The config holds base64 text. A malformed value makes FromBase64String throw, and
            // the exception leaves this method before anything is stored or saved.
            var privateKeyBytes = Convert.FromBase64String(config.Node.PrivateKey);
            var publicKeyBytes = TransportWireGuard.Crypto.X25519Crypto.GeneratePublicKey(privateKeyBytes);
            // The returned identity keeps this original string, so callers still receive the key
            // after the config copy is blanked below.
            var privateKeyBase64 = config.Node.PrivateKey;

            // 迁移到安全存储
            await MigrateToSecureStorage(config.Node.Id, privateKeyBytes);

            // 清除配置文件中的明文私钥
            config.Node.PrivateKey = string.Empty;
            await _configService.SaveConfigAsync(config);
            Log.Information("Migrated keys from config to secure storage for node {NodeId}", config.Node.Id);

            return new NodeIdentity
            {
                NodeId = config.Node.Id,
                PrivateKey = privateKeyBase64,
                PublicKey = Convert.ToBase64String(publicKeyBytes)
            };
        }

        // 生成新密钥
        var identity = GenerateNewKeys();
        // The new ID is saved to the config before the private key goes to secure storage. The new
        // private key itself is not written to the config.
        config.Node.Id = identity.NodeId;
        await _configService.SaveConfigAsync(config);

        // Converts the base64 produced by GenerateNewKeys back into the raw bytes that storage
        // takes.
        var privateKey = Convert.FromBase64String(identity.PrivateKey);
        await _secureKeyStorage.StorePrivateKeyAsync(identity.NodeId, privateKey);
        Log.Information("Generated new keys for node {NodeId} using {StorageType}",
            identity.NodeId, _secureKeyStorage.StorageType);
        return identity;
    }

    private NodeIdentity GenerateNewKeys()
    {
        var privateKey = TransportWireGuard.Crypto.X25519Crypto.GeneratePrivateKey();
        var publicKey = TransportWireGuard.Crypto.X25519Crypto.GeneratePublicKey(privateKey);

        // NodeId is "node-" followed by the GUID's 32 hex digits without hyphens, which is the N
        // format.
        return new NodeIdentity
        {
            NodeId = $"node-{Guid.NewGuid():N}",
            PrivateKey = Convert.ToBase64String(privateKey),
            PublicKey = Convert.ToBase64String(publicKey)
        };
    }

    public string DerivePublicKey(string privateKeyBase64)
    {
        // A pure conversion with no storage access: a base64 private key goes in and a base64
        // X25519 public key comes out. Invalid base64 throws from FromBase64String.
        var privateKey = Convert.FromBase64String(privateKeyBase64);
        var publicKey = TransportWireGuard.Crypto.X25519Crypto.GeneratePublicKey(privateKey);
        return Convert.ToBase64String(publicKey);
    }

    /// <summary>
    /// 从安全存储加载私钥
    /// </summary>
    public async Task<byte[]?> GetPrivateKeyFromSecureStorageAsync(string nodeId)
    {
        // Passes storage's result through unchanged, without the plaintext-config fallback that
        // GenerateOrLoadKeysAsync uses.
        return await _secureKeyStorage.RetrievePrivateKeyAsync(nodeId);
    }

    /// <summary>
    /// 迁移到安全存储
    /// </summary>
    private async Task MigrateToSecureStorage(string nodeId, byte[] privateKey)
    {
        try
        {
            await _secureKeyStorage.StorePrivateKeyAsync(nodeId, privateKey);
            Log.Debug("Migrated private key to secure storage for node {NodeId}", nodeId);
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to migrate private key to secure storage for node {NodeId}", nodeId);
            // Rethrows after logging, so GenerateOrLoadKeysAsync stops before it blanks and saves
            // the plaintext key. The plaintext key is cleared only once the secure copy has been
            // written.
            throw;
        }
    }

    /// <summary>
    /// 删除客户端密钥（用于注销）
    /// </summary>
    public async Task<bool> DeleteKeysAsync(string nodeId)
    {
        try
        {
            var deleted = await _secureKeyStorage.DeletePrivateKeyAsync(nodeId);
            if (deleted)
            {
                Log.Information("Deleted keys for node {NodeId}", nodeId);
            }
            return deleted;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to delete keys for node {NodeId}", nodeId);
            // A false return covers both "nothing deleted" and "storage threw", so callers cannot
            // tell the two apart.
            return false;
        }
    }
}

/// <summary>
/// 旧版状态迁移器：检测旧位置的 config.yaml（含 NodeToken），
/// 自动搬运配置/密钥/.environment，避免重复注册。
/// 仅迁移一次：写入迁移标记防止反复覆盖。
/// </summary>
public static class LegacyStateMigrator
{
    /// <summary>
    /// The marker lives in the target config directory. Its presence alone stops every later
    /// migration attempt, whatever it contains.
    /// </summary>
    private const string MarkerFileName = ".migrated-from-legacy";

    public static void MigrateConfigIfNeeded(string targetConfigPath)
    {
        try
        {
            // The early returns run in order: no legacy config found, legacy and target are the
            // same file, the target path has no directory, the marker already exists, the legacy
            // config has no node token. Only CreateDirectory runs before the marker check.
            var legacyConfigPath = FindLegacyConfigPath();
            if (string.IsNullOrEmpty(legacyConfigPath))
            {
                return;
            }

            if (PathsEqual(legacyConfigPath, targetConfigPath))
            {
                return;
            }

            var targetDir = Path.GetDirectoryName(targetConfigPath);
            if (string.IsNullOrEmpty(targetDir))
            {
                return;
            }
            Directory.CreateDirectory(targetDir);

            var markerPath = Path.Combine(targetDir, MarkerFileName);
            if (File.Exists(markerPath))
            {
                return;
            }

            var legacyToken = ReadNodeToken(legacyConfigPath);
            if (string.IsNullOrEmpty(legacyToken))
            {
                Log.Debug("Legacy config {Path} has no node token, skip migration", legacyConfigPath);
                return;
            }

            var targetToken = File.Exists(targetConfigPath) ? ReadNodeToken(targetConfigPath) : null;
            // A target that already has a node token is treated as registered. The marker is
            // written so later runs skip, and the target config is left untouched.
            if (!string.IsNullOrEmpty(targetToken))
            {
                WriteMarker(markerPath, "target-already-registered");
                return;
            }

            // The legacy file is copied as raw text without re-serializing, so YAML keys that
            // ClientConfig does not model are kept.
            var content = File.ReadAllText(legacyConfigPath);

            if (File.Exists(targetConfigPath))
            {
                // Backs up any existing target config under a name with a local-time
                // yyyyMMddHHmmss suffix. A failed backup is only logged, and migration continues.
                var backup = targetConfigPath + $".premigrate-{DateTime.Now:yyyyMMddHHmmss}";
                try { File.Copy(targetConfigPath, backup, true); } catch (Exception e) { Log.Debug(e, "Backup placeholder config failed"); }
            }

            // The content is written to a .migrating sibling and then moved over the target with
            // overwrite. An interrupted write therefore leaves only the temporary file, not a
            // half-written config.
            var tmpPath = targetConfigPath + ".migrating";
            File.WriteAllText(tmpPath, content);
            File.Move(tmpPath, targetConfigPath, true);

            // These copies run after the config is in place and swallow their own errors, so a
            // migrated config can end up without the environment file or keys.
            CopyLegacyEnvironment(legacyConfigPath, targetDir);
            CopyLegacyKeys(legacyConfigPath, targetDir);

            // The marker records the source path and is written last, so an exception earlier in
            // this try leaves no marker.
            WriteMarker(markerPath, $"from={legacyConfigPath}");

            Log.Information("Migrated legacy client config {From} -> {To}", legacyConfigPath, targetConfigPath);
        }
        catch (Exception ex)
        {
            // 迁移失败不应该阻止客户端启动
            Log.Warning(ex, "Legacy config migration failed (ignored)");
        }
    }

    /// <summary>
    /// 在常见位置寻找可能的旧版配置：
    /// 1. 当前用户自己的旧配置位置
    /// 2. 由安装器管理时（Windows），所有用户 Profile 下的 LocalAppData\LorroNex
    /// 按最近修改时间排序选择文件。
    /// </summary>
    private static string? FindLegacyConfigPath()
    {
        var candidates = new List<string>();

        var ownLegacy = GetOwnLegacyConfigPath();
        if (!string.IsNullOrEmpty(ownLegacy) && File.Exists(ownLegacy))
        {
            candidates.Add(ownLegacy);
        }

        if (OperatingSystem.IsWindows() &&
            ClientPaths.IsInstallerManaged)
        {
            candidates.AddRange(EnumerateUserProfileLegacyConfigs());
        }

        if (candidates.Count == 0)
        {
            return null;
        }

        // Files that no longer exist are dropped before sorting. If none remain, FirstOrDefault
        // gives null, which the caller treats as nothing to migrate. OrderByDescending is stable,
        // so on equal write times the current user's own path, added first, wins.
        return candidates
            .Select(p => new FileInfo(p))
            .Where(fi => fi.Exists)
            .OrderByDescending(fi => fi.LastWriteTimeUtc)
            .Select(fi => fi.FullName)
            .FirstOrDefault();
    }

    private static IEnumerable<string> EnumerateUserProfileLegacyConfigs()
    {
        var results = new List<string>();
        try
        {
            // The Users folder sits at the root of the drive that holds the Windows directory,
            // falling back to C:\ when that root is null.
            var systemRoot = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Windows)) ?? @"C:\";
            var usersDir = Path.Combine(systemRoot, "Users");
            if (!Directory.Exists(usersDir))
            {
                return results;
            }

            foreach (var profileDir in Directory.EnumerateDirectories(usersDir))
            {
                // Each profile is probed at AppData\Local\LorroNex\config.yaml. A probe that
                // throws is logged and skipped, so one unreadable profile does not stop the scan.
                var probe = Path.Combine(
                [
                    profileDir, "AppData", "Local", "LorroNex", "config.yaml"
                ]);
                try
                {
                    if (File.Exists(probe))
                    {
                        results.Add(probe);
                    }
                }
                catch (Exception e) { Log.Debug(e, "Probe legacy config failed: {Path}", probe); }
            }
        }
        catch (Exception e) { Log.Debug(e, "Enumerate user profile legacy configs failed"); }
        return results;
    }

    private static string? GetOwnLegacyConfigPath()
    {
        // Windows uses LocalAppData\LorroNex\config.yaml. Other systems use
        // .config/lorronex/config.yaml under the home folder. Null is returned when the needed
        // folder is unknown.
        if (OperatingSystem.IsWindows())
        {
            var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(local)) return null;
            return Path.Combine(local, "LorroNex", "config.yaml");
        }

        var userHome = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        if (!string.IsNullOrEmpty(userHome))
        {
            return Path.Combine(userHome, ".config", "lorronex", "config.yaml");
        }
        return null;
    }

    private static void CopyLegacyEnvironment(string legacyConfigPath, string targetDir)
    {
        try
        {
            var legacyEnv = Path.Combine(Path.GetDirectoryName(legacyConfigPath) ?? ".", ".environment");
            var targetEnv = Path.Combine(targetDir, ".environment");
            // An existing .environment in the target is never overwritten.
            if (File.Exists(legacyEnv) && !File.Exists(targetEnv))
            {
                File.Copy(legacyEnv, targetEnv);
            }
        }
        catch (Exception e) { Log.Debug(e, "Copy legacy .environment failed"); }
    }

    private static void CopyLegacyKeys(string legacyConfigPath, string targetDir)
    {
        try
        {
            // Prefers a Keys folder beside the legacy config, falling back to
            // ClientPaths.GetLegacyKeyDirectory when that folder is absent.
            var legacyKeysDir = Path.Combine(Path.GetDirectoryName(legacyConfigPath) ?? ".", "Keys");
            if (!Directory.Exists(legacyKeysDir))
            {
                legacyKeysDir = ClientPaths.GetLegacyKeyDirectory();
            }
            if (string.IsNullOrEmpty(legacyKeysDir) || !Directory.Exists(legacyKeysDir))
            {
                return;
            }

            var targetKeysDir = Path.Combine(targetDir, "Keys");
            Directory.CreateDirectory(targetKeysDir);

            // Only *.key files are copied. A file already present in the target is left alone and
            // is not re-encrypted; each newly copied file is re-encrypted in place.
            foreach (var file in Directory.EnumerateFiles(legacyKeysDir, "*.key"))
            {
                var dest = Path.Combine(targetKeysDir, Path.GetFileName(file));
                if (!File.Exists(dest))
                {
                    File.Copy(file, dest);
                    ReEncryptForMachineScope(dest);
                }
            }
        }
        catch (Exception e) { Log.Debug(e, "Copy legacy keys failed"); }
    }

    private static void ReEncryptForMachineScope(string keyFile)
    {
        if (!OperatingSystem.IsWindows())
        {
            return;
        }

        try
        {
            var encryptedBytes = File.ReadAllBytes(keyFile);
            byte[] decrypted;
            try
            {
                // Each file is treated as a DPAPI blob for the current user. A file that cannot be
                // unprotected in that scope is left exactly as copied.
                decrypted = ProtectedData.Unprotect(encryptedBytes, null, DataProtectionScope.CurrentUser);
            }
            catch (CryptographicException)
            {
                return;
            }

            // LocalMachine scope lets any account on this machine unprotect the key, not only the
            // user who ran the migration.
            var reEncrypted = ProtectedData.Protect(decrypted, null, DataProtectionScope.LocalMachine);
            File.WriteAllBytes(keyFile, reEncrypted);
            Log.Information("Re-encrypted legacy private key for machine scope: {File}", keyFile);
        }
        catch (Exception e)
        {
            Log.Warning(e, "Re-encrypt legacy key failed (kept as-is): {File}", keyFile);
        }
    }

    private static string? ReadNodeToken(string configPath)
    {
        try
        {
            // UnderscoredNamingConvention maps NodeToken to the node_token key, and unknown keys
            // are ignored. Any read or parse failure yields null, which callers treat as no token.
            var deserializer = new YamlDotNet.Serialization.DeserializerBuilder()
                .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
                .IgnoreUnmatchedProperties()
                .Build();
            var config = deserializer.Deserialize<ClientConfig>(File.ReadAllText(configPath));
            return config?.Control?.NodeToken;
        }
        catch (Exception e)
        {
            Log.Debug(e, "Read node token failed for {Path}", configPath);
            return null;
        }
    }

    private static void WriteMarker(string markerPath, string content)
    {
        try
        {
            // The marker text is a local-time round-trip timestamp line followed by the reason
            // line. A failed write is only logged.
            File.WriteAllText(markerPath, $"migrated_at={DateTime.Now:O}{Environment.NewLine}{content}{Environment.NewLine}");
        }
        catch (Exception e) { Log.Debug(e, "Write migration marker failed"); }
    }

    /// <summary>
    /// Compares full paths case-insensitively on every platform, so relative and absolute forms of
    /// the same file match.
    /// </summary>
    private static bool PathsEqual(string a, string b) =>
        string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.OrdinalIgnoreCase);
}
