/*
 * Computes the absolute layout X and Y of a floating table from its alignment mode, its anchor and
 * the target placement bounds. With no alignment, the stored offset is converted from model units
 * to layout units and added to the anchor's left or top edge. Other alignments snap the table to
 * the start, center or end of the anchor. Unknown mode or anchor combinations assert in debug
 * builds and return 0.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using System.Diagnostics;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class TablePositionCalculator {
		public TablePositionCalculator(DocumentModelUnitToLayoutUnitConverter unitConverter)
		{
			UnitConverter = unitConverter;
		}
		DocumentModelUnitToLayoutUnitConverter UnitConverter { get; }
		public int CalculateAbsoluteFloatingObjectX(IFloatingTableLocation location,
			FloatingObjectTargetPlacementInfo placementInfo, int tableWidth) {
			// Inside is treated like Left and Outside like Right, with no check of whether the
			// page is odd or even.
			switch (location.HorizontalAlign) {
				case HorizontalAlignMode.None:
					switch (location.HorizontalAnchor) {
						case HorizontalAnchorTypes.Page:
							return placementInfo.PageBounds.Left + ToLayoutUnit(location.TableHorizontalPosition);
						case HorizontalAnchorTypes.Column:
							return placementInfo.ColumnBounds.Left + ToLayoutUnit(location.TableHorizontalPosition);
						case HorizontalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Left + ToLayoutUnit(location.TableHorizontalPosition);
						default:
							Debug.Assert(false);
							return 0;
					}
				case HorizontalAlignMode.Inside:
				case HorizontalAlignMode.Left:
					switch (location.HorizontalAnchor) {
						case HorizontalAnchorTypes.Page:
							return placementInfo.PageBounds.Left;
						case HorizontalAnchorTypes.Column:
							return placementInfo.ColumnBounds.Left;
						case HorizontalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Left;
						default:
							Debug.Assert(false);
							return 0;
					}
				case HorizontalAlignMode.Center:
					switch (location.HorizontalAnchor) {
						case HorizontalAnchorTypes.Page:
							// Centering uses integer division; for example, page left 0, width
							// 1000 and table width 301 give 0 + 500 - 150 = 350.
							return placementInfo.PageBounds.Left + placementInfo.PageBounds.Width / 2 - tableWidth / 2;
						case HorizontalAnchorTypes.Column:
							// The column center is the midpoint of its edges; for example, left
							// 100, right 500 and table width 200 give 300 - 100 = 200.
							return (placementInfo.ColumnBounds.Right + placementInfo.ColumnBounds.Left) / 2 - tableWidth / 2;
						case HorizontalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Left + placementInfo.PageClientBounds.Width / 2 - tableWidth / 2;
						default:
							Debug.Assert(false);
							return 0;
					}
				case HorizontalAlignMode.Outside:
				case HorizontalAlignMode.Right:
					switch (location.HorizontalAnchor) {
						case HorizontalAnchorTypes.Page:
							// Right alignment puts the table's right edge on the anchor's right
							// edge; for example, right 800 and width 300 give 500.
							return placementInfo.PageBounds.Right - tableWidth;
						case HorizontalAnchorTypes.Column:
							return placementInfo.ColumnBounds.Right - tableWidth;
						case HorizontalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Right - tableWidth;
						default:
							Debug.Assert(false);
							return 0;
					}
			}
			Debug.Assert(false);
			return 0;
		}
		public int CalculateAbsoluteFloatingObjectY(IFloatingTableLocation location,
			FloatingObjectTargetPlacementInfo placementInfo, int tableHeight) {
			switch (location.VerticalAlign) {
				case VerticalAlignMode.None:
					switch (location.VerticalAnchor) {
						case VerticalAnchorTypes.Page:
							return placementInfo.PageBounds.Top + ToLayoutUnit(location.TableVerticalPosition);
						// A paragraph anchor ignores the alignment mode in every vertical case and
						// uses OriginY plus the converted offset.
						case VerticalAnchorTypes.Paragraph:
							return GetParagraphAnchorPosition(placementInfo, location);
						case VerticalAnchorTypes.Margin:
							// With no alignment, a margin anchor uses the actual top margin, while
							// the aligned margin cases use the page client bounds.
							return placementInfo.Margins.GetActualTop() + ToLayoutUnit(location.TableVerticalPosition);
						default:
							Debug.Assert(false);
							return 0;
					}
				case VerticalAlignMode.Inside:
				case VerticalAlignMode.Top:
					switch (location.VerticalAnchor) {
						case VerticalAnchorTypes.Page:
							return placementInfo.PageBounds.Top;
						case VerticalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Top;
						case VerticalAnchorTypes.Paragraph:
							return GetParagraphAnchorPosition(placementInfo, location);
						default:
							Debug.Assert(false);
							return 0;
					}
				case VerticalAlignMode.Center:
					switch (location.VerticalAnchor) {
						case VerticalAnchorTypes.Page:
							return placementInfo.PageBounds.Top + placementInfo.PageBounds.Height / 2 - tableHeight / 2;
						case VerticalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Top + placementInfo.PageClientBounds.Height / 2 - tableHeight / 2;
						case VerticalAnchorTypes.Paragraph:
							return GetParagraphAnchorPosition(placementInfo, location);
						default:
							Debug.Assert(false);
							return 0;
					}
				// Bottom and Outside both place the table's bottom edge on the anchor's bottom
				// edge.
				case VerticalAlignMode.Bottom:
				case VerticalAlignMode.Outside:
					switch (location.VerticalAnchor) {
						case VerticalAnchorTypes.Page:
							return placementInfo.PageBounds.Bottom - tableHeight;
						case VerticalAnchorTypes.Margin:
							return placementInfo.PageClientBounds.Bottom - tableHeight;
						case VerticalAnchorTypes.Paragraph:
							return GetParagraphAnchorPosition(placementInfo, location);
						default:
							Debug.Assert(false);
							return 0;
					}
			}
			Debug.Assert(false);
			return 0;
		}
		/// <summary>
		/// OriginY is used as it is; only the stored offset is converted to layout units.
		/// </summary>
		int GetParagraphAnchorPosition(FloatingObjectTargetPlacementInfo placementInfo, IFloatingTableLocation location) {
			return placementInfo.OriginY + ToLayoutUnit(location.TableVerticalPosition);
		}
		int ToLayoutUnit(int value) { return UnitConverter.ToLayoutUnits(value); }
	}
}
