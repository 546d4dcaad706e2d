/*
 * Declares a name validator that checks a name against used names and returns a status: unique,
 * existing, table name or invalid.
 */
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public enum DefinedNameStatus {
		UniqueName,

		ExistingName,

		TableName,

		InvalidName
	}

	public interface IDefinedNameValidator {
		DefinedNameStatus Validate(string name, IUsedNameSet usedNames);
	}
}
