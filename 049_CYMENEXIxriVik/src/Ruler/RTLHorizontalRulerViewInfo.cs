/*
 * Maps paragraph indents, tabs and ruler positions to and from a right-to-left horizontal ruler.
 * Ruler positions count leftward from the right edge of the current active area, while the right
 * indent grows rightward from that area's left edge. Model and layout units are converted through
 * the document model's converters and scaled by the control's zoom factor. The hot zone factories
 * return right-to-left marker variants and pass each border to the mirrored side.
 */
#region Using Directives

using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.IxriVik.Ruler {
	#region RTLHorizontalRulerViewInfo
	/// <summary>
	/// The base class supplies the active area collection, current index, table cell info and
	/// control that every method here reads.
	/// </summary>
	internal class RTLHorizontalRulerViewInfo : HorizontalRulerViewInfo {
		public override IDirection Direction { get { return RTLDirection.Instance; } }
		public RTLHorizontalRulerViewInfo(IHorizontalRulerControl control, SectionProperties sectionProperties, Paragraph currentParagraph, int currentActiveAreaIndex, bool isMainPieceTable, TableCellViewInfo tableCellViewInfo, SortedList<int> tableAlignmentedPositions)
			: base(control, sectionProperties, currentParagraph, currentActiveAreaIndex, isMainPieceTable, tableCellViewInfo, tableAlignmentedPositions) {
		}

		#region GetXXXBasePosition
		/// <summary>
		/// In a table cell the base position moves right by the cell's extra indent, so the right
		/// indent starts inside the cell rather than at the area's edge.
		/// </summary>
		public override float GetRightIndentBasePosition() {
			if (TableCellViewInfo == null)
				return ActiveAreaCollection[CurrentActiveAreaIndex].Left;
			return ActiveAreaCollection[CurrentActiveAreaIndex].Left + GetAdditionalCellIndent(TableCellViewInfo, true);
		}
		#endregion

		#region GetRulerXXXPosition
		/// <summary>
		/// Measures from the right edge leftward, e.g. Right 1000, 100 layout units and zoom 2 give
		/// 1000 - 200 = 800.
		/// </summary>
		protected internal override int GetRulerLayoutPosition(int modelPosition) {
			int modelPositionInLayoutUnit = Control.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(modelPosition);
			return (int)(ActiveAreaCollection[CurrentActiveAreaIndex].Right - modelPositionInLayoutUnit * Control.ZoomFactor);
		}
		/// <summary>
		/// Inverse of GetRulerLayoutPosition: (1000 - 800) / 2 = 100 layout units, then converted
		/// to model units; the int cast truncates fractions.
		/// </summary>
		protected internal override int GetRulerModelPosition(int layoutPosition) {
			int layoutPositionInLayoutUnit = (int)((ActiveAreaCollection[CurrentActiveAreaIndex].Right - layoutPosition) / Control.ZoomFactor);
			return Control.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(layoutPositionInLayoutUnit);
		}
		/// <summary>
		/// Same as GetRulerModelPosition, but the cell's extra right indent is also taken off the
		/// distance from the right edge.
		/// </summary>
		protected internal override int GetRulerModelPositionRelativeToTableCellViewInfo(int layoutPosition) {
			int rightIndent = this.GetAdditionalCellRightIndent();
			int layoutPositionInLayoutUnit = (int)((ActiveAreaCollection[CurrentActiveAreaIndex].Right - layoutPosition - rightIndent) / Control.ZoomFactor);
			return Control.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(layoutPositionInLayoutUnit);
		}
		#endregion

		#region GetXXXLayoutPosition
		/// <summary>
		/// When a left indent position is given and the computed right indent lies to its right,
		/// the result is held 10 pixels, in layout units, left of it instead.
		/// </summary>
		protected internal override int GetRightIndentLayoutPosition(int modelPosition, int? leftIndentPosition = null) {
			float basePosition = GetRightIndentBasePosition();
			int rightIndentModelPositionInLayoutUnit = Control.DocumentModel.ToDocumentLayoutUnitConverter.ToLayoutUnits(modelPosition);
			int rightIndentLayoutPosition = (int)(basePosition + rightIndentModelPositionInLayoutUnit * Control.ZoomFactor);
			if (leftIndentPosition != null && leftIndentPosition < rightIndentLayoutPosition)
				return leftIndentPosition.Value - Control.DocumentModel.LayoutUnitConverter.PixelsToLayoutUnits(10);
			return rightIndentLayoutPosition;
		}
		#endregion

		/// <summary>
		/// Inverse of GetRightIndentLayoutPosition without the clamp: (layout - base) / zoom,
		/// truncated, then converted to model units.
		/// </summary>
		protected internal override int GetRightIndentModelPosition(int layoutPosition) {
			float basePosition = GetRightIndentBasePosition();
			int layoutPositionInLayoutUnit = (int)((layoutPosition - basePosition) / Control.ZoomFactor);
			return Control.DocumentModel.ToDocumentLayoutUnitConverter.ToModelUnits(layoutPositionInLayoutUnit);
		}

		/// <summary>
		/// The left border becomes the zone's right border, mirroring the left-to-right layout.
		/// </summary>
		protected override RightIndentHotZone CreateRightIndentHotZone(Rectangle bounds, int rightIndent, int leftBorder, int rightBorder) {			
			return new RtlEndIndentHotZone(Control, bounds, rightIndent) { RightBorder = leftBorder };
		}

		/// <summary>
		/// The right border becomes the zone's left border for the same mirroring.
		/// </summary>
		protected override FirstLineIndentHotZone CreateFirstLineIndentHotZone(Rectangle bounds, int firstLinePosition, int leftIndent, int leftBorder, int rightBorder) {
			return new RtlFirstLineIndentHotZone(Control, bounds, firstLinePosition, leftIndent) { LeftBorder = rightBorder };
		}

		protected override LeftBottomHotZone CreateLeftBottomHotZone(Rectangle bounds, int leftIndent, FirstLineIndentHotZone firstLineHotZone, int leftBorder, int rightBorder) {
			return new RtlStartBottomHotZone(Control, bounds, leftIndent, firstLineHotZone);
		}

		/// <summary>
		/// Start and Left share the right-to-left left tab zone, Right gets its right-to-left
		/// counterpart, and Center and Decimal keep the shared zones.
		/// </summary>
		protected internal override TabHotZone CreateTabHotZone(TabInfo tabInfo, Rectangle bounds) {
			switch (tabInfo.Alignment) {
				case TabAlignmentType.Start:
				case TabAlignmentType.Left:
					return new RtlLeftTabHotZone(Control, bounds, tabInfo);
				case TabAlignmentType.Right:
					return new RtlRightTabHotZone(Control, bounds, tabInfo);
				case TabAlignmentType.Center:
					return new CenterTabHotZone(Control, bounds, tabInfo);
				case TabAlignmentType.Decimal:
					return new DecimalTabHotZone(Control, bounds, tabInfo);
			}
			// Any alignment not listed above falls back to the right-to-left left tab zone.
			return new RtlLeftTabHotZone(Control, bounds, tabInfo);
		}
	}
	#endregion
}
