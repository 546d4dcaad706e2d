/*
 * Declares a provider of the next unique defined name, based on the used names and a validator.
 */
namespace CYMENEX.SyvoRia.Services {
	using CYMENEX.Spreadsheet;

	public interface IUniqueDefinedNameProvider {
		string GetNextUniqueName(string name, IUsedNameSet usedNames, IDefinedNameValidator validator);
	}
}
