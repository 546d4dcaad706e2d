/*
 * Declares a service that produces a new pivot cache field name from a name and the existing
 * names.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Services {
	public interface IPivotCacheFieldNameCreationService {
		string GetNewName(string name, IList<string> existingNames);
	}
}
