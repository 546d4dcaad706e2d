/*
 * Provider contracts, each exposing one settings object: one for the MongoDB wizard, one for JSON
 * and one for SQL.
 */
using CYMENEX.DataAccess.Native.Sql;
using CYMENEX.DataAccess.UI.Wizard;

namespace CYMENEX.DataAccess.UI.Sql {

	public interface IMongoDBWizardSettingsProvider {
		MongoDBWizardSettings MongoDBWizardSettings { get; }
	}


	public interface IJsonWizardSettingsProvider {
		JsonWizardSettings JsonWizardSettings { get; }
	}


	public interface ISqlWizardSettingsProvider {
		SqlWizardSettings SqlWizardSettings { get; }
	}
}
