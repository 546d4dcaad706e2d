/*
 * Predicate over an IEnumerable of namespace strings that returns a single bool for the whole set,
 * not one per namespace.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace CYMENEX.SyvoRia.Import.OpenXml
{
    #region CheckSupportedNamespaceDelegate
    public delegate bool CheckSupportedNamespaceDelegate(IEnumerable<string> namespaces);
	#endregion
}
