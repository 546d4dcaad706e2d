/*
 * Declares a range security service that checks access for a descriptor string and builds
 * descriptors from edit permissions.
 */
namespace CYMENEX.SyvoRia.Services {
	using System.Collections.Generic;
	using CYMENEX.Spreadsheet;

	public interface IRangeSecurityService {
		bool CheckAccess(string securityDescriptor);
		string CreateSecurityDescriptor(IEnumerable<EditRangePermission> permissions);
	}
}
