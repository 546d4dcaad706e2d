/*
 * Describes a hover item by its piece table, page index and settable mouse position.
 */
using CYMENEX.IxriVik.Model;
using System.Drawing;
namespace CYMENEX.IxriVik.Layout {
	public interface IHoverLayoutItem {
		PieceTable PieceTable { get; }
		Point MousePosition { get; set; }
		int PageIndex { get; }
	}
}
