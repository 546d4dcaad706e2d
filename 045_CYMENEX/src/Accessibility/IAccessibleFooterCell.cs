/*
 * Declares read-only contracts through which a footer panel exposes its bounds and its cells'
 * bounds, names, values and visibility for accessibility.
 */
using System.Drawing;
namespace CYMENEX.Accessibility {
	public interface IAccessibleFooterCell {
		Rectangle Bounds { get; }
		string Name { get; }
		string Value { get; }
		bool Visible { get; }
	}
	public interface IAccessibleFooterPanelOwner {
		int CellCount { get; }
		IAccessibleFooterCell GetCell(int index);
		Rectangle PanelBounds { get; }
	}
}
