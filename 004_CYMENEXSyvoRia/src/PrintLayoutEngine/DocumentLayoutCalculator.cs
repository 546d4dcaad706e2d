/*
 * Lays out a worksheet print range or a chartsheet as page sets of a document layout. Each
 * worksheet area gets a preliminary layout that carries pages and a scale factor. The factor is
 * then applied to the area's page grids and to its long-text and merged-cell text boxes, and a
 * page set is built from the sheet's page size and client bounds. A single range keeps its own
 * factor, while a multi-area range scales all areas by the smallest factor, capped at 1. A
 * chartsheet gets one page whose chart fills the client area.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public static class DocumentLayoutCalculator {
		public static void CalculateLayout(DocumentLayout layout, CellRangeBase printRange, bool hasPrintArea) {
			Worksheet sheet = (Worksheet)printRange.Worksheet;
			FontInfoStringMeasurer measurer = new FontInfoStringMeasurer(sheet.Workbook.FontCache.Measurer);
			PageSetBuilder pageSetBuilder = new PageSetBuilder();
			if (printRange is CellRange) {
				PreliminaryDocumentLayout preliminaryLayout = CalculatePreliminaryLayout(layout, (CellRange)printRange, measurer, hasPrintArea);
				if (preliminaryLayout != null) {
					ApplyScaleFactor(preliminaryLayout, preliminaryLayout.ScaleFactor);
					BuildPageSet(layout, preliminaryLayout, sheet, pageSetBuilder, hasPrintArea);
				}
			}
			else {
				// Starting at 1 keeps the shared factor from enlarging anything: areas at 0.8 and
				// 0.6 all use 0.6, and a single area at 1.3 uses 1.
				float minScaleFactor = 1.0f;
				List<PreliminaryDocumentLayout> preliminaryLayouts = new List<PreliminaryDocumentLayout>();
				foreach (CellRange area in printRange.GetAreasEnumerable()) {
					PreliminaryDocumentLayout preliminaryLayout = CalculatePreliminaryLayout(layout, area, measurer, hasPrintArea);
					// An area with no pages comes back null, so it counts neither toward the
					// minimum nor as a page set.
					if (preliminaryLayout == null)
						continue;
					minScaleFactor = Math.Min(minScaleFactor, preliminaryLayout.ScaleFactor);
					preliminaryLayouts.Add(preliminaryLayout);
				}
				// Scaling runs only after the first loop, because the common factor is not known
				// until every area has been measured.
				foreach (PreliminaryDocumentLayout preliminaryLayout in preliminaryLayouts) {
					ApplyScaleFactor(preliminaryLayout, minScaleFactor);
					BuildPageSet(layout, preliminaryLayout, sheet, pageSetBuilder, hasPrintArea);
				}
			}
		}
		static PreliminaryDocumentLayout CalculatePreliminaryLayout(DocumentLayout layout, CellRange layoutRange, FontInfoStringMeasurer measurer, bool hasPrintArea) {
			if (hasPrintArea) {
				CellIntervalRange[] repeatedRanges = RepeatedAreaRangeCalculator.GetColumnAndRowRanges((Worksheet)layoutRange.Worksheet);
				CellIntervalRange repeatedColumns = repeatedRanges[0];
				CellIntervalRange repeatedRows = repeatedRanges[1];
				// Repeated columns that end just left of the area, or repeated rows that end just
				// above it, are joined onto the area. For example, repeated rows 0-1 and an area
				// starting at row 2 give a range starting at row 0.
				if (repeatedColumns != null && repeatedColumns.RightColumnIndex == (layoutRange.LeftColumnIndex - 1)) {
					layoutRange = new CellRange(layoutRange.Worksheet, repeatedColumns.LeftColumnIndex, layoutRange.TopRowIndex, layoutRange.RightColumnIndex, layoutRange.BottomRowIndex);
				}
				if (repeatedRows != null && repeatedRows.BottomRowIndex == (layoutRange.TopRowIndex - 1)) {
					layoutRange = new CellRange(layoutRange.Worksheet, layoutRange.LeftColumnIndex, repeatedRows.TopRowIndex, layoutRange.RightColumnIndex, layoutRange.BottomRowIndex);
				}
				layoutRange = (CellRange)layoutRange.GetWithModifiedPositionType(PositionType.Absolute);
			}
			PreliminaryDocumentLayout preliminaryLayout = new PreliminaryDocumentLayout(layoutRange, measurer);
			preliminaryLayout.HasPrintArea = hasPrintArea;
			PreliminaryDocumentLayoutBuilder builder = new PreliminaryDocumentLayoutBuilder();
			builder.Build(preliminaryLayout, layout.Cache);
			return (preliminaryLayout.PreliminaryPages.Count > 0) ? preliminaryLayout : null;
		}
		static void BuildPageSet(DocumentLayout layout, PreliminaryDocumentLayout preliminaryLayout, Worksheet sheet, PageSetBuilder pageSetBuilder, bool hasPrintArea) {
			Size pageSize = PageDimensionsCalculator.CalculateActualPageSize(sheet);
			Rectangle pageClientBounds = PageDimensionsCalculator.CalculatePageClientBounds(sheet, pageSize);
			PagePrintInfo printInfo = new PagePrintInfo(pageSize, preliminaryLayout.HeadingsSize, pageClientBounds, preliminaryLayout.ScaleFactor, hasPrintArea);
			printInfo.ScaleHeaderFooterWithDoc = sheet.HeaderFooter.ScaleWithDoc;
			pageSetBuilder.Build(layout, preliminaryLayout, printInfo);
		}
		/// <summary>
		/// Besides scaling the pages, this stores the applied factor and recomputes the headings
		/// size for it, using the model index of the preliminary page's last actual row.
		/// </summary>
		static void ApplyScaleFactor(PreliminaryDocumentLayout layout, float scaleFactor) {
			IList<Page> pages = layout.PreliminaryPages;
			for (int i = 0; i < pages.Count; i++) {
				Page page = pages[i];
				ScalePageGrids(page.GridColumns, page.GridRows, scaleFactor);
				ScalePageComplexBoxes(page.Content, scaleFactor);
			}
			layout.ScaleFactor = scaleFactor;
			int lastRowIndex = layout.PreliminaryPage.GridRows.ActualLast.ModelIndex;
			layout.HeadingsSize = HeaderSizeCalculator.GetHeaderSize(layout.Sheet, lastRowIndex, scaleFactor);
		}
		static void ScalePageGrids(PageGrid gridColumns, PageGrid gridRows, float scaleFactor) {
			IPageGridScaleMethod scaleMethod = new PageGridScaleMethod();
			gridColumns.ScaleGrid(scaleFactor, scaleMethod);
			gridRows.ScaleGrid(scaleFactor, scaleMethod);
		}
		static void ScalePageComplexBoxes(PageContent pageContent, float scaleFactor) {
			IList<LongTextCellBox> longTextCellBoxes = pageContent.LongTextCellBoxes;
			int count = longTextCellBoxes.Count;
			for (int i = 0; i < count; i++) {
				LongTextCellBox cellBox = longTextCellBoxes[i];
				Rectangle bounds = GetScaleBounds(cellBox.Bounds, scaleFactor);
				cellBox.ChangeBounds(bounds);
			}
			IList<MergedCellsTextBox> mergedCellsTextBoxes = pageContent.MergedCellsTextBoxes;
			count = mergedCellsTextBoxes.Count;
			for (int i = 0; i < count; i++) {
				MergedCellsTextBox cellBox = mergedCellsTextBoxes[i];
				Rectangle bounds = GetScaleBounds(cellBox.Bounds, scaleFactor);
				cellBox.ChangeBounds(bounds);
			}
		}
		/// <summary>
		/// Edges are scaled and rounded first, and width and height are taken from them, so boxes
		/// that share an edge still share it. For example, X 10 and width 5 at 0.5 give left 5 and
		/// right Math.Round(7.5) = 8, so width 3.
		/// </summary>
		static Rectangle GetScaleBounds(Rectangle bounds, float scaleFactor) {
			int left = (int)Math.Round(bounds.X * scaleFactor);
			int top = (int)Math.Round(bounds.Y * scaleFactor);
			int right = (int)Math.Round(bounds.Right * scaleFactor);
			int bottom = (int)Math.Round(bounds.Bottom * scaleFactor);
			int width = right - left;
			int height = bottom - top;
			return new Rectangle(left, top, width, height);
		}
		public static void CalculateChartsheetLayout(DocumentLayout layout, Chartsheet chartsheet) {
			Size pageSize = PageDimensionsCalculator.CalculateActualPageSize(chartsheet);
			CalculateHeaderFooterLayout(layout, chartsheet, pageSize);
			CalculateChartsheetLayoutCore(layout, chartsheet, pageSize);
		}
		static void CalculateChartsheetLayoutCore(DocumentLayout layout, Chartsheet chartsheet, Size pageSize) {
			Size headerSize = Size.Empty;
			Rectangle pageClientBounds = PageDimensionsCalculator.CalculatePageClientBounds(chartsheet, pageSize);
			// Chartsheets use scale 1, an empty headings size and no print area.
			SimplePageSet pageSet = new SimplePageSet(chartsheet, new PagePrintInfo(pageSize, headerSize, pageClientBounds, 1, false));
			layout.PageLayout.Add(pageSet);
			// Each grid holds one item spanning the client width or height, so the page is a
			// single cell over the whole client area.
			Page page = new SimplePage(CreatePageGrid(pageClientBounds.Width), CreatePageGrid(pageClientBounds.Height));
			pageSet.AddPage(page);
			Rectangle chartBounds = new Rectangle(0, 0, pageClientBounds.Width, pageClientBounds.Height);
			page.Content.DrawingBoxes.Add(CreateChartBox(chartsheet, chartBounds));
		}
		static DrawingBox CreateChartBox(Chartsheet chartsheet, Rectangle bounds) {
			IChartBase innerChartObject = chartsheet.InnerDrawingObject as IChartBase;
			// An unsupported chart still gets a box: an UnsupportedChartBox with the same bounds.
			return innerChartObject.IsSupported ? new ChartBox(innerChartObject, bounds) : new UnsupportedChartBox(innerChartObject, bounds);
		}
		static PageGrid CreatePageGrid(int size) {
			PageGrid grid = new PageGrid();
			grid.Add(new PageGridItem(0, 0, 0, size));
			return grid;
		}
		static void CalculateHeaderFooterLayout(DocumentLayout layout, Chartsheet chartsheet, Size pageSize) {
			// A header and footer layout already stored under the chartsheet's name is kept, so it
			// is computed at most once per name. A null result is not stored.
			if (layout.HeaderFooterLayout.GetPageLayout(chartsheet.Name) != null)
				return;
			HeaderFooterLayoutCalculator calculator = new HeaderFooterLayoutCalculator(chartsheet, pageSize);
			PageHeaderFooterLayout headerFooterLayout = calculator.CalculateHeaderFooter();
			if (headerFooterLayout != null)
				layout.HeaderFooterLayout.Add(chartsheet.Name, headerFooterLayout);
		}
	}
}
