/*
 * A plain list of document models with no members of its own.
 */
using System.Collections.Generic;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Model
{
	#region WorkbookCollection
	public class WorkbookCollection : List<DocumentModel> {
	}
	#endregion
}
