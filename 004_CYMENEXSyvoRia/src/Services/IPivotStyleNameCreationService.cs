/*
 * Declares a service that names a duplicate of a given pivot style.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IPivotStyleNameCreationService {
		string GetDuplicatePivotStyleName(TableStyle style);
	}
}
