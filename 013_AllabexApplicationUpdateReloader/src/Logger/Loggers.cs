// The update log of Copy.CreateLogger and Copy.Log, kept by NLog when the main application passes a
// log file, else by a plain file beside the reloader (update.log).
using System;
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace Allabex.ApplicationUpdate.Logger
{
    /// <summary>
    /// WriteEntry and WriteLine share one switch: when the logger is disabled they do nothing,
    /// otherwise they call Write, which gets entry true for a timestamped entry and false for raw
    /// text.
    /// </summary>
    public abstract class BaseLogger
    {
        protected BaseLogger(bool enabled)
        {
            Enabled = enabled;
        }

        /// <summary>
        /// Fixed at construction, so a disabled logger drops every write for its whole lifetime.
        /// </summary>
        private bool Enabled { get; }

        /// <summary>Запись журнала (с временем).</summary>
        public void WriteEntry(string text)
        {
            if (Enabled) Write(text, true);
        }

        /// <summary>Строка журнала как есть.</summary>
        public void WriteLine(string text)
        {
            if (Enabled) Write(text, false);
        }

        protected abstract void Write(string text, bool entry);
    }

    public class UpdateLoggerInfo
    {
        public UpdateLoggerInfo(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
    }

    public class UpdateLogger : BaseLogger
    {
        /// <summary>
        /// Serialises appends, so lines from concurrent writers are not mixed within the file.
        /// </summary>
        private readonly object m_lock = new object();
        private readonly UpdateLoggerInfo m_info;

        public UpdateLogger(UpdateLoggerInfo info, bool enabled) : base(enabled)
        {
            m_info = info;
        }

        protected override void Write(string text, bool entry)
        {
            // An entry gets a local timestamp with milliseconds and a space before the text; a raw
            // line gets only the text; both end with the platform newline.
            var line = (entry ? $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} " : string.Empty) + text + Environment.NewLine;
            lock (m_lock)
            {
                // The file is opened and closed for each line and is created if it does not exist.
                File.AppendAllText(m_info.FilePath, line, Encoding.UTF8);
            }
        }
    }

    public class NLogLoggerInfo
    {
        public NLogLoggerInfo(NLog.Logger logger)
        {
            Logger = logger;
        }

        public NLog.Logger Logger { get; }
    }

    public class NLogLogger : BaseLogger
    {
        private readonly NLogLoggerInfo m_info;

        public NLogLogger(NLogLoggerInfo info, bool enabled) : base(enabled)
        {
            m_info = info;
        }

        /// <summary>
        /// The entry flag is ignored, because the NLog layout adds the date and the level to every
        /// line; everything is logged at Info level.
        /// </summary>
        protected override void Write(string text, bool entry) => m_info.Logger.Info(text);
    }

    public static class NLogConfigurator
    {
        /// <summary>
        /// Направляет логгер loggerName в файл logFile (настройки, переданные приложением),
        /// архивируя его по достижении archiveAboveSize байт и храня не более maxArchiveFiles архивов.
        /// </summary>
        public static void Configure(string loggerName, string logFile, long archiveAboveSize, int maxArchiveFiles)
        {
            // A missing path is rejected before the global NLog configuration is touched.
            if (string.IsNullOrWhiteSpace(logFile)) throw new ArgumentException("No log file given.", nameof(logFile));

            // An existing configuration is extended, so its targets and rules stay in place.
            var config = LogManager.Configuration ?? new LoggingConfiguration();
            var target = new FileTarget(loggerName)
            {
                FileName = logFile,
                ArchiveAboveSize = archiveAboveSize,
                MaxArchiveFiles = maxArchiveFiles,
                Encoding = Encoding.UTF8,
                Layout = "${longdate} ${level:uppercase=true} ${message}"
            };
            config.AddTarget(target);
            // The rule covers every level from Trace to Fatal, but only for the logger named
            // loggerName.
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, target, loggerName);
            // Assigning Configuration again makes NLog apply the added target and rule.
            LogManager.Configuration = config;
        }
    }
}
