/*
 * Declares a service that names a duplicate of a style against a list of target style names.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Services {
	public interface ICellStyleNameCreationService {
		string GetDuplicateStyleName(string existingStyleName, IList<string> targetStyleNames);
	}
}
