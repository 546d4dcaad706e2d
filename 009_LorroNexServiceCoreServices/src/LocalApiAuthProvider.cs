/*
 * Creates a random token for the local HTTP API each time an instance is constructed, writes it to
 * a token file, and checks presented tokens against it in constant time. The token is written to a
 * temp file, restricted to owner read/write on non-Windows systems, and then moved over the final
 * path. On macOS the final file is then given to the owner of /dev/console through external stat
 * and chown runs made by RunCapture. TryReadTokenFromFile scans several candidate paths and keeps
 * the newest non-empty file. TokenFilePathOverride redirects writing, reading and cleanup to one
 * path. If writing fails, the token lives in memory only.
 */
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using Serilog;

namespace LorroNex.Service.Core.Services;

public class LocalApiAuthProvider
{
    private readonly string _token;
    /// <summary>
    /// Evaluated once, on first use of the class, so the default path is fixed for the life of the
    /// process.
    /// </summary>
    private static readonly string TokenDir = ServiceCoreServiceCollectionExtensions.GetDataDirectory();
    private static readonly string TokenFilePath = Path.Combine(TokenDir, "local-api.token");

    /// <summary>
    /// 测试用：覆盖 token 文件路径，让测试能把 token 写到临时目录。
    /// </summary>
    internal static string? TokenFilePathOverride { get; set; }

    private static string EffectiveTokenFilePath => TokenFilePathOverride ?? TokenFilePath;

    public LocalApiAuthProvider()
    {
        // Every construction writes a new token, replacing any token an earlier instance wrote to
        // the same path.
        _token = GenerateAndPersistToken();
    }

    public string Token => _token;

    public bool Validate(string providedToken)
    {
        // Null, empty and whitespace-only input is rejected before any byte comparison.
        if (string.IsNullOrWhiteSpace(providedToken))
            return false;

        var providedBytes = Encoding.UTF8.GetBytes(providedToken);
        var expectedBytes = Encoding.UTF8.GetBytes(_token);

        // Unequal lengths return early; equal-length buffers are then compared without stopping at
        // the first differing byte.
        if (providedBytes.Length != expectedBytes.Length)
            return false;

        return CryptographicOperations.FixedTimeEquals(providedBytes, expectedBytes);
    }

    private static string GenerateAndPersistToken()
    {
        var filePath = EffectiveTokenFilePath;
        try
        {
            // 32 random bytes encode to 44 Base64 characters ending in one '='. Swapping '+' and
            // '/' and trimming the padding leaves a 43-character URL-safe string.
            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32))
                .Replace("+", "-").Replace("/", "_").TrimEnd('=');

            Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
            var tempPath = filePath + ".tmp";
            // Writing a sibling .tmp and moving it means the final path never holds a half-written
            // token.
            File.WriteAllText(tempPath, token);

            // 权限 0600（Unix/macOS）
            if (!OperatingSystem.IsWindows())
            {
                try
                {
                    // The mode is set before the move, so the file already has restricted
                    // permissions when it appears under its real name. A failure here is only
                    // logged, and the write continues.
                    File.SetUnixFileMode(tempPath, UnixFileMode.UserWrite | UnixFileMode.UserRead);
                }
                catch (Exception permEx)
                {
                    Log.Debug(permEx, "Failed to set 0600 permissions on local API token file");
                }
            }

            File.Move(tempPath, filePath, overwrite: true);

            // macOS: 改 token 文件的文件系统 owner 为 console user（见 GrantTokenToConsoleUser）。
            if (OperatingSystem.IsMacOS())
            {
                // The chown runs after the move so it applies to the final path.
                GrantTokenToConsoleUser(filePath);
            }

            Log.Information("Local API auth token generated and written to {Path}", filePath);
            return token;
        }
        catch (Exception ex)
        {
            // Any failure in creating the directory, writing, setting permissions or moving lands
            // here. Validate still works against the in-memory token, but file readers will not
            // find it.
            Log.Warning(ex, "Failed to write local API auth token to file; using in-memory token only");
            return Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        }
    }

    /// <summary>
    /// macOS 下把 token 文件 owner 改为当前 console 用户（uid == /dev/console 的 uid）。
    /// 服务进程以 root 跑，用 stat -f %u /dev/console 拿实际登录用户的 uid。
    /// </summary>
    private static void GrantTokenToConsoleUser(string tokenFilePath)
    {
        GrantToConsoleUser(tokenFilePath);
    }

    internal static void GrantToConsoleUser(string filePath)
    {
        // Windows returns at once; every other system runs the stat commands below.
        if (OperatingSystem.IsWindows()) return;
        try
        {
            // "stat -f %u" prints the numeric owner uid of the device and "%g" its gid. A failed
            // run gives null.
            var ownerInfo = RunCapture("stat", "-f", "%u", "/dev/console")?.Trim();
            var groupInfo = RunCapture("stat", "-f", "%g", "/dev/console")?.Trim();
            Log.Information("File chown to console user: uid={Uid} gid={Gid} file={File}", ownerInfo, groupInfo, filePath);
            // Ownership is left unchanged when either value fails to parse or the console is owned
            // by root (uid 0).
            if (!uint.TryParse(ownerInfo, out var uid) || !uint.TryParse(groupInfo, out var gid) || uid == 0) return;
            // The argument takes the form "uid:gid", for example "501:20".
            var chownOutput = RunCapture("/usr/sbin/chown", $"{uid}:{gid}", filePath);
            Log.Information("File chown: chownOutput={Output}", chownOutput ?? "<null>");
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to chown file to console user: {File}", filePath);
        }
    }

    private static string? RunCapture(string fileName, params string[] args)
    {
        try
        {
            var psi = new System.Diagnostics.ProcessStartInfo
            {
                FileName = fileName,
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // ArgumentList passes each element as one argument with no shell and no quoting.
            foreach (var a in args) psi.ArgumentList.Add(a);
            using var proc = System.Diagnostics.Process.Start(psi);
            if (proc is null) return null;
            // Both pipes are drained on background tasks while the process runs, so a child that
            // fills one pipe buffer cannot stall before exiting.
            var outTask = Task.Run(() => proc.StandardOutput.ReadToEnd());
            var errTask = Task.Run(() => proc.StandardError.ReadToEnd());
            // After 5 seconds the process tree is killed, kill errors are ignored and null is
            // returned.
            if (!proc.WaitForExit(5000))
            {
                try { proc.Kill(entireProcessTree: true); } catch { }
                Log.Warning("RunCapture timed out: {Cmd}", fileName);
                return null;
            }
            // 进程已经退出，pipe 已经 EOF——ReadToEnd 几乎秒回。仍带 2 秒上限，万一遇到 fd 被
            // 孙子进程持有（不应该发生），Task.WaitAll 直接放弃，不让调用线程卡住。
            Task.WaitAll(new[] { outTask, errTask }, 2000);
            // A read still unfinished after the 2-second wait yields null instead of blocking.
            var stdout = outTask.IsCompletedSuccessfully ? outTask.Result : null;
            var stderr = errTask.IsCompletedSuccessfully ? errTask.Result : null;
            // A nonzero exit is only logged with stderr; stdout is still returned, so callers
            // cannot tell failure from the return value.
            if (proc.ExitCode != 0)
            {
                Log.Information("RunCapture: {Cmd} exit={Code} stderr={Err}", fileName, proc.ExitCode, stderr);
            }
            return stdout;
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "RunCapture failed: {Cmd}", fileName);
            return null;
        }
    }

    /// <summary>
    /// Deletes the token file and any .tmp left by an interrupted write at the effective path.
    /// Missing files are skipped, and errors are logged at Debug level only.
    /// </summary>
    public static void CleanupTokenFile()
    {
        var filePath = EffectiveTokenFilePath;
        try
        {
            if (File.Exists(filePath))
                File.Delete(filePath);
            var tempPath = filePath + ".tmp";
            if (File.Exists(tempPath))
                File.Delete(tempPath);
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "Failed to delete local API auth token file");
        }
    }

    /// <summary>
    /// 依次尝试多个已知位置读取 local-api.token，返回最后修改时间最新的那个：
    ///   1. ApplicationData/LorroNex/local-api.token
    ///   2. CommonApplicationData/LorroNex/local-api.token
    ///   3. GetDataDirectory()/local-api.token
    ///   4. Windows 上 SYSTEM 账户 profile 下的两个路径
    /// </summary>
    public static string? TryReadTokenFromFile()
    {
        string? tokenFromBestLocation = null;
        DateTime bestLastWrite = DateTime.MinValue;

        // A candidate replaces the current best only if its write time is strictly newer, so on
        // equal times the earlier candidate in the order wins. For example, a data-directory file
        // written five minutes after the ApplicationData one is returned.
        foreach (var candidate in EnumerateTokenFileCandidates())
        {
            try
            {
                if (!File.Exists(candidate)) continue;

                var candLastWrite = File.GetLastWriteTimeUtc(candidate);
                // 用 FileShare.ReadWrite | Delete 读取，避免文件被其他进程持有时读失败。
                using var stream = new FileStream(candidate, FileMode.Open, FileAccess.Read,
                    FileShare.ReadWrite | FileShare.Delete);
                using var reader = new StreamReader(stream);
                var s = reader.ReadToEnd().Trim();

                // Files that are empty or contain only whitespace never count, however recent they
                // are.
                if (string.IsNullOrEmpty(s)) continue;
                if (candLastWrite > bestLastWrite)
                {
                    bestLastWrite = candLastWrite;
                    tokenFromBestLocation = s;
                }
            }
            catch
            {
                // 这个位置读失败直接跳过，继续看下一个。
            }
        }

        return tokenFromBestLocation;
    }

    /// <summary>
    /// A lazy iterator: each path is built only when the caller advances. A path that repeats an
    /// earlier one is harmless, because its write time is never strictly newer.
    /// </summary>
    private static IEnumerable<string> EnumerateTokenFileCandidates()
    {
        // 测试覆写：直接只返回那个路径，不走默认搜索顺序。
        if (TokenFilePathOverride != null)
        {
            yield return TokenFilePathOverride;
            yield break;
        }

        // ApplicationData（桌面 %APPDATA%）
        var appData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        // GetFolderPath gives an empty string when the folder is unavailable, and such a folder is
        // skipped.
        if (!string.IsNullOrEmpty(appData))
            yield return Path.Combine(appData, "LorroNex", "local-api.token");

        // CommonApplicationData（Windows 上 %PROGRAMDATA%）
        var commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        if (!string.IsNullOrEmpty(commonAppData))
            yield return Path.Combine(commonAppData, "LorroNex", "local-api.token");

        // This is the default write location, and it is yielded on every platform.
        yield return Path.Combine(ServiceCoreServiceCollectionExtensions.GetDataDirectory(), "local-api.token");

        // Windows SYSTEM 账户 profile 下的路径（服务以 SYSTEM 跑时）
        if (OperatingSystem.IsWindows())
        {
            // These two paths sit under the profile of the Windows SYSTEM account.
            var sysRoot = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            if (!string.IsNullOrEmpty(sysRoot))
            {
                var sysProfile = Path.Combine(sysRoot, "System32", "config", "systemprofile", "AppData", "Roaming");
                yield return Path.Combine(sysProfile, "LorroNex", "local-api.token");
                yield return Path.Combine(sysRoot, "System32", "config", "systemprofile", ".lorronex", "local-api.token");
            }
        }
    }
}
