/*
 * A dictionary from string keys to ElementHandler objects, adding no members.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Import.OpenDocument {
	#region ElementHandlerTable
	public class ElementHandlerTable : Dictionary<string, ElementHandler>  {
	}
	#endregion
}
