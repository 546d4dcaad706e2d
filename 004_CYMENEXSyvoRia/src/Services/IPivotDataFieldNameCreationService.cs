/*
 * Declares a service that returns a unique pivot data field name against the existing names.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Services {
	public interface IPivotDataFieldNameCreationService {
		string GetUniqueName(string name, IList<string> existingNames);
	}
}
