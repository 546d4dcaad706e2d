/*
 * Declares small contracts that connection settings pages implement, one per option group:
 * Advantage server type, Oracle provider, client library, host name, port, MySQL SSL mode, and
 * encryption with server certificate trust.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.Native.Sql{
    public interface IConnectionPageAdvantage {
        AdvantageServerType ServerType { get; set; }
    }
    public interface IConnectionPageOracleProvider {
        OracleProviderType ProviderType { get; set; }
    }

    public interface IConnectionPageClientLibrary {
        string ClientLibrary { get; set; }
    }

    public interface IConnectionPageHostname {
        string Hostname { get; set; }
    }

    public interface IConnectionPagePort {
        int PortNumber { get; set; }
    }

    public interface IConnectionPageSslMode {
        MySqlSslMode SslMode { get; set; }
    }

    public interface IConnectionPageEncryption {
        DefaultBoolean Encrypt { get; set; }
        DefaultBoolean TrustServerCertificate { get; set; }
    }

    /// <summary>
    /// Adds a read-only SRV flag, port and authentication info on top of the host name setting. Its
    /// Port is separate from PortNumber on IConnectionPagePort.
    /// </summary>
    public interface IConnectionPageMongoDB : IConnectionPageHostname {
        bool IsSRVRecord { get; }
        int Port { get; }
        MongoDBAuthenticationInfo AuthenticationInfo { get; }
    }
}
