/*
 * For a given context name, supplies the available parameter types mapped to strings, and a
 * display name for a single type.
 */
using System.Collections.Generic;
using System;

namespace CYMENEX.DataAccess.UI {
	public interface IParameterEditorService {
		Dictionary<Type, string> GetParameterTypes(string contextName);
		string GetDisplayNameByParameterType(string contextName, Type type);
	}
}
