/*
 * Declares a service that returns a resolved name. It takes whether the name conflicts with an
 * existing table, the target model and the used names.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	using CYMENEX.Spreadsheet;

	public interface IConflictNameResolveService {
		string Resolve(string name, bool conflictWithExistingTable, DocumentModel targetModel, IUsedNameSet usedNames);
	}
}
