/*
 * Hosts the service process. Main turns on HTTP/2 support, then MainAsync finds the data
 * directory, starts a bootstrap logger and takes a single-instance lock before building a generic
 * host. The host gets Windows service or systemd integration, two hosted services and Serilog
 * console and file logging. Configuration is initialized before the host runs. The finally block
 * disposes the host, releases the lock, flushes logs and forces exit with 0 on a normal stop or 1
 * on an exception, while a second instance returns 2 early.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using System.Text;
using LorroNex.Service;
using LorroNex.Service.Core;
using LorroNex.Service.Core.Services;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Logging;

public class Program
{
    static async Task<int> Main(string[] args)
    {
        // Both switches are set before MainAsync creates anything; the AppContext switch lets
        // SocketsHttpHandler speak HTTP/2 without TLS.
        Environment.SetEnvironmentVariable("DOTNET_SYSTEM_NET_HTTP_SOCKETSHTTPHANDLER_HTTP2SUPPORT", "true");
        AppContext.SetSwitch("System.Net.Http.SocketsHttpHandler.Http2UnencryptedSupport", true);
        return await MainAsync(args);
    }

    internal static async Task<int> MainAsync(string[] args)
    {
        // 退出码:0 = 正常停止;1 = 启动失败/异常;2 = 已有实例在运行(单实例限制)
        var exitCode = 0;

        var dataDir = ServiceCoreServiceCollectionExtensions.GetDataDirectory();
        Console.WriteLine($"[LorroNex Service] dataDir={dataDir}");
        Console.WriteLine($"[LorroNex Service] logDir={Path.Combine(dataDir, "logs")}");
        Console.WriteLine($"[LorroNex Service] user={Environment.UserName}, machine={Environment.MachineName}");

        // 先让日志系统知道 dataDir；否则反序列化日志等级这里一旦抛异常，
        // 启动失败原因会被直接吞掉，只剩一个无有效日志的进程。
        LoggingReloader.SetDataDirectory(dataDir);
        // This gives the static Log a sink before the host exists, so the warning for a duplicate
        // instance and any fatal startup error are still recorded.
        ServiceCoreServiceCollectionExtensions.CreateBootstrapLogger(dataDir);

        // 单实例:避免多个服务进程共用同一数据目录时反复覆盖 proxy-token / proxy-port,
        // 导致 tunnel 连上旧进程的端口 → Failed when reading response / TLS 失败。
        if (!SingleInstanceGuard.TryAcquire(dataDir, @"Global\LorroNex-Service-SingleInstance", out var singleInstanceLock))
        {
            // 已有实例在运行:直接报错 + 退出码非0，避免与已运行的实例争抢 proxy-token/proxy-port
            Console.Error.WriteLine(
                "Another LorroNex Service instance is already running. Exiting to prevent token/port file conflicts.");
            Log.Warning("Another LorroNex Service instance is already running. Exiting to prevent token/port file conflicts. (lock on {DataDir})", dataDir);
            // This return happens before the try block, so none of its finally steps run on this
            // path; the process ends through Main's return value.
            return 2;
        }
        Log.Information("Acquired single-instance lock (dataDir={DataDir})", dataDir);

        IHost? host = null;
        try
        {
            var builder = Host.CreateDefaultBuilder(args);
            
            if (OperatingSystem.IsWindows())
            {
                builder.UseWindowsService(options =>
                {
                    options.ServiceName = "LorroNex Service";
                });
            }
            else if (OperatingSystem.IsLinux())
            {
                builder.UseSystemd();
            }

            builder.ConfigureServices((context, services) =>
            {
                services.AddLorroNexServiceCore(dataDir);
                services.AddHostedService<AutoConnectBackgroundService>();
                services.AddHostedService<LocalApiBackgroundService>();

                services.Configure<HostOptions>(options =>
                {
                    // All hosted services share this 10 second budget to stop before the host
                    // gives up waiting on them.
                    options.ShutdownTimeout = TimeSpan.FromSeconds(10);
                });
            });

            // With preserveStaticLogger false the static Log is replaced by this configuration
            // once the host is built; writeToProviders false keeps Serilog events out of other
            // logging providers.
            builder.UseSerilog((context, loggerConfig) =>
            {
                var logPath = Path.Combine(dataDir, "logs", "lorronex-service-.log");
                Directory.CreateDirectory(Path.GetDirectoryName(logPath)!);
                // 确保日志文件有 UTF8 BOM（防止 Timestamp 中出现乱码）
                ServiceCoreServiceCollectionExtensions.EnsureLogUtf8Bom(logPath);

                // Files roll daily and again at 10 MB, keeping at most 30; shared: true allows
                // more than one process to append to the same file.
                loggerConfig
                    .MinimumLevel.Information()
                    .WriteTo.Console(outputTemplate: "[{Timestamp:HH:mm:ss} {Level:u3}] {Message:lj}{NewLine}{Exception}")
                    .WriteTo.File(
                        logPath,
                        outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                        shared: true,
                        rollingInterval: RollingInterval.Day,
                        fileSizeLimitBytes: 10 * 1024 * 1024,
                        rollOnFileSizeLimit: true,
                        retainedFileCountLimit: 30,
                        encoding: new UTF8Encoding(true));
            }, preserveStaticLogger: false, writeToProviders: false);

            host = builder.Build();

            var appLifetime = host.Services.GetRequiredService<IHostApplicationLifetime>();
            appLifetime.ApplicationStopping.Register(() =>
            {
                Log.Information("Service stop requested (ApplicationStopping), shutting down hosted services...");
            });

            // 启动前读取配置 + 应用日志等级
            var configService = host.Services.GetRequiredService<IConfigService>();
            // Awaited before RunAsync so hosted services start with configuration loaded; an
            // exception here is caught below and gives exit code 1.
            await configService.InitializeAsync(CancellationToken.None);

            Log.Information("LorroNex Service starting...");

            // Returns only after shutdown is requested (service stop, systemd signal, Ctrl+C) and
            // the hosted services have stopped or timed out.
            await host.RunAsync();

            Log.Information("Host stopped, exiting process");
            // 正常 stop:00(退出码 0 让 SCM 认为正常退出)
            exitCode = 0;
        }
        catch (Exception ex)
        {
            Log.Fatal(ex, "LorroNex Service terminated unexpectedly");
            // 启动失败/异常退出:01(退出码 1 让 SCM 在没有 RecoveryAction 时仍然认为失败)
            exitCode = 1;
        }
        finally
        {
            // 确保 host 被释放
            if (host is IAsyncDisposable asyncDisposable)
            {
                try { await asyncDisposable.DisposeAsync(); }
                catch (Exception disposeEx) { Log.Debug(disposeEx, "Error disposing host during shutdown"); }
            }
            else if (host != null)
            {
                try { host.Dispose(); }
                catch (Exception disposeEx) { Log.Debug(disposeEx, "Error disposing host during shutdown"); }
            }
            // The lock is released only after the host has been disposed, so a new instance can
            // take it only once this host has shut down.
            singleInstanceLock?.Dispose();
            // Flushing must come before Environment.Exit, which ends the process immediately and
            // never returns, so the exit code is delivered there rather than by the return below.
            Log.CloseAndFlush();

            // 强制退出进程（Windows Service 后台线程可能残留）
            Environment.Exit(exitCode);
        }

        return exitCode;
    }
}

namespace LorroNex.Service
{
    /// <summary>
    /// 单实例进程锁:
    /// - Windows : 命名互斥体,跨会话全局唯一(Global\ 前缀)。
    /// - Linux/macOS : 数据目录下的 service.lock 文件锁,flock 等效(防止同一 dataDir 双开)。
    /// 另一个实例仍在运行时 TryAcquire 返回 false。
    /// </summary>
    public static class SingleInstanceGuard
    {
        public static bool TryAcquire(string dataDir, string windowsMutexName, out IDisposable? handle)
        {
            if (OperatingSystem.IsWindows())
            {
                // initiallyOwned true asks for ownership; createdNew is false when a mutex with
                // this name already exists, which is taken to mean another instance holds it.
                var mutex = new Mutex(true, windowsMutexName, out var createdNew);
                if (!createdNew)
                {
                    mutex.Dispose();
                    handle = null;
                    return false;
                }
                // The caller must keep this handle undisposed for the whole run; disposing it
                // closes the mutex and frees the name.
                handle = mutex;
                return true;
            }

            // 非 Windows:用 dataDir 下的 service.lock 文件独占锁
            var lockFile = Path.Combine(dataDir, "service.lock");
            Directory.CreateDirectory(dataDir);
            try
            {
                // FileShare.None makes a second open throw IOException while this stream stays
                // open; the file itself is never deleted, so only the open handle marks a running
                // instance.
                var fs = new FileStream(lockFile, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                handle = fs;
                return true;
            }
            catch (IOException)
            {
                handle = null;
                return false;
            }
        }
    }
}
