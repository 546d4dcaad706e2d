/*
 * Queries outline groups by worksheet and model index (collapsed, hidden, level) and computes
 * button, line and dot positions from page grid items.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Layout;
namespace CYMENEX.SyvoRia.Model {
	#region IDrawingGroupHelper
	public interface IDrawingGroupHelper {
		bool IsCollapsed(Worksheet sheet, int modelIndex);
		Point GetButtonLocation(PageGridItem levelGridItem, PageGridItem buttonItem, int buttonOffset, int buttonPageItemOffset);
		/// <summary>
		/// Takes start and end grid items, so the returned rectangle spans the group between them.
		/// </summary>
		Rectangle GetLineBounds(PageGridItem levelGridItem, PageGridItem startItem, PageGridItem endItem, int groupTailLenght, int groupLineWidth);
		bool IsHidden(Worksheet sheet, int modelIndex);
		int GetOutlineLevel(Worksheet sheet, int modelIndex);
		Point GetDotPoint(int gridItem, PageGridItem levelItem);
	}
	#endregion
}
