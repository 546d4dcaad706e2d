/*
 * Three read-only provider contracts, each exposing a single options object, one for the MongoDB
 * wizard, one for JSON and one for SQL.
 */
using CYMENEX.DataAccess.Native.Sql;
using CYMENEX.DataAccess.Wizard;

namespace CYMENEX.DataAccess.UI.Native.Sql {

	public interface IMongoDBWizardOptionsProvider {
		MongoDBWizardOptions MongoDBWizardOptions { get; }
	}


	public interface IJsonWizardOptionsProvider {
		JsonWizardOptions JsonWizardOptions { get; }
	}


	public interface ISqlWizardOptionsProvider {
		SqlWizardOptions SqlWizardOptions { get; }
	}
}
