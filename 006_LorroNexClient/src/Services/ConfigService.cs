/*
 * Keeps the client's YAML configuration on disk and in memory, with one file per named profile
 * next to the default one and a small pointer file that remembers which profile is active. Reads
 * go through a lazily filled cache, while saves, refreshes and profile switches share one async
 * gate and then swap the cache under a plain lock. Given a server URL, the code either reuses a
 * profile already bound to that server, takes over or copies the default profile's registration,
 * or creates a blank profile with a new node id. Each file it writes has its access rights
 * narrowed afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LorroNex.Client.Models;
using LorroNex.Client.Models.Config;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Expects InitializeAsync before normal use, so that the directory and a config file exist; the
/// Config getter still works without it and yields an empty ClientConfig when no file exists.
/// </summary>
public class ConfigService : IConfigService, IDisposable
{
    /// <summary>
    /// Full path of the default config.yaml; every profile file is derived from its directory, base
    /// name and extension.
    /// </summary>
    private readonly string _baseConfigPath;
    /// <summary>
    /// Null or empty means the default profile; any other value names a file
    /// config.&lt;name&gt;.yaml.
    /// </summary>
    private string? _currentEnvironment;
    private readonly string _envFilePath;
    /// <summary>
    /// Null until the first read; every write path replaces it with the config that is now current.
    /// </summary>
    private ClientConfig? _configCache;
    private bool _disposed;
    /// <summary>
    /// Guards only the cache swap, and is always taken inside the async gate, never the other way
    /// round, so the two locks cannot deadlock each other.
    /// </summary>
    private readonly object _configLock = new object();
    /// <summary>
    /// Single-entry gate that serializes file writes, reloads and profile switches across awaits,
    /// where a plain lock cannot be held.
    /// </summary>
    private readonly SemaphoreSlim _configLockAsync = new SemaphoreSlim(1, 1);

    public ConfigService()
    {
        // The base path must be set first, because the pointer-file path and the active config
        // path are both derived from it.
        _baseConfigPath = GetBaseConfigPath();
        // The environment-profile pointer file lives in the same directory as config.yaml.
        _envFilePath = Path.Combine(Path.GetDirectoryName(_baseConfigPath) ?? ".", ".environment");
        // Restores the profile chosen in an earlier run; without the pointer file the default
        // profile is used.
        _currentEnvironment = LoadCurrentEnvironment();

        Log.Information("[VM-CONFIG-PATH] Configuration file in use: {ConfigPath} (environment profile: {Environment})",
            GetConfigPathForEnvironment(_currentEnvironment), _currentEnvironment ?? "default");
    }

    public ClientConfig Config
    {
        get
        {
            // Double-checked locking: the outer test skips the lock on the common path, and the
            // inner test keeps two racing readers from both loading the file.
            ThrowIfDisposed();
            if (_configCache == null)
            {
                lock (_configLock)
                {
                    if (_configCache == null)
                    {
                        _configCache = LoadConfigSafe();
                    }
                }
            }
            // Never null here, since LoadConfigSafe falls back to an empty ClientConfig when the
            // file is missing or unreadable.
            return _configCache!;
        }
    }

    /// <summary>
    /// Resolved on each read, so it follows profile switches made through SetEnvironmentAsync.
    /// </summary>
    public string ConfigPath => GetConfigPathForEnvironment(_currentEnvironment);

    public string? CurrentEnvironment => _currentEnvironment;

    public async Task InitializeAsync(CancellationToken cancellationToken = default)
    {
        ThrowIfDisposed();

        // GetBaseConfigPath already creates this directory, so this check mostly covers a
        // directory removed after construction.
        var directory = Path.GetDirectoryName(_baseConfigPath);
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var configPath = GetConfigPathForEnvironment(_currentEnvironment);
        // Legacy migration runs only for the default profile, because named profiles did not exist
        // in the older layout.
        if (string.IsNullOrEmpty(_currentEnvironment))
        {
            LegacyStateMigrator.MigrateConfigIfNeeded(_baseConfigPath);
            // The migrator can move the legacy config to ConfigPath, so an earlier cached
            // load may now be stale.
            if (_configCache != null)
            {
                lock (_configLock) { _configCache = null; }
            }
        }
        // A first run writes a default config with a fresh node id and this machine's name;
        // SaveConfigAsync also fills the cache, so the load at the end is skipped in that case.
        if (!File.Exists(configPath))
        {
            var defaultConfig = new ClientConfig
            {
                Node = new NodeConfig
                {
                    Id = GenerateNodeId(),
                    Hostname = Environment.MachineName
                },
                Derp = new DerpConfig(),
                NatTraversal = new NatTraversalConfig()
            };

            await SaveConfigAsync(defaultConfig, cancellationToken);
        }
        else if (ClientPaths.IsInstallerManaged)
        {
            // An existing file gets its access rules reapplied only in installer-managed mode; a
            // newly created file is already protected by SaveConfigAsync.
            ProtectConfigFile(configPath);
        }

        // Loads the cache if neither the save above nor an earlier read has filled it.
        if (_configCache == null)
        {
            lock (_configLock)
            {
                if (_configCache == null)
                {
                    _configCache = LoadConfigSafe();
                }
            }
        }
    }

    public async Task SaveConfigAsync(ClientConfig config, CancellationToken cancellationToken = default)
    {
        ThrowIfDisposed();
        // Runs before the gate and changes the caller's object in place, so the caller sees the
        // restored domain URL too.
        PreserveDomainServerUrl(config);

        await _configLockAsync.WaitAsync(cancellationToken);
        try
        {
            var configPath = GetConfigPathForEnvironment(_currentEnvironment);
            // Underscored naming maps a property such as ServerUrl to server_url, matching the key
            // names the loaders expect.
            var yaml = new YamlDotNet.Serialization.SerializerBuilder()
                .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
                .Build()
                .Serialize(config);

            await File.WriteAllTextAsync(configPath, yaml, cancellationToken);
            // The file is written first and then restricted, so a failed write leaves the access
            // rules untouched.
            ProtectConfigFile(configPath);

            lock (_configLock)
            {
                // The cache holds the very object passed in, without the environment-variable
                // overrides that LoadConfig applies on a read from disk.
                _configCache = config;
            }

            Log.Debug("Configuration saved to {ConfigPath}", configPath);
        }
        finally
        {
            _configLockAsync.Release();
        }
    }
        /// <summary>
    /// When saving a config, restore the domain name for Control.ServerUrl if it's currently an IP.
    /// This ensures the client always has a domain-based URL for resilient reconnection even if DNS is initially unavailable.
    /// </summary>
    private static void PreserveDomainServerUrl(ClientConfig config)
    {
        // No URL, no Control section or a relative URL leaves the config unchanged.
        if (string.IsNullOrEmpty(config?.Control?.ServerUrl))
            return;

        // The trailing slash is trimmed so that the rebuilt URL and the original compare the same
        // way.
        if (!Uri.TryCreate(config!.Control.ServerUrl.TrimEnd('/'), UriKind.Absolute, out var serverUri))
            return;

        var host = serverUri.Host;
        if (string.IsNullOrEmpty(host))
            return;

        // If the host is an IP address, try to restore the stored original domain
        if (System.Net.IPAddress.TryParse(host, out _))
        {
            var originalDomain = config!.Control.OriginalServerDomain;
            if (!string.IsNullOrEmpty(originalDomain))
            {
                // Reconstruct URL using the original domain and the port from the current URL
                var builder = new UriBuilder(serverUri) { Host = originalDomain };
                // UriBuilder renders a trailing slash for an empty path; trimming it keeps the
                // stored form consistent.
                config.Control.ServerUrl = builder.Uri.ToString().TrimEnd('/');
                Log.Debug("Preserved domain ServerUrl: {Preserved} (was replaced with IP: {Ip})", config.Control.ServerUrl, host);
            }
            else
            {
                // No original domain stored: keep the IP (we cannot invent a domain).
                Log.Warning("ServerUrl is an IP address ({Ip}) but no original domain stored. Consider using domain for better resilience.", host);
            }
        }
    }

    /// <summary>
    /// Re-reads the active file, for example after another process has edited it, and picks up
    /// current environment-variable overrides.
    /// </summary>
    public async Task RefreshCacheAsync(CancellationToken cancellationToken = default)
    {
        ThrowIfDisposed();

        // Holding the gate keeps this reload from interleaving with a save or profile switch that
        // is writing the same file.
        await _configLockAsync.WaitAsync(cancellationToken);
        try
        {
            lock (_configLock)
            {
                _configCache = LoadConfigSafe();
            }
            Log.Information("Config cache refreshed successfully");
        }
        finally
        {
            _configLockAsync.Release();
        }
    }

    /// <summary>
    /// Any file read happens synchronously inside the Config getter, not on a background thread.
    /// </summary>
    public async Task<ClientConfig> LoadConfigAsync()
    {
        ThrowIfDisposed();
        return await Task.FromResult(Config);
    }

    /// <summary>
    /// 切换配置档案（null 或空字符串 = 默认档案 config.yaml）。
    /// 同一客户端绑定到多个网络时必须区分档案，否则会复用彼此的节点身份。
    /// </summary>
    public async Task SetEnvironmentAsync(string? environment)
    {
        ThrowIfDisposed();

        await _configLockAsync.WaitAsync();
        try
        {
            // Switching to the profile that is already active does nothing, so no file write and
            // no reload happen.
            if (_currentEnvironment != environment)
            {
                _currentEnvironment = environment;
                // The default profile is stored as an empty pointer file; on the next start the
                // trimmed empty string again resolves to config.yaml.
                File.WriteAllText(_envFilePath, environment ?? string.Empty);
                lock (_configLock)
                {
                    // A profile with no file yet loads as an empty ClientConfig;
                    // CreateEnvironmentAsync relies on this and then saves a full config over it.
                    _configCache = LoadConfigSafe();
                }
                Log.Information("Environment switched to: {Environment}", environment ?? "default");
            }
        }
        finally
        {
            _configLockAsync.Release();
        }
    }

    /// <summary>List all available configuration environments (profiles).</summary>
    /// <returns>List of environment names (without the "default" config file).</returns>
    public Task<IEnumerable<string>> ListEnvironmentsAsync()
    {
        ThrowIfDisposed();

        var configDir = Path.GetDirectoryName(_baseConfigPath);
        if (string.IsNullOrEmpty(configDir) || !Directory.Exists(configDir))
        {
            return Task.FromResult<IEnumerable<string>>(Array.Empty<string>());
        }

        var environments = new List<string>();
        // Files that the wildcard matches loosely are checked again by exact prefix and suffix
        // below.
        foreach (var file in Directory.GetFiles(configDir, "config.*.yaml"))
        {
            var fileName = Path.GetFileName(file);
            if (fileName.StartsWith("config.", StringComparison.OrdinalIgnoreCase) &&
                fileName.EndsWith(".yaml", StringComparison.OrdinalIgnoreCase))
            {
                // Cuts off the fixed prefix and suffix: config.prod-2.yaml gives prod-2, and
                // config..yaml gives an empty name that is skipped.
                var envPart = fileName.Substring("config.".Length, fileName.Length - "config.".Length - ".yaml".Length);
                if (envPart.Length > 0)
                {
                    environments.Add(envPart);
                }
            }
        }

        return Task.FromResult<IEnumerable<string>>(environments);
    }

    /// <summary>Load configuration for a specific environment without making it active.</summary>
    /// <param name="environment">Environment name (null = default).</param>
    /// <exception cref="FileNotFoundException">Configuration file does not exist for the environment.</exception>
    public async Task<ClientConfig> LoadEnvironmentConfigAsync(string? environment)
    {
        // Reads a profile without touching the cache or the active profile, and applies neither
        // environment-variable overrides nor validation.
        ThrowIfDisposed();

        await _configLockAsync.WaitAsync();
        try
        {
            // Null or empty selects config.yaml, which is how ResolveEnvironmentForServerAsync
            // reads the default profile.
            var configPath = GetConfigPathForEnvironment(environment);
            if (!File.Exists(configPath))
            {
                throw new FileNotFoundException($"Configuration file not found for environment: {environment}");
            }

            var yaml = await File.ReadAllTextAsync(configPath);
            var deserializer = new YamlDotNet.Serialization.DeserializerBuilder()
                .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
                .IgnoreUnmatchedProperties()
                .Build();

            // An empty or comment-only file deserializes to null and comes back as an empty
            // ClientConfig.
            return deserializer.Deserialize<ClientConfig>(yaml) ?? new ClientConfig();
        }
        finally
        {
            _configLockAsync.Release();
        }
    }

    /// <summary>
    /// 校验环境名：仅允许 1-64 位字母/数字/下划线/连字符（防止路径穿越与非法文件名）。
    /// </summary>
    public static bool IsValidEnvironmentName(string? name)
    {
        // Examples: prod_2 and eu-west pass, while a.b fails on the dot and a 65-character name
        // fails on length.
        if (string.IsNullOrEmpty(name) || name.Length > 64) return false;
        foreach (var c in name)
        {
            if (!(char.IsAsciiLetterOrDigit(c) || c == '_' || c == '-')) return false;
        }
        return true;
    }

    /// <summary>
    /// 从登录/注册时输入的服务器地址推导相对稳定的环境（档案）名。
    /// 目的：接入不同网络/租户时自动切换到各自独立的档案，避免共享同一份节点身份。
    /// 返回 null 表示无法安全推导（调用方应保持当前环境，避免错误切换）。
    /// 示例:
    ///   http://192.168.118.200:3000  → "192-168-118-200"
    /// </summary>
    public static string? DeriveEnvironmentName(string? serverUrl)
    {
        // Returns null on any input from which no stable name can be built, so that callers keep
        // the current profile.
        if (string.IsNullOrWhiteSpace(serverUrl)) return null;
        if (!Uri.TryCreate(serverUrl.Trim(), UriKind.Absolute, out var uri)) return null;
        var host = uri.Host;
        if (string.IsNullOrEmpty(host)) return null;

        string sanitized;
        // IP hosts keep every octet, since the first label alone would not tell two addresses in
        // the same network apart.
        if (System.Net.IPAddress.TryParse(host, out _))
        {
            // IP 地址：把 . 与 : 替换为连字符（IPv6 含冒号，Windows 档案名不能含冒号）
            sanitized = host.Replace(':', '-').Replace('.', '-');
        }
        else
        {
            // 域名：取首个标签
            sanitized = host.Split('.')[0];
        }

        // Example for a domain host: a first label of Office_1 is lowercased to office_1 and
        // passes unchanged, while any other character becomes a hyphen.
        var sb = new StringBuilder(sanitized.Length);
        foreach (var c in sanitized.ToLowerInvariant())
        {
            // 标准化：允许 ASCII 字母数字及 - / _，其余替换成连字符
            sb.Append((char.IsAsciiLetterOrDigit(c) || c == '-' || c == '_') ? c : '-');
        }
        // Leading and trailing hyphens left by replaced characters are trimmed, so a label made
        // only of such characters ends up empty and fails validation.
        sanitized = sb.ToString().Trim('-');

        // 长度/合法性兜底：不符合档案命名规范则返回 null（不自动切换）
        if (!IsValidEnvironmentName(sanitized)) return null;
        return sanitized;
    }


    /// <summary>
    /// 将服务器 URL 规整为稳定身份键：主机 + 显式端口。
    /// 尾斜杠/路径差异不应被视为不同控制平面。
    /// </summary>
    public static string GetServerIdentityKey(string? serverUrl)
    {
        // An empty key marks an unusable URL; comparisons in this class then match only other
        // unusable URLs.
        if (string.IsNullOrWhiteSpace(serverUrl)) return string.Empty;
        if (!Uri.TryCreate(serverUrl.Trim().TrimEnd('/'), UriKind.Absolute, out var uri))
            return string.Empty;
        return $"{uri.Host}:{uri.Port}";
    }

    /// <summary>
    /// 检查/创建环境后再建立控制面连接。
    /// - 优先复用 control.server_url 一致的既有档案；
    /// - 若 default 档案属于同一服务器且身份完整，则收编为命名档案（保留身份，不重新注册）；
    /// - 若 default 档案身份完整但属于其他服务器，则复制为候选命名档案；
    /// - 否则仅在当前档案已有注册数据时为新服务器建立空白档案，空档案则沿用。
    /// 返回值表示本次是否切换/创建了环境，调用方应据此重载配置。
    /// </summary>
    public async Task<bool> ResolveEnvironmentForServerAsync(string? serverUrl, CancellationToken cancellationToken = default)
    {
        ThrowIfDisposed();
        if (string.IsNullOrWhiteSpace(serverUrl)) return false;

        // target identifies the server, while baseName only chooses the file name; two servers can
        // share a baseName and are then told apart by slot numbers.
        var target = GetServerIdentityKey(serverUrl);
        var baseName = DeriveEnvironmentName(serverUrl);
        if (string.IsNullOrEmpty(baseName))
        {
            Log.Information("ResolveEnvironment: 无法从 {ServerUrl} 推导安全环境名，保持当前环境 {Env}", serverUrl, _currentEnvironment ?? "default");
            return false;
        }

        // matched means a profile file already points at this server; otherwise slotName and
        // slotPath name the first free file.
        var (matched, slotName, slotPath) = FindEnvironmentSlot(baseName, target);
        if (matched)
        {
            // The profile is already active when the names are equal, so no reload is needed, yet
            // true still reports the profile as resolved.
            if (!string.Equals(_currentEnvironment, slotName, StringComparison.Ordinal))
            {
                Log.Information("ResolveEnvironment: 切换到既有环境 {Env}（服务器 {Server}），复用节点身份", slotName, target);
                await SetEnvironmentAsync(slotName);
            }
            return true;
        }

        // 默认档案若属于同一服务器，则把身份一并收编，避免把首次注册的节点当作新节点
        var defaultPath = GetConfigPathForEnvironment(null);
        // This default-profile check runs only when no named profile matched the server.
        if (File.Exists(defaultPath))
        {
            try
            {
                // The empty string selects the default file, and the read waits on the gate, so it
                // cannot see a half-written file.
                var defaultCfg = await LoadEnvironmentConfigAsync(string.Empty);
                var claimedTarget = GetServerIdentityKey(defaultCfg.Control?.ServerUrl);
                // A registration is reusable only when it has both a node token and a virtual IP.
                var hasReusableRegistration =
                    !string.IsNullOrEmpty(defaultCfg.Control?.NodeToken) &&
                    !string.IsNullOrEmpty(defaultCfg.Network?.VirtualIp);

                // Renaming the default file keeps the node identity for the same server; the
                // default profile then has no file until something writes it again.
                if (hasReusableRegistration && claimedTarget == target)
                {
                    // slotPath names a file that did not exist when the slot was chosen, so the
                    // move does not overwrite another profile.
                    File.Move(defaultPath, slotPath);
                    await SetEnvironmentAsync(slotName);
                    Log.Information("ResolveEnvironment: 默认档案已收编为命名环境 {Env}（服务器 {Server}，身份保留）", slotName, target);
                    return true;
                }
                // Same registration but bound to another server: it is copied and repointed, not
                // moved.
                if (hasReusableRegistration)
                {
                    // 身份声称属于另一台服务器：复制到候选命名档案并指向当前服务器，
                    // 默认档案本身保持不变。
                    var migratedCfg = await LoadEnvironmentConfigAsync(string.Empty);
                    // A second load gives a separate object, so changing its ServerUrl leaves the
                    // config read above as it was.
                    migratedCfg.Control.ServerUrl = serverUrl.TrimEnd('/');
                    // Written before switching, so that SetEnvironmentAsync loads this copied file
                    // instead of an empty config.
                    await SaveConfigToPathAsync(slotPath, migratedCfg, cancellationToken);
                    await SetEnvironmentAsync(slotName);
                    Log.Information("ResolveEnvironment: 默认档案身份（声称属于 {Claimed}）复制为候选环境 {Env}（目标 {Server}），连接时验证",
                        claimedTarget, slotName, target);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "ResolveEnvironment: 检查/收编默认档案失败，走新建环境流程");
            }
        }
        // 新目标没有档案且当前档案已有注册数据时，建立空白的全新节点身份，
        // 避免同一节点身份连入多个网络。
        var currentCfg = Config;
        // Unlike the reuse test above, either a node token or a virtual IP alone counts here, so a
        // partly registered profile also gets a separate profile for the new server.
        var hasCurrentRegistrationState =
            !string.IsNullOrEmpty(currentCfg.Control?.NodeToken) || !string.IsNullOrEmpty(currentCfg.Network?.VirtualIp);
        // When the current profile holds no registration it is reused as is, and false tells the
        // caller that nothing was switched.
        if (hasCurrentRegistrationState)
        {
            await CreateEnvironmentAsync(slotName, cancellationToken);
            Log.Information("ResolveEnvironment: 为新网络 {Server} 建立独立环境 {Env}", target, slotName);
            return true;
        }
        Log.Information("ResolveEnvironment: 尚无任何注册数据，保持默认档案连接 {Server}", target);
        return false;
    }
    /// <summary>
    /// Writes to an explicit path without domain restoration and without updating the cache;
    /// callers switch profiles afterwards to load it.
    /// </summary>
    private async Task SaveConfigToPathAsync(string path, ClientConfig config, CancellationToken cancellationToken = default)
    {
        var yaml = new YamlDotNet.Serialization.SerializerBuilder()
            .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
            .Build()
            .Serialize(config);
        await File.WriteAllTextAsync(path, yaml, cancellationToken);
        ProtectConfigFile(path);
    }

    /// <summary>创建一个全新的、空白的命名环境档案（独立节点身份）：切换到该环境后写入全新配置。</summary>
    public async Task CreateEnvironmentAsync(string environment, CancellationToken cancellationToken = default)
    {
        // The name goes into a file name, so anything outside letters, digits, underscore and
        // hyphen is rejected before any file is touched.
        ThrowIfDisposed();
        if (!IsValidEnvironmentName(environment))
            throw new ArgumentException("环境名只能包含 1-64 位字母/数字/下划线/连字符", nameof(environment));

        // SetEnvironmentAsync 内部会加配置锁；SaveConfigAsync 再以同一把锁保护写盘区间
        await SetEnvironmentAsync(environment);
        // The new node id makes this profile register as a separate node, not as a copy of another
        // profile's identity.
        var fresh = new ClientConfig
        {
            Node = new NodeConfig
            {
                Id = GenerateNodeId(),
                Hostname = Environment.MachineName
            },
            Derp = new DerpConfig(),
            NatTraversal = new NatTraversalConfig()
        };
        // Saves under the profile just activated, overwriting the empty config loaded during the
        // switch.
        await SaveConfigAsync(fresh, cancellationToken);
        Log.Information("已创建全新环境档案 {Env}: {Path}", environment, ConfigPath);
    }

    /// <summary>
    /// 在 baseName、baseName-2、baseName-3… 中找第一个空槽或已绑定目标服务器的命名档案。
    /// max 10 槽兜底，全满时返回时间戳候选。
    /// </summary>
    private (bool Matched, string SlotName, string SlotPath) FindEnvironmentSlot(string baseName, string target)
    {
        // The directory, base name and extension come from the default path, so slot files sit
        // next to config.yaml.
        var directory = Path.GetDirectoryName(_baseConfigPath) ?? ".";
        var extension = Path.GetExtension(_baseConfigPath);
        var fileBase = Path.GetFileNameWithoutExtension(_baseConfigPath);

        // 候选 1..10
        for (int i = 1; i <= 10; i++)
        {
            // Slot numbers start at 2, giving name, name-2, … name-10.
            var name = i == 1 ? baseName : $"{baseName}-{i}";
            var candidatePath = Path.Combine(directory, fileBase + "." + name + extension);

            // The search stops at the first missing file, so a slot further on that belongs to the
            // target is not reached.
            if (!File.Exists(candidatePath))
                return (false, name, candidatePath);

            // A file that cannot be read or parsed is treated as belonging to another server and
            // is skipped, not overwritten.
            try
            {
                var raw = File.ReadAllText(candidatePath);
                var deserializer = new YamlDotNet.Serialization.DeserializerBuilder()
                    .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
                    .IgnoreUnmatchedProperties()
                    .Build();
                var cfg = deserializer.Deserialize<ClientConfig>(raw);
                var cfgTarget = GetServerIdentityKey(cfg?.Control?.ServerUrl);
                // Both sides go through GetServerIdentityKey, so differences in trailing slash or
                // path still match.
                if (cfgTarget == target)
                    return (true, name, candidatePath);

                Log.Information("FindEnvironmentSlot: 环境 {Name} 属于其他服务器，尝试下一槽位", name);
            }
            catch (Exception ex)
            {
                Log.Warning(ex, "FindEnvironmentSlot: 读取 {Path} 失败，视为不匹配", candidatePath);
            }
        }

        // 槽位全满：用时间戳生成的候选名字避免冲突
        var timestamp = $"{baseName}-{DateTime.UtcNow:yyyyMMddHHmmss}";
        // After ten occupied slots, a UTC timestamp down to the second is appended to the name.
        var slotPath = Path.Combine(directory, fileBase + "." + timestamp + extension);
        return (false, timestamp, slotPath);
    }

    /// <summary>
    /// Trimming removes whitespace or a trailing newline that an edited pointer file might carry.
    /// </summary>
    private string? LoadCurrentEnvironment()
    {
        if (File.Exists(_envFilePath))
        {
            return File.ReadAllText(_envFilePath).Trim();
        }
        return null;
    }

    /// <summary>
    /// Turns every load failure into an empty config, so the cache is always filled with a usable
    /// object.
    /// </summary>
    private ClientConfig LoadConfigSafe()
    {
        return LoadConfig() ?? new ClientConfig();
    }

    /// <summary>
    /// Returns null when the file is missing or any exception occurs during read, parse, overrides
    /// or validation; errors are logged, not thrown.
    /// </summary>
    private ClientConfig? LoadConfig()
    {
        var configPath = GetConfigPathForEnvironment(_currentEnvironment);
        if (!File.Exists(configPath))
        {
            return null;
        }

        try
        {
            var yaml = File.ReadAllText(configPath);
            var deserializer = new YamlDotNet.Serialization.DeserializerBuilder()
                .WithNamingConvention(YamlDotNet.Serialization.NamingConventions.UnderscoredNamingConvention.Instance)
                .IgnoreUnmatchedProperties()
                .Build();
            
            var config = deserializer.Deserialize<ClientConfig>(yaml);

            // Environment-variable values replace the matching file values on each load from disk.
            ApplyEnvironmentVariables(config);

            if (config != null)
            {
                // Validation errors are only logged and the config is still returned, so a partly
                // wrong file still starts the client.
                var validationResult = ConfigValidator.Validate(config);
                if (!validationResult.IsValid)
                {
                    // 降级而非退出进程：仍然返回配置，只在日志里逐条报出错误。
                    Log.Error("Configuration validation failed, {ErrorCount} errors found:", validationResult.Errors.Count);
                    foreach (var error in validationResult.Errors)
                    {
                        Log.Error("  - {Error}", error);
                    }
                    Log.Warning("[VM-CFG-DEGRADE] 配置存在 {ErrorCount} 处问题，仍以降级模式继续运行（不再退出进程）。请检查配置后执行 `lorronex config validate`。", validationResult.Errors.Count);
                }

                if (config.Network != null)
                {
                    Log.Information("Loaded WireGuard mode from config: {Mode}", config.Network.WireGuardModeString);
                }
            }

            return config;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to load configuration from {ConfigPath}", configPath);
            return null;
        }
    }

    /// <summary>
    /// Only non-empty variables apply, so an empty variable cannot blank a file value; the target
    /// sections must already exist on the loaded config.
    /// </summary>
    private void ApplyEnvironmentVariables(ClientConfig config)
    {
        var serverUrl = Environment.GetEnvironmentVariable("LORRONEX_SERVER_URL");
        if (!string.IsNullOrEmpty(serverUrl))
        {
            config.Control!.ServerUrl = serverUrl;
        }

        var networkId = Environment.GetEnvironmentVariable("LORRONEX_NETWORK_ID");
        if (!string.IsNullOrEmpty(networkId))
        {
            config.Network!.NetworkId = networkId;
        }

        var nodeToken = Environment.GetEnvironmentVariable("LORRONEX_NODE_TOKEN");
        if (!string.IsNullOrEmpty(nodeToken))
        {
            config.Control!.NodeToken = nodeToken;
        }
    }

    private static string GetBaseConfigPath()
    {
        // 统一用 ClientPaths.ResolveConfigDirectory() 解析配置目录，不走相对路径兜底。
        var configDirectory = ClientPaths.ResolveConfigDirectory();
        // Runs on each path lookup, so every use of a profile path also makes sure its directory
        // exists.
        Directory.CreateDirectory(configDirectory);
        return Path.Combine(configDirectory, "config.yaml");
    }

    /// <summary>Get the full path to the configuration file for a given environment.</summary>
    /// <param name="environment">Environment name (null/empty = default). </param>
    /// <returns>Full path, e.g. config.yaml or config.production.yaml.</returns>
    private static string GetConfigPathForEnvironment(string? environment)
    {
        // Resolved fresh each time and not taken from the field, so that this static method works
        // without an instance.
        var baseConfigPath = GetBaseConfigPath();
        if (string.IsNullOrEmpty(environment))
        {
            return baseConfigPath;
        }

        var directory = Path.GetDirectoryName(baseConfigPath);
        var baseName = Path.GetFileNameWithoutExtension(baseConfigPath);
        var extension = Path.GetExtension(baseConfigPath);
        // Example: profile prod with base config.yaml gives config.prod.yaml in the same
        // directory.
        return Path.Combine(directory ?? ".", $"{baseName}.{environment}{extension}");
    }

    private static string GenerateNodeId()
    {
        // The N format prints the GUID as 32 hex digits without hyphens, so ids look like node-
        // followed by 32 hex characters.
        return $"node-{Guid.NewGuid():N}";
    }

    private void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(nameof(ConfigService));
        }
    }

    /// <summary>
    /// Calling Dispose more than once does nothing after the first call; every public member then
    /// throws ObjectDisposedException.
    /// </summary>
    public void Dispose()
    {
        if (!_disposed)
        {
            _configLockAsync?.Dispose();
            _disposed = true;
        }
    }

    /// <summary>
    /// 设置配置文件的访问控制，防止未授权写入。
    /// Windows: 装配模式赋予 LocalSystem/Administrators FullControl、Users Modify；
    /// 开发模式只保留当前用户 FullControl。Linux/macOS: 仅所有者可读写。
    /// </summary>
    private static void ProtectConfigFile(string filePath)
    {
        // Failures are logged, not thrown, so a save that wrote the file still succeeds when the
        // rights cannot be changed.
        try
        {
            if (OperatingSystem.IsWindows())
            {
                var fileInfo = new FileInfo(filePath);
                var security = fileInfo.GetAccessControl();
                // Protection with preserveInheritance false drops inherited entries, so only
                // explicit rules such as those added here grant access.
                if (ClientPaths.IsInstallerManaged)
                {
                    //  - SYSTEM/Administrators FullControl
                    //  - Users Modify
                    security.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);
                    AddWindowsRule(security, new SecurityIdentifier(WellKnownSidType.LocalSystemSid, null), FileSystemRights.FullControl);
                    AddWindowsRule(security, new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null), FileSystemRights.FullControl);
                    AddWindowsRule(security, new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null), FileSystemRights.Modify);
                }
                else
                {
                    security.SetAccessRuleProtection(isProtected: true, preserveInheritance: false);
                    var currentUserRule = new FileSystemAccessRule(
                        WindowsIdentity.GetCurrent().Name,
                        FileSystemRights.FullControl,
                        AccessControlType.Allow);
                    security.AddAccessRule(currentUserRule);
                }
                fileInfo.SetAccessControl(security);
            }
            else if (OperatingSystem.IsLinux() || OperatingSystem.IsMacOS())
            {
                // Owner read and write only, which is file mode 0600.
                File.SetUnixFileMode(filePath, UnixFileMode.UserWrite | UnixFileMode.UserRead);
            }
        }
        catch (Exception ex)
        {
            // Covers missing rights on the file and any platform ACL error.
            Log.Warning(ex, "Failed to set file protection for config file {FilePath}", filePath);
        }
    }

    /// <summary>
    /// Each rule is added on its own, so a SID that fails to resolve skips only its own rule.
    /// </summary>
    [System.Runtime.Versioning.SupportedOSPlatform("windows")]
    private static void AddWindowsRule(FileSecurity security, IdentityReference identity, FileSystemRights rights)
    {
        try
        {
            security.AddAccessRule(new FileSystemAccessRule(identity, rights, AccessControlType.Allow));
        }
        catch (Exception ex)
        {
            Serilog.Log.Debug(ex, "Add ACL rule failed for {Identity}", identity);
        }
    }
}

/// <summary>
/// Validation outcome as read by LoadConfig, which uses IsValid and the Errors list.
/// </summary>
public class ConfigValidationResult
{
    public bool IsValid { get; set; }
    /// <summary>
    /// Starts as an empty list, so the error count can be read without a null check.
    /// </summary>
    public List<string> Errors { get; set; } = new();
    public List<string> Warnings { get; set; } = new();
}
