/*
 * Declares the full set of editable values a connection-parameters editor exposes, spanning every
 * provider at once: file or server location, port, credentials, MS SQL encryption flags, BigQuery
 * keys and OAuth data, Oracle, MySQL, Advantage and MongoDB options. A strategy receives the
 * control as an argument, so these properties are where a provider's settings are read from and
 * written to.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.Utils;

namespace CYMENEX.DataAccess.UI.Wizard {
	public interface IConnectionParametersControl {
		bool ServerBased { get; set; }
		string FileName { get; set; }
		string ServerName { get; set; }
		string ServerNameLookup { get; set; }
		/// <summary>
		/// Port is kept as text, so any parsing of it is left to whoever reads the property.
		/// </summary>
		string Port { get; set; }
		MsSqlAuthorizationType AuthTypeMsSql { get; set; }
		DefaultBoolean Encrypt { get; set; }
		DefaultBoolean TrustServerCertificate { get; set; }
		string UserName { get; set; }
		/// <summary>
		/// The password and OAuth secrets are held as plain strings on the control.
		/// </summary>
		string Password { get; set; }
		string Database { get; set; }
		string CustomString { get; set; }
		string ProjectID { get; set; }
		string DataSetID { get; set; }
		BigQueryAuthorizationType AuthTypeBigQuery { get; set; }
		string Dsn { get; set; }
		string KeyFileName { get; set; }
		string ServiceEmail { get; set; }
		string OAuthClientID { get; set; }
		string OAuthClientSecret { get; set; }
		string OAuthRefreshToken { get; set; }
		string Hostname { get; set; }
		AdvantageServerType ServerTypeAdvantage { get; set; }
		MySqlSslMode MySqlSslMode { get; set; }
		string ClientLibrary { get; set; }
		OracleProviderType ProviderTypeOracle { get; set; }
		bool IsMongoSRVRecord { get; set; }
		MongoDBAuthenticationType AuthTypeMongo { get; set; }
		string AuthDataBaseNameMongo { get; set; }
		string Principal { get; set; }
		string ServiceName { get; set; }
		bool CanonicalizeHostName { get; set; }
	}
}
