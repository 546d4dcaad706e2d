/*
 * Base types for hot zones on the vertical ruler. The base turns the mouse position into a
 * page-relative vertical value and leaves value setting as no-ops. Section resizers add a column
 * index, bounds and a north-south cursor, and rebuild the ruler's view info after each move.
 */
using System.Drawing;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.Portable.Input;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Ruler {
	#region VerticalRulerHotZone
	public abstract class VerticalRulerHotZone : RulerHotZone {
		#region Properties
		public IVerticalRulerControl VerticalRulerControl { get { return (IVerticalRulerControl)RulerControl; } }
		protected internal override int Weight { get { return 0; } }
		#endregion
		protected VerticalRulerHotZone(IVerticalRulerControl control)
			: base(control) {
		}
		#region BuildHotZones
		protected internal override void SetNewValue(int newValue) { }
		protected internal override void AddFakeHotZone() { }
		protected internal override int GetVisualFeedbackValue(RulerPosition rulerPosition, PageViewInfo pageViewInfo) {
			// Without a page there is nothing to offset from, so feedback is 0.
			if (pageViewInfo == null)
				return 0;
			Point mousePos = rulerPosition.MousePosition;
			// The offset from the first active area is divided by zoom to undo scaling, e.g. (150
			// - 50) / 2 = 50. The int cast truncates any fraction.
			int diff = (int)((mousePos.Y - RulerViewInfo.ActiveAreaCollection[0].Y) / RulerControl.ZoomFactor);
			return pageViewInfo.Page.ClientBounds.Y + diff;
		}
		#endregion
		protected abstract int CalculateNewValue(RulerPosition rulerPosition);
	}
	#endregion
	#region SectionResizerHotZone (abstract class)
	public abstract class SectionResizerHotZone : VerticalRulerHotZone {
		#region Fields
		readonly int columnIndex;
		#endregion
		protected SectionResizerHotZone(IVerticalRulerControl control, Rectangle bounds, int columnIndex)
			: base(control) {
			this.columnIndex = columnIndex;
			Bounds = bounds;
		}
		#region Properties
		public int ColumnIndex { get { return columnIndex; } }
		public SectionProperties SectionProperties { get { return RulerViewInfo.SectionProperties; } }
		public override IPortableCursor Cursor { get { return RichEditCursors.SizeNS; } }
		#endregion
		#region Methods
		public override void OnMouseDoubleClick() {
		}
		public override void OnMove(RulerPosition rulerPosition) {
			OnMoveCore(rulerPosition);
			// OnMoveCore runs first so the rebuilt view info reflects its changes. Table positions
			// and cell info are carried over from the current view info.
			VerticalRulerControl.SetViewInfo(new VerticalRulerViewInfo(VerticalRulerControl, SectionProperties, RulerViewInfo.IsMainPieceTable, VerticalRulerControl.ViewInfo.TableVerticalPositions, VerticalRulerControl.ViewInfo.TableCellViewInfo));
		}
		protected internal abstract void OnMoveCore(RulerPosition rulerPosition);
		#endregion
	}
	#endregion
}
