/*
 * Declares a service that names a duplicate of a given table style.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface ITableStyleNameCreationService {
		string GetDuplicateTableStyleName(TableStyle style);
	}
}
