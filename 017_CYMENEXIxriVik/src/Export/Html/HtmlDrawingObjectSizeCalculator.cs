/*
 * Works out the width and height at which a drawing object run is exported to HTML, raising each
 * to at least 1. Horizontal rules and other drawing objects read different property sets. A fixed
 * size comes straight from the container properties unless a nonzero relative size applies, in
 * which case a position calculator resolves it. That resolution needs placement info built from
 * the section holding the run's paragraph: page bounds, page client bounds and column bounds. For
 * a rule inside a table cell, the column bounds shrink to that cell's width.
 */
using System;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Tables.Native;

namespace CYMENEX.IxriVik.Export.Html {
	public class HtmlDrawingObjectSizeCalculator {
		public HtmlDrawingObjectSizeCalculator(DrawingObjectRun run) {
			DrawingObjectRun = run;
		}
		DrawingObjectRun DrawingObjectRun { get; }
		DrawingObjectContainerProperties ContainerProperties { get { return DrawingObjectRun.ContainerProperties; } }
		PieceTable PieceTable { get { return DrawingObjectRun.PieceTable; } }
		DocumentModel DocumentModel { get { return DrawingObjectRun.DocumentModel; } }
		public SizeF GetActualSize() {
			// A zero or negative dimension becomes 1, so an ExtentWidth of 0 yields a width of 1.
			return new SizeF(Math.Max(1, GetActualWidth()), Math.Max(1, GetActualHeight()));
		}
		float GetActualWidth() {
			if (ContainerProperties.HorizontalRule) {
					// A zero relative width counts as unset, so the fixed DxWidth is used instead.
					if (ContainerProperties.HRRelativeHorizontalSize.Width != 0)
						return GetRelativeHorizontalSizeCore(ContainerProperties.HRRelativeHorizontalSize);
					else
						return ContainerProperties.DxWidth;
			} else {
				// The relative width needs both the flag and a nonzero width; failing either, the
				// absolute ExtentWidth is used.
				if (ContainerProperties.UseRelativeHorizontalSize && ContainerProperties.RelativeHorizontalSize.Width != 0)
					return GetRelativeHorizontalSizeCore(ContainerProperties.RelativeHorizontalSize);
				else
					return ContainerProperties.ExtentWidth;
			}
		}
		float GetActualHeight() {
			// Horizontal rules never use a relative height here, only DxHeight.
			if (ContainerProperties.HorizontalRule)
				return ContainerProperties.DxHeight;
			else {
				if (ContainerProperties.UseRelativeVerticalSize && ContainerProperties.RelativeVerticalSize.Height != 0)
					return GetRelativeVerticalSizeCore(ContainerProperties.RelativeVerticalSize);
				else
					return ContainerProperties.ExtentHeight;
			}
		}
		float GetRelativeHorizontalSizeCore(DrawingObjectRelativeHorizontalSize relativeHorizontalSize) {
			FloatingObjectHorizontalPositionCalculator calculator = GetFloatingObjectPositionAndSizeCalculator();
			// The effect extent's horizontal size goes to the calculator along with the relative
			// size and placement, which together yield the absolute width.
			return calculator.CalculateAbsoluteFloatingObjectWidth(relativeHorizontalSize, ContainerProperties.EffectExtent.HorizontalSize, GetFloatingObjectPlacementInfo());
		}
		float GetRelativeVerticalSizeCore(DrawingObjectRelativeVerticalSize relativeVerticalSize) {
			FloatingObjectVerticalPositionCalculator calculator = GetFloatingObjectVerticalPositionCalculator();
			return calculator.CalculateAbsoluteFloatingObjectHeight(relativeVerticalSize, ContainerProperties.EffectExtent.VerticalSize, GetFloatingObjectPlacementInfo());
		}
		FloatingObjectTargetPlacementInfo GetFloatingObjectPlacementInfo() {
			Section section = GetCurrentSection();
			PageBoundsCalculator pageBoundsCalculator = new PageBoundsCalculator(GetDocumentModelUnitToLayoutUnitConverter());
			FloatingObjectTargetPlacementInfo result = new FloatingObjectTargetPlacementInfo();
			result.PageBounds = pageBoundsCalculator.CalculatePageBounds(section);
			result.PageClientBounds = pageBoundsCalculator.CalculatePageClientBounds(section);
			result.ColumnBounds = GetColumnBounds(result.PageClientBounds);
			// The paragraph edges copy the column edges, so the paragraph span equals the column
			// span.
			result.ParagraphLeft = result.ColumnBounds.Left;
			result.ParagraphRight = result.ColumnBounds.Right;
			return result;
		}
		Rectangle GetColumnBounds(Rectangle pageClientBounds) {
			// Only horizontal rules inside a table cell get narrower bounds; anything else uses
			// the whole page client area.
			if (!ContainerProperties.HorizontalRule)
				return pageClientBounds;
			Paragraph paragraph = DrawingObjectRun.Paragraph;
			TableCell cell = paragraph.GetCell();
			if (cell == null)
				return pageClientBounds;
			TableWidthResultCalculator tableWidthResultCalculator = new TableWidthResultCalculator();
			// The table's widths are computed at the run's log position, and the width of this
			// run's cell is taken from the result.
			int width = tableWidthResultCalculator.Calculate(cell.Table, DrawingObjectRun.GetPosition().LogPosition, DocumentModel).GetCellWidth(cell);
			// The rectangle starts at the origin, so a cell width of 3000 gives bounds from 0 to
			// 3000 across and the page client height down.
			return Rectangle.FromLTRB(0, 0, width, pageClientBounds.Height);
		}
		FloatingObjectHorizontalPositionCalculator GetFloatingObjectPositionAndSizeCalculator() {
			// Horizontal rules get their own calculator type, which is returned through the base
			// calculator type.
			if (ContainerProperties.HorizontalRule)
				return new HorizontalLineHorizontalPositionCalculator(GetDocumentModelUnitToLayoutUnitConverter());
			else
				return new FloatingObjectHorizontalPositionCalculator(GetDocumentModelUnitToLayoutUnitConverter());
		}
		FloatingObjectVerticalPositionCalculator GetFloatingObjectVerticalPositionCalculator() {
			return new FloatingObjectVerticalPositionCalculator(GetDocumentModelUnitToLayoutUnitConverter());
		}
		DocumentModelUnitToLayoutUnitConverter GetDocumentModelUnitToLayoutUnitConverter() {
			return DocumentModel.ToDocumentLayoutUnitConverter;
		}
		Section GetCurrentSection() {
			// The section index is looked up from the paragraph index within the run's own piece
			// table.
			return DocumentModel.Sections[PieceTable.LookupSectionIndexByParagraphIndex(DrawingObjectRun.Paragraph.Index)];
		}
	}
}
