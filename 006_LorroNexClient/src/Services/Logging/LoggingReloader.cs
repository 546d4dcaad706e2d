/*
 * Builds and rebuilds the application's Serilog pipeline from a LoggingConfig, keeping the
 * reloadable logger and the data directory in static fields. Initialize must run before Apply,
 * which otherwise returns an error string; SetDataDirectory only updates the directory. Apply
 * normalises the config with Clamp, deletes log files past the retention window, then reloads the
 * logger through Configure. Configure sends events to the push queue and to a daily rolling UTF-8
 * file, and optionally to the console and Linux syslog.
 */
using System;
using System.IO;
using Serilog;
using Serilog.Configuration;
using Serilog.Events;
using Serilog.Extensions.Hosting;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services.Logging;

/// <summary>
/// Handles hot reloading of logging configuration without restart.
/// </summary>
public static class LoggingReloader
{
    private static ReloadableLogger? _reloadable;
    private static string _dataDirectory = string.Empty;
    /// <summary>
    /// Serialises Apply so that cleanup and reload from two callers do not interleave.
    /// </summary>
    private static readonly object _lock = new();
    
    public static bool IsInitialized => _reloadable != null;
    /// <summary>
    /// An empty directory, as before Initialize or SetDataDirectory has run, reads as null.
    /// </summary>
    public static string? DataDirectory => string.IsNullOrEmpty(_dataDirectory) ? null : _dataDirectory;
    
    /// <summary>
    /// Initializes logging with hot reload support.
    /// </summary>
    public static void Initialize(ReloadableLogger reloadable, string dataDirectory)
    {
        _reloadable = reloadable;
        _dataDirectory = dataDirectory;
    }
    
    /// <summary>
    /// Sets the data directory (for tray mode where logging is initialized early).
    /// </summary>
    public static void SetDataDirectory(string dataDirectory)
    {
        _dataDirectory = dataDirectory;
    }
    
    /// <summary>
    /// Applies new logging configuration. Returns error message if failed, null on success.
    /// </summary>
    public static string? Apply(LoggingConfig config)
    {
        // Failures are returned, not thrown: callers get a message on each failure path and null
        // only on success.
        if (_reloadable == null)
            return "logging reloader not initialized";
        
        try
        {
            // Clamp edits the passed config in place and returns the same object, so the caller's
            // config ends up clamped too.
            var clamped = Clamp(config);
            lock (_lock)
            {
                // Old files are removed before the reload, using the clamped retention. For
                // example, RetainedDays 0 becomes 30, so files untouched for 30 days are deleted.
                CleanupOldLogs(GetLogDirectory(_dataDirectory), clamped.RetainedDays);
                _reloadable.Reload(lc => Configure(lc, clamped, _dataDirectory));
            }
            
            // This is written after the reload, so it already goes through the new configuration.
            Log.Information("Logging configuration hot-applied: Level={Level}, RetainedDays={Days}, Template={Template}",
                clamped.Level, clamped.RetainedDays, clamped.FileNameTemplate);
            return null;
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Failed to apply logging config");
            return ex.Message;
        }
    }
    
    /// <summary>
    /// Configures Serilog with the given logging configuration.
    /// </summary>
    public static LoggerConfiguration Configure(LoggerConfiguration lc, LoggingConfig config, string dataDirectory)
    {
        // Configure is public and can be reached without Apply, so it clamps again. Clamping an
        // already clamped config changes nothing.
        var clampedConfig = Clamp(config);
        
        // Determine log file path
        var logPath = ResolveLogFilePath(clampedConfig, dataDirectory);
        
        Directory.CreateDirectory(Path.GetDirectoryName(logPath)!);
        EnsureLogUtf8Bom(logPath);
        
        // Set minimum level
        var level = ParseLogLevel(clampedConfig.Level);
        // The System.Net and Microsoft sources stay at Warning whatever the global level is, and
        // every event passes through SensitiveDataEnricher before any sink sees it.
        lc = lc.MinimumLevel.Is(level)
            .MinimumLevel.Override("System.Net", LogEventLevel.Warning)
            .MinimumLevel.Override("Microsoft", LogEventLevel.Warning)
            .Enrich.With<SensitiveDataEnricher>()
            .Enrich.WithProperty("Application", "LorroNex");

        // At Debug or Verbose, WireGuard.NET is pinned to Debug, so its Verbose events stay out
        // even when the global level is Verbose.
        if (level <= LogEventLevel.Debug)
        {
            lc = lc
                .MinimumLevel.Override("WireGuard.NET", LogEventLevel.Debug);
        }
        
        // Apply module-level overrides
        if (clampedConfig.ModuleLevels != null)
        {
            foreach (var module in clampedConfig.ModuleLevels)
            {
                // Module entries are applied last and parsed the same way, so an unrecognised
                // level name becomes Information.
                lc = lc.MinimumLevel.Override(module.Key, ParseLogLevel(module.Value));
            }
        }
        
        var outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff} [{Level:u3}] [{SourceContext}] {Message:lj}{NewLine}{Exception}";
        
        // Console output only when enabled and the output is not redirected
        if (!System.Console.IsOutputRedirected && clampedConfig.ConsoleOutput)
        {
            lc = lc.WriteTo.Console(
                restrictedToMinimumLevel: LogEventLevel.Verbose,
                outputTemplate: outputTemplate);
        }

        // 推送 sink：把同一条日志投进推送队列，由 ClientLogPushService 负责上传；sink 这里只入队。
        lc = lc.WriteTo.Sink(ClientLogPushSink.Instance);

        if (OperatingSystem.IsLinux() && clampedConfig.Syslog)
        {
            // Each Configure call creates a new LinuxSyslogSink, which adds one to that class's
            // shared reference count.
            lc = lc.WriteTo.Sink(new LinuxSyslogSink());
        }
        
        // File output with retention
        lc = lc.WriteTo.File(
            path: logPath,
            restrictedToMinimumLevel: LogEventLevel.Verbose,
            outputTemplate: outputTemplate,
            rollingInterval: RollingInterval.Day,
            retainedFileCountLimit: null,
            retainedFileTimeLimit: TimeSpan.FromDays(clampedConfig.RetainedDays),
            fileSizeLimitBytes: clampedConfig.MaxFileSizeMb * 1024 * 1024,
            shared: true,
            encoding: new System.Text.UTF8Encoding(true),
            rollOnFileSizeLimit: true);
        
        return lc;
    }
    
    /// <summary>
    /// Resolves the log file path, handling template expansion.
    /// </summary>
    public static string ResolveLogFilePath(LoggingConfig config, string dataDirectory)
    {
        // Use explicit FilePath if set (backward compatibility)
        if (!string.IsNullOrWhiteSpace(config.FilePath))
        {
            // A FilePath that is set is used as given, and a relative one resolves against the
            // data directory rather than the logs folder.
            return Path.IsPathRooted(config.FilePath)
                ? config.FilePath
                : Path.Combine(dataDirectory, config.FilePath);
        }
        
        // Use template
        var template = config.FileNameTemplate;
        // An empty template yields "lorronex-.log", which daily rolling turns into "lorronex-"
        // plus the date and ".log".
        if (string.IsNullOrWhiteSpace(template))
            template = "lorronex-";
        
        // Expand {hostname}
        template = template.Replace("{hostname}", Environment.MachineName ?? "host");
        
        // Validate / sanitize so template cannot escape logs directory
        template = Path.GetFileName(template.Replace('\\', '/'));
        
        var logsDir = GetLogDirectory(dataDirectory);
        // By now the template has been cut to its last path segment, with backslashes treated as
        // separators. So ../x/app-{hostname} ends up as app- followed by the machine name and
        // .log, inside the log directory.
        var filename = template + ".log";
        
        return Path.Combine(logsDir, filename);
    }
    
    /// <summary>
    /// Gets the log directory path.
    /// </summary>
    public static string GetLogDirectory(string dataDirectory)
    {
        // A Windows service running as SYSTEM writes under the common application data folder
        // instead of the data directory.
        if (OperatingSystem.IsWindows() && IsLocalSystemService())
        {
            return Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "LorroNex",
                "logs");
        }

        return Path.Combine(dataDirectory, "logs");
    }

    private static bool IsLocalSystemService()
    {
        // An interactive session is never treated as the service account, whatever its user name.
        if (Environment.UserInteractive)
            return false;
        
        try
        {
            return string.Equals(Environment.UserName, "SYSTEM", StringComparison.OrdinalIgnoreCase);
        }
        catch
        {
            return false;
        }
    }
    
    internal static LoggingConfig Clamp(LoggingConfig config)
    {
        config.Level ??= "info";
        // Low values are not pulled to the nearest limit: RetainedDays 0 becomes 30 and
        // MaxFileSizeMb 0 becomes 10. High values are capped: 500 days becomes 365 and 2048 MB
        // becomes 1024.
        if (config.RetainedDays < 1) config.RetainedDays = 30;
        if (config.RetainedDays > 365) config.RetainedDays = 365;
        if (config.MaxFileSizeMb < 1) config.MaxFileSizeMb = 10;
        if (config.MaxFileSizeMb > 1024) config.MaxFileSizeMb = 1024;
        return config;
    }
    
    internal static LogEventLevel ParseLogLevel(string level)
    {
        // Matching ignores case, and any name not listed falls back to Information.
        return level.ToLowerInvariant() switch
        {
            "verbose" => LogEventLevel.Verbose,
            "debug" => LogEventLevel.Debug,
            "info" or "information" => LogEventLevel.Information,
            "warning" or "warn" => LogEventLevel.Warning,
            "error" => LogEventLevel.Error,
            "fatal" => LogEventLevel.Fatal,
            _ => LogEventLevel.Information
        };
    }
    
    /// <summary>
    /// Ensure Notepad recognizes UTF-8 logs as UTF-8 by adding a BOM when missing.
    /// </summary>
    public static void EnsureLogUtf8Bom(string logPath)
    {
        try
        {
            var dir = Path.GetDirectoryName(logPath);
            if (string.IsNullOrEmpty(dir))
                return;
            
            Directory.CreateDirectory(dir);
            
            var baseName = Path.GetFileNameWithoutExtension(logPath);
            var ext = Path.GetExtension(logPath);
            // Rebuilds the daily rolling file name by inserting the local date as yyyyMMdd between
            // the base name and the extension, so lorronex-.log becomes lorronex- plus the date
            // plus .log.
            var today = DateTime.Now.ToString("yyyyMMdd");
            var dailyPath = Path.Combine(dir, baseName + today + ext);
            
            // Only a missing file gets the three BOM bytes, so an existing log is never
            // overwritten.
            if (!File.Exists(dailyPath))
            {
                var bom = new byte[] { 0xEF, 0xBB, 0xBF };
                File.WriteAllBytes(dailyPath, bom);
            }
        }
        catch
        {
            // Ignore BOM errors
        }
    }
    
    /// <summary>
    /// Deletes log files older than retention days from the log directory.
    /// </summary>
    public static void CleanupOldLogs(string logDirectory, int retentionDays)
    {
        try
        {
            if (!Directory.Exists(logDirectory))
                return;
            
            // Age is judged by last write time, so a file that is still being written to is kept.
            var cutoffDate = DateTime.UtcNow.AddDays(-retentionDays);
            // The trailing wildcard also matches names that continue after .log, for any such file
            // in the directory.
            var logFiles = Directory.EnumerateFiles(logDirectory, "*.log*");
            foreach (var file in logFiles)
            {
                try
                {
                    var fileInfo = new FileInfo(file);
                    if (fileInfo.LastWriteTimeUtc < cutoffDate)
                    {
                        fileInfo.Delete();
                    }
                }
                catch (Exception deleteEx)
                {
                    // A failed deletion is reported to standard error, and the loop goes on to the
                    // next file.
                    Console.Error.WriteLine($"[CleanupOldLogs] Failed to delete {file}: {deleteEx.Message}");
                }
            }
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine($"[CleanupOldLogs] Failed to enumerate {logDirectory}: {ex.Message}");
        }
    }
}
