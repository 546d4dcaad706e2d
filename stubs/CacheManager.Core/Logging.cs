// Stand-in for CacheManager.Core (not served on NuGet): the logging abstraction of the cache.
using System;

namespace CacheManager.Core.Logging
{
    public enum LogLevel
    {
        Debug,
        Error
    }

    public interface ILogger
    {
        void Log(LogLevel level, string message, Exception exception);
    }

    public interface ILoggerFactory
    {
        ILogger CreateLogger(string categoryName);
    }

    public static class LoggerExtensions
    {
        /// <summary>Creates a logger named after the type of <paramref name="owner"/>.</summary>
        public static ILogger CreateLogger(this ILoggerFactory factory, object owner)
            => factory.CreateLogger(owner.GetType().FullName);

        public static void LogDebug(this ILogger logger, string message)
            => logger.Log(LogLevel.Debug, message, null);

        public static void LogError(this ILogger logger, string message, Exception exception)
            => logger.Log(LogLevel.Error, message, exception);
    }
}
