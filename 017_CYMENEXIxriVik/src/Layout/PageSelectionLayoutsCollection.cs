/*
 * A plain list of selection layout items that adds no members to List.
 */
namespace CYMENEX.IxriVik.Layout {
	using System.Collections.Generic;
	using CYMENEX.IxriVik.Model;

	#region PageSelectionLayoutsCollection
	public class PageSelectionLayoutsCollection : List<ISelectionLayoutItem> {
	}
	#endregion
}
