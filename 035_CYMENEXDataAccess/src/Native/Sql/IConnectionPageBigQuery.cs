/*
 * Declares a BigQuery connection settings page: authorization type, private key file, service
 * account email, OAuth client ID, secret and refresh token, and a DSN.
 */
using CYMENEX.DataAccess.ConnectionParameters;

namespace CYMENEX.DataAccess.Native.Sql
{
    public interface IConnectionPageBigQuery
    {
        BigQueryAuthorizationType AuthorizationType { get; set; }
        string PrivateKeyFileName { get; set; }
        string ServiceAccountEmail { get; set; }
        string OAuthClientID { get; set; }
        string OAuthClientSecret { get; set; }
        string OAuthRefreshToken { get; set; }
        string Dsn { get; set; }
    }
}
