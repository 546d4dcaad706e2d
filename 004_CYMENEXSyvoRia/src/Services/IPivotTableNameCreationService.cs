/*
 * Declares a pivot table naming service with a settable prefix that generates a new name against
 * the existing names.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Services {
	public interface IPivotTableNameCreationService {
		string Prefix { get; set; }
		string GetNewName(IList<string> existingNames);
	}
}
