// Stand-in for ProGaudi.Tarantool.Client (not served on NuGet): connection options.
using System;

namespace ProGaudi.Tarantool.Client.Model
{
    /// <summary>Options parsed from a connection string "[user[:password]@]host:port".</summary>
    public class ClientOptions
    {
        public ClientOptions(string connectionString, ILog log = null)
        {
            if (string.IsNullOrWhiteSpace(connectionString))
                throw new ArgumentException("Connection string is empty.", nameof(connectionString));

            var hostPart = connectionString.Trim();
            var at = hostPart.LastIndexOf('@');
            if (at >= 0)
            {
                var credentials = hostPart.Substring(0, at);
                hostPart = hostPart.Substring(at + 1);
                var colon = credentials.IndexOf(':');
                UserName = colon >= 0 ? credentials.Substring(0, colon) : credentials;
                Password = colon >= 0 ? credentials.Substring(colon + 1) : string.Empty;
            }

            var portSeparator = hostPart.LastIndexOf(':');
            if (portSeparator <= 0 || !int.TryParse(hostPart.Substring(portSeparator + 1), out var port))
                throw new ArgumentException($"No host:port in connection string '{connectionString}'.", nameof(connectionString));
            Host = hostPart.Substring(0, portSeparator);
            Port = port;
            LogWriter = log;
        }

        public string Host { get; }

        public int Port { get; }

        /// <summary>User to authenticate as; null connects as guest.</summary>
        public string UserName { get; }

        public string Password { get; }

        public ILog LogWriter { get; }
    }
}
