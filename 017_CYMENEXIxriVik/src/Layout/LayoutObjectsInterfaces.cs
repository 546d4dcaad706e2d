/*
 * Declares kashida space boxes, which have a minimum width and a grow flag. It also declares table
 * cell vertical anchors, which expose position and text indents, can be moved, set or cloned at a
 * new position, and compute border thickness.
 */
namespace CYMENEX.IxriVik.Layout {
#region IKashidaSpaceBox
public interface IKashidaSpaceBox {
	int MinWidth { get; }
	bool CanGrow { get; }
}
#endregion
#region ITableCellVerticalAnchor
public interface ITableCellVerticalAnchor {
	int VerticalPosition { get; }
	int BottomTextIndent { get; }
	int TopTextIndent { get; }
	TableCellVerticalAnchor CloneWithNewVerticalPosition(int newVerticalPostion);
	void MoveVertically(int deltaY);
	void SetVerticalPosition(int value);
	void SetTopTextIndent(int value);
	void SetBottomTextIndent(int value);
	int CalculateBorderThickness(TableBorderCalculator borderCalculator);
}
#endregion
}
