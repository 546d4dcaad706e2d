// Stand-in for CacheManager.Core (not served on NuGet): argument and state checks.
using System;

namespace CacheManager.Core.Utility
{
    public static class Guard
    {
        /// <summary>Throws <see cref="ArgumentNullException"/> when the argument is null.</summary>
        public static void NotNull<T>(T value, string name) where T : class
        {
            if (value == null) throw new ArgumentNullException(name);
        }

        /// <summary>Throws <see cref="ArgumentException"/> when the argument is null, empty or white space.</summary>
        public static void NotNullOrWhiteSpace(string value, string name)
        {
            if (string.IsNullOrWhiteSpace(value))
                throw new ArgumentException("Parameter cannot be null, empty or white space.", name);
        }

        /// <summary>Throws <see cref="InvalidOperationException"/> with the message when the value is null.</summary>
        public static void EnsureNotNull<T>(T value, string message) where T : class
        {
            if (value == null) throw new InvalidOperationException(message);
        }
    }
}
