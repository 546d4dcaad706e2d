/*
 * Paints one worksheet pane of the tile layout in three passes: gridlines, then cells and ranges
 * (merged cells and other multi-cell ranges), then borders, so each later pass draws over the
 * earlier ones. Each item's background comes from its own fill, from a range format's fill, or
 * from the layout's empty cell. Each item's content is split into parts chosen by ShouldDrawItem
 * and drawn in a fixed order. When the control reports custom-draw handlers, backgrounds and
 * content are first offered to those events with a default-draw action, and Handled skips the
 * default painting. Clip bounds are narrowed per item and restored in finally blocks. Rich text
 * that does not come from a number format is queued on the rich-text paint helper instead of being
 * drawn at once.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;

using CYMENEX.Data.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Printing.Native;
using CYMENEX.Drawing;
using CYMENEX.Drawing.GdiPlus.Internal;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.ConditionalFormatting;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Drawing {
	public class LayoutTilesPainter {
		/// <summary>
		/// Loaded once for the type from embedded resources; list position matters, with index 0
		/// read as the field image and index 1 as the picture image.
		/// </summary>
		static readonly List<Image> bindingImages = CreateImages();
		/// <summary>
		/// The name must be the full manifest resource name in the assembly that defines
		/// WorksheetLayout.
		/// </summary>
		public static Bitmap CreateBitmapFromResources(string name) {
			return (Bitmap)ImageTool.ImageFromStream(Assembly.GetAssembly(typeof(TileLayout.View.WorksheetLayout)).GetManifestResourceStream(name));
		}
		static Image BindingCellFieldImage { get { return bindingImages[0]; } }
		static Image BindingCellFieldPictureImage { get { return bindingImages[1]; } }
		/// <summary>
		/// The order of the Add calls fixes the indexes read by BindingCellFieldImage and
		/// BindingCellFieldPictureImage.
		/// </summary>
		static List<Image> CreateImages() {
			List<Image> images = new List<Image>();
			images.Add((Image)CreateBitmapFromResources("CYMENEX.SyvoRia.Images.IconSets.MailMergeBinding.png"));
			images.Add((Image)CreateBitmapFromResources("CYMENEX.SyvoRia.Images.IconSets.ImageBinding.png"));
			return images;
		}
		readonly SpreadsheetControl control;
		readonly GraphicsCache cache;
		readonly Painter painter;
		readonly SparklinePainter sparklinePainter;
		readonly SpreadsheetIndicatorPainter indicatorPainter;
		readonly float zoomFactor;
		readonly RichTextPaintHelper richTextPaintHelper;
		readonly TileDisplayFillPainter tileFillPainter;
		readonly WinFormsCellBorderPainter borderPainter;
		readonly bool hasCustomDrawCell;
		readonly bool hasCustomDrawCellBackground;
		/// <summary>
		/// The custom-draw flags are read once here, so this instance keeps the handler state the
		/// control had at construction.
		/// </summary>
		public LayoutTilesPainter(SpreadsheetControl control, GraphicsCache cache, Painter painter, SpreadsheetIndicatorPainter indicatorPainter, float zoomFactor, RichTextPaintHelper richTextPaintHelper) {
			this.control = control;
			this.cache = cache;
			this.painter = painter;
			this.indicatorPainter = indicatorPainter;
			this.zoomFactor = zoomFactor;
			this.richTextPaintHelper = richTextPaintHelper;
			this.sparklinePainter = new SparklinePainter();
			// Bound expansion in the fill painter is enabled only when zoomFactor is exactly 1.
			this.tileFillPainter = new TileDisplayFillPainter(Layout, cache, control.DocumentModel) { ShouldExpandBounds = zoomFactor == 1f };
			this.borderPainter = new WinFormsCellBorderPainter(Layout, cache, zoomFactor);
			this.hasCustomDrawCell = control.HasCustomDrawCell;
			this.hasCustomDrawCellBackground = control.HasCustomDrawCellBackground;
		}
		SpreadsheetControl Control { get { return control; } }
		/// <summary>
		/// Resolved on every access with an as-cast, so it is null when the design layout is not a
		/// WorksheetLayout.
		/// </summary>
		WorksheetLayout Layout { get { return control.InnerControl.DesignDocumentLayout as WorksheetLayout; } }
		DocumentModel DocumentModel { get { return Control.DocumentModel; } }
		/// <summary>
		/// The enumerator is limited to the current graphics clip, rounded to integers, so cells
		/// outside the repaint area are not visited.
		/// </summary>
		public void Draw(Pane pane) {
			LayoutTileCellPainterEnumerator enumerator = new LayoutTileCellPainterEnumerator(pane.Bounds, Layout, pane.TopLeft, pane.BottomRight);
			enumerator.SetVisibleArea(Rectangle.Round(cache.Graphics.ClipBounds));
			DrawGridLines(pane, Layout);
			DrawCells(pane, enumerator);
			DrawBorders(pane, Layout);
		}
		void DrawGridLines(Pane pane, WorksheetLayout layout) {
			// ActiveView must be a ModelWorksheetViewInfo here; when gridlines are hidden, the
			// border painter is not called for them at all.
			ModelWorksheetViewInfo viewInfo = Layout.Worksheet.ActiveView as ModelWorksheetViewInfo;
			if (!viewInfo.ShowGridlines)
				return;
			this.borderPainter.DrawGridLines(pane, layout);
		}
		void DrawCells(Pane pane, LayoutTileCellPainterEnumerator enumerator) {
			// Single cells are enumerated before ranges, so range content such as merged cells is
			// painted over the cell pass.
			enumerator.ForEachTileCell((layoutCell, cellPosition, cellBounds, tile, layoutPosition) => DrawCell(layoutCell, cellPosition, cellBounds, tile, layoutPosition, pane), false);
			enumerator.ForEachTileRange((layoutTileRange, cellRange, cellPosition, cellBounds, tile) => DrawRange(layoutTileRange, cellRange, cellPosition, cellBounds, pane, tile));
		}
		void DrawCell(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition, Pane pane) {
			// Merged cells are skipped here because the range pass paints them over their whole
			// area. A null layoutCell is an empty cell and still gets the empty fill and
			// custom-draw events. The text centre is relative to the cell, so a 64-wide cell
			// centres at 32.
			if (layoutCell == null || !layoutCell.IsMergedCell) {
				DrawItemBackground(layoutCell, cellPosition, cellBounds, tile, layoutPosition, pane, true);
				DrawItemContent(layoutCell, cellPosition, cellBounds, cellBounds.Width / 2, true);
			}
		}
		void DrawRange(LayoutTileRange layoutTileRange, CellRange cellRange, CellPosition cellPosition, Rectangle cellBounds, Pane pane, LayoutTile tile) {
			// The indicator flag on the shared range object is cleared only for this paint; the
			// finally block sets it back to true even if drawing throws.
			bool suppressed = CommentIndicatorCalculator.ShouldSuppressIndicator(layoutTileRange, pane);
			if (suppressed)
				layoutTileRange.HasCommentIndicator = false;
			try {
				// Only merged ranges get a background in this pass. Custom-draw events are raised
				// only when the pane contains the range's position.
				if (layoutTileRange.IsMergedCell)
					DrawItemBackground(layoutTileRange, cellPosition, cellBounds, tile, LayoutPosition.Empty, pane, pane.Contains(cellPosition));
				DrawItemContent(layoutTileRange, cellPosition, cellBounds, layoutTileRange.TextCenterX, pane.Contains(cellPosition));
			} finally {
				if (suppressed)
					layoutTileRange.HasCommentIndicator = true;
			}
		}
		void DrawBorders(Pane pane, WorksheetLayout layout) {
			this.borderPainter.DrawBorders(pane, layout);
		}
		void DrawItemBackground(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, LayoutTile tile, LayoutPosition layoutPosition, Pane pane, bool isCellVisible) {
			// Fill precedence: the cell's own display fill, then a range format with a non-null
			// Fill at this layout position, then the empty cell's fill. A found range format takes
			// over the whole background and returns early.
			LayoutCellFill fill = Layout.EmptyCell.DisplayFormat.Fill;
			if (layoutCell != null) {
				if (layoutCell.DisplayFormat != null && layoutCell.DisplayFormat.Fill != null)
					fill = layoutCell.DisplayFormat.Fill;
				else if (layoutCell.HasRangeFormat) {
					LayoutRangeFormat rangeFormat = tile.GetRangeFormat(layoutPosition, value => value.Fill != null);
					if (rangeFormat != null) {
						DrawRangeFormatBackground(rangeFormat, cellPosition, cellBounds, pane, isCellVisible);
						return;
					}
				}
			}
			DrawItemBackgroundCore(fill, cellPosition, cellBounds, isCellVisible);
		}
		void DrawRangeFormatBackground(LayoutRangeFormat rangeFormat, CellPosition cellPosition, Rectangle cellBounds, Pane pane, bool isCellVisible) {
			LayoutCellFill fill = rangeFormat.Fill;
			if (fill == null)
				return;
			// The fill is laid out over the absolute bounds of the whole range but clipped to this
			// cell's possibly expanded bounds, so each cell paints only its slice of one
			// range-wide fill.
			Rectangle layoutBounds = Layout.GetAbsoluteBounds(rangeFormat.TopLeft, rangeFormat.BottomRight, pane);
			cellBounds = tileFillPainter.ExpandBounds(cellBounds);
			RectangleF oldClipBounds = this.painter.ApplyClipBounds(cellBounds);
			try {
				DrawItemBackgroundCore(fill, cellPosition, layoutBounds, isCellVisible);
			} finally {
				this.painter.RestoreClipBounds(oldClipBounds);
			}
		}
		void DrawItemBackgroundCore(LayoutCellFill fill, CellPosition cellPosition, Rectangle cellBounds, bool isCellVisible) {
			// The handler receives the cloned fill, and defaultDraw draws that same clone, so
			// edits made in the handler before calling defaultDraw appear in the default drawing.
			// An unhandled event falls through and paints the clone if it is visible.
			if (hasCustomDrawCellBackground && isCellVisible) {
				fill = fill.Clone();
				Action defaultDraw = () => tileFillPainter.Draw(cellBounds, fill);
				if (RaiseCustomDrawCellBackground(fill, cellPosition, cellBounds, defaultDraw))
					return;
			}
			if (fill != null && fill.IsVisible)
				tileFillPainter.Draw(cellBounds, fill);
		}
		bool RaiseCustomDrawCellBackground(LayoutCellFill fill, CellPosition position, Rectangle cellBounds, Action defaultDraw) {
			// The event tile carries only the fill; text format and font are null and the text
			// bounds are Rectangle.Empty.
			var ea = new CustomDrawCellBackgroundEventArgs(new CustomDrawCellEventTile(fill, null, null, control, Layout.Worksheet.Name, position, cellBounds, Rectangle.Empty), cache, defaultDraw);
			control.RaiseCustomDrawCellBackground(ea);
			return ea.Handled;
		}
		void DrawItemContent(LayoutTileCell layoutCell, CellPosition cellPosition, Rectangle cellBounds, int textCenterX, bool isCellVisible) {
			// The cell under an active in-place editor on the active sheet gets no content,
			// although its background is still painted.
			if (!ShouldDrawCellContent(cellPosition))
				return;
			if (layoutCell == null) {
				DrawEmptyItemContent(cellPosition, cellBounds);
				return;
			}
			Rectangle textBounds;
			LayoutCellTextFormat textFormat = layoutCell.TextFormat;
			// Without a text format, the text uses the whole cell. Otherwise the layout's text
			// bounds are cell-relative and are shifted by the cell origin.
			if (textFormat == null)
				textBounds = cellBounds;
			else {
				textBounds = PrepareTextBounds(layoutCell, textFormat.TextBounds, textCenterX);
				textBounds.Offset(cellBounds.X, cellBounds.Y);
			}
			// Cells that host long text, and cells outside the pane, bypass the custom-draw event.
			if (hasCustomDrawCell && !layoutCell.LongTextHost && isCellVisible)
				DrawLayoutItemCustomized(layoutCell, textFormat, cellPosition, cellBounds, textBounds);
			else
				DrawLayoutItemCore(layoutCell, textFormat, cellPosition, cellBounds, textBounds);
		}
		void DrawLayoutItemCustomized(LayoutTileCell layoutCell, LayoutCellTextFormat format, CellPosition cellPosition, Rectangle cellBounds, Rectangle textBounds) {
			// The lambda captures the variables, not their current values, so it sees the cloned
			// format and any recalculated textBounds assigned below, including changes made by the
			// handler.
			Action defaultDraw = () => DrawLayoutItemCore(layoutCell, format, cellPosition, cellBounds, textBounds);
			if (format == null)
				format = Layout.EmptyCell.TextFormat;
			format = format.Clone();
			PrecalculatedFormatting displayFormat = layoutCell.DisplayFormat;
			// Text bounds with zero or negative width or height are rebuilt from the cell bounds.
			// The empty cell is used for measuring when the display format lacks font info or a
			// font.
			if (format.TextBounds.Width <= 0 || format.TextBounds.Height <= 0) {
				LayoutTileCell calculatedLayoutTileCell = null;
				if (displayFormat == null || displayFormat.FontInfo == null || displayFormat.Font == null)
					calculatedLayoutTileCell = Layout.EmptyCell;
				else
					calculatedLayoutTileCell = layoutCell;
				format.TextBounds = Layout.TextBoundsCalculator.CreateTextBounds(cellBounds, calculatedLayoutTileCell);
				textBounds = format.TextBounds;
			}
			// The event's font falls back to the empty cell's font when the cell has no display
			// format or FontInfo.
			FontInfo safeFontInfo = null;
			if (displayFormat != null) safeFontInfo = displayFormat.FontInfo;
			if (safeFontInfo == null)
				safeFontInfo = Layout.EmptyCell.DisplayFormat.FontInfo;
			if (format.StringFormat == null)
				format.StringFormat = Layout.TextBoundsCalculator.PrepareStringFormat(layoutCell);
			if (RaiseCustomDrawCellContent(format, safeFontInfo.Font, cellPosition, cellBounds, textBounds, defaultDraw))
				return;
			defaultDraw();
		}
		void DrawEmptyItemContent(CellPosition cellPosition, Rectangle cellBounds) {
			LayoutTileCell emptyCell = Layout.EmptyCell;
			// Without custom draw, an empty cell only gets the empty format's diagonal borders and
			// no text.
			if (!hasCustomDrawCell) {
				this.borderPainter.DrawDiagonalBorders(emptyCell, cellBounds);
				return;
			}
			// With custom draw, a cloned empty text format is measured against this cell. The
			// default action draws its text, if any, and then the diagonal borders.
			LayoutCellTextFormat textFormat = emptyCell.TextFormat.Clone();
			textFormat.TextBounds = Layout.TextBoundsCalculator.CreateTextBounds(cellBounds, emptyCell);
			Action defaultDraw = () => {
				DrawLayoutEmptyItemCore(textFormat, cellPosition, cellBounds);
				this.borderPainter.DrawDiagonalBorders(emptyCell, cellBounds);
			};
			if (!RaiseCustomDrawCellContent(textFormat, emptyCell.DisplayFormat.FontInfo.Font, cellPosition, cellBounds, textFormat.TextBounds, defaultDraw))
				defaultDraw();
		}
		void DrawLayoutEmptyItemCore(LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds) {
			if (String.IsNullOrEmpty(format.Text))
				return;
			// Clips to the cell intersected with the current clip, so text cannot spill into
			// neighbours; the old clip is restored even on failure.
			RectangleF clipBounds = RectangleF.Intersect(cellBounds, this.painter.ClipBounds);
			RectangleF oldClipBounds = this.painter.ApplyClipBounds(clipBounds);
			try {
				painter.DrawString(format.Text, Layout.EmptyCell.DisplayFormat.FontInfo, GetTextColor(format, DocumentModel), format.TextBounds, Layout.EmptyCell.TextFormat.StringFormat, DocumentModel.WordBreakProvider);
			} finally {
				this.painter.RestoreClipBounds(oldClipBounds);
			}
		}
		/// <summary>
		/// Only centred text is changed. The width is rounded up to an even number and centred on
		/// textCenterX: width 45 at centre 100 gives half 23, X 77 and width 46.
		/// </summary>
		private Rectangle PrepareTextBounds(LayoutTileCell layoutTileCell, Rectangle textBounds, int textCenterX) {
			DXStringFormat format = layoutTileCell.TextFormat.StringFormat;
			if (format != null && format.Alignment == DXStringAlignment.Center) {
				int textWidthHalf = (textBounds.Width + 1) / 2;
				textBounds.X = textCenterX - textWidthHalf;
				textBounds.Width = textWidthHalf * 2;
			}
			return textBounds;
		}
		bool ShouldDrawCellContent(CellPosition position) {
			InnerSpreadsheetControl innerControl = this.control.InnerControl;
			if (innerControl.IsInplaceEditorActive) {
				InnerCellInplaceEditor editor = innerControl.InplaceEditor;
				// Matching requires both the position and the editor's sheet to equal the active
				// sheet.
				if (editor.CellPosition.Equals(position) && editor.CellRange.SheetId == DocumentModel.ActiveSheet.SheetId)
					return false;
			}
			return true;
		}
		bool RaiseCustomDrawCellContent(LayoutCellTextFormat format, Font font, CellPosition position, Rectangle cellBounds, Rectangle textBounds, Action defaultDraw) {
			var ea = new CustomDrawCellEventArgs(new CustomDrawCellEventTile(null, format, font, control, Layout.Worksheet.Name, position, cellBounds, textBounds), cache, defaultDraw);
			control.RaiseCustomDrawCell(ea);
			return ea.Handled;
		}
		void DrawLayoutItemCore(LayoutTileCell layoutTileCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds, Rectangle textBounds) {
			// Parts are painted in this order, each over the previous: conditional-format visuals,
			// sparkline, comment indicator, text, diagonal borders and binding symbol.
			DrawItemParts drawItemParts = ShouldDrawItem(layoutTileCell, format, position, cellBounds, textBounds);
			if (drawItemParts == DrawItemParts.None)
				return;
			RectangleF clipBounds = RectangleF.Intersect(cellBounds, this.painter.ClipBounds);
			RectangleF oldClipBounds = this.painter.ApplyClipBounds(clipBounds);
			try {
				if (drawItemParts.HasFlag(DrawItemParts.IconSetAndDataBarCF))
					DrawIconSetAndDataBarCFs(layoutTileCell, format, position, cellBounds);
				if (drawItemParts.HasFlag(DrawItemParts.Sparkline))
					DrawSparklines(layoutTileCell, position, cellBounds);
				if (drawItemParts.HasFlag(DrawItemParts.CommentIndicator))
					DrawIndicator(layoutTileCell, position, cellBounds);
				if (drawItemParts.HasFlag(DrawItemParts.Text))
					DrawText(layoutTileCell, format, textBounds);
				if (drawItemParts.HasFlag(DrawItemParts.DiagonalBorders))
					this.borderPainter.DrawDiagonalBorders(drawItemParts.HasFlag(DrawItemParts.EmptyCellDiagonalBorders) ? Layout.EmptyCell : layoutTileCell, cellBounds);
				if (drawItemParts.HasFlag(DrawItemParts.Binding))
					DrawBindingSymbol(layoutTileCell, cellBounds);
			} finally {
				this.painter.RestoreClipBounds(oldClipBounds);
			}
		}
		DrawItemParts ShouldDrawItem(LayoutTileCell layoutTileCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds, Rectangle textBounds) {
			// Conditional-format visuals and text require a text format. Text also needs positive
			// bounds, text content, ShowValues, and not being covered by another cell's long text.
			DrawItemParts result = DrawItemParts.None;
			if (format != null) {
				if (layoutTileCell.DisplayFormat != null && layoutTileCell.PaintedCFInfo != null)
					result |= DrawItemParts.IconSetAndDataBarCF;
				if (textBounds.Width > 0 && textBounds.Height > 0 && format.HasText && layoutTileCell.ShowValues && !layoutTileCell.CoveredByLongText)
					result |= DrawItemParts.Text;
			}
			if (layoutTileCell.HasSparkline)
				result |= DrawItemParts.Sparkline;
			if (layoutTileCell.HasCommentIndicator)
				result |= DrawItemParts.CommentIndicator;
			// A cell with its own borders uses only its own diagonals. When the display format or
			// its borders are null, the empty cell's diagonal is used.
			if (layoutTileCell.DisplayFormat != null && layoutTileCell.DisplayFormat.Borders != null) {
				if (!layoutTileCell.DisplayFormat.Borders.DiagonalBorders.IsEmpty)
					result |= DrawItemParts.DiagonalBorders;
			} else if (Layout.EmptyCell.DisplayFormat.HasDiagonalBorder)
				result |= DrawItemParts.DiagonalBorders | DrawItemParts.EmptyCellDiagonalBorders;
			// Binding symbols appear only when the workbook shows mail-merge ranges.
			if (Layout.Worksheet.Workbook.ShowMailMergeRanges) {
				if (layoutTileCell.HasBindingPicture || layoutTileCell.HasBindingField)
					result |= DrawItemParts.Binding;
			}
			return result;
		}
		void DrawIconSetAndDataBarCFs(LayoutTileCell layoutCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds) {
			PrecalculatedFormatting displayFormat = layoutCell.DisplayFormat;
			LayoutCellConditionalFormattingsInfo paintedCfInfo = layoutCell.PaintedCFInfo;
			Worksheet workbook = Layout.Worksheet;
			ConditionalFormattingPainter painter = new ConditionalFormattingPainter(Control, workbook, cache);
			painter.CellPosition = position;
			painter.CellValue = layoutCell.Value;
			painter.Alignment = displayFormat.Alignment;
			painter.HasRotatedText = RotatedTextUtils.IsRotated(displayFormat.Alignment.TextRotation);
			Int32 columnGap = Layout.TextBoundsCalculator.CalcColumnGap(displayFormat);
			// The column gap is trimmed from both sides and the width is clamped at zero. Width 64
			// with gap 3 gives X+3 and width 58, while gap 40 gives width 0.
			painter.Bounds = new Rectangle(cellBounds.X + columnGap, cellBounds.Y, Math.Max(0, cellBounds.Width - columnGap * 2), cellBounds.Height);
			// The data bar is visited before the icon set, so the icon is drawn over the bar.
			painter.Visit(paintedCfInfo.GetDataBar(workbook));
			painter.Visit(paintedCfInfo.GetIconSet(workbook));
		}
		void DrawSparklines(LayoutTileCell layoutTileCell, CellPosition position, Rectangle cellBounds) {
			// Every group is scanned linearly, and only the first sparkline found at this position
			// is drawn before returning.
			foreach (SparklineGroup group in Layout.Worksheet.SparklineGroups) {
				foreach (ModelSparkline sparkline in group.Sparklines) {
					if (sparkline.Position.EqualsPosition(position)) {
						this.sparklinePainter.Initialize(group, sparkline, cellBounds, group.DocumentModel.LayoutUnitConverter, Control.ActualDpiScale);
						this.sparklinePainter.Draw(cache);
						return;
					}
				}
			}
		}
		void DrawIndicator(LayoutTileCell layoutTileCell, CellPosition position, Rectangle cellBounds) {
			// Insets the top and left edges by one pixel while keeping the right and bottom edges
			// in place.
			cellBounds = new Rectangle(cellBounds.X + 1, cellBounds.Y + 1, cellBounds.Width - 1, cellBounds.Height - 1);
			CellKey key = position.ToKey(Layout.Worksheet.SheetId);
			this.indicatorPainter.DrawCommentIndicator(cache, cellBounds, key);
		}
		void DrawText(LayoutTileCell layoutCell, LayoutCellTextFormat format, Rectangle textBounds) {
			// Moves the top down one pixel and shrinks the height by one, keeping the bottom edge.
			textBounds = new Rectangle(textBounds.X, textBounds.Y + 1, textBounds.Width, textBounds.Height - 1);
			// Rich text with no content draws nothing. Number-format rich text is drawn
			// immediately, while other rich text is deferred.
			if (layoutCell.HasRichText) {
				RichTextContent content = format.RichTextContent;
				if (content == null)
					return;
				if (content.FromNumberFormat)
					DrawNumberFormatRichText(content, textBounds, GetTextColor(format, DocumentModel), format.StringFormat);
				else
					DrawRichText(content, textBounds);
			} else
				painter.DrawString(format.Text, layoutCell.DisplayFormat.FontInfo, GetTextColor(format, DocumentModel), textBounds, format.StringFormat, DocumentModel.WordBreakProvider);
		}
		void DrawNumberFormatRichText(RichTextContent richTextContent, Rectangle textBounds, Color textColor, DXStringFormat stringFormat) {
			foreach (RichTextPart part in richTextContent.Parts) {
				Rectangle bounds = Rectangle.Round(part.Bounds);
				// Part bounds are relative to the text bounds; each part loses one pixel of
				// height.
				bounds = new Rectangle(bounds.X + textBounds.X, bounds.Y + textBounds.Y, bounds.Width, bounds.Height - 1);
				this.painter.DrawString(part.Text, part.FontInfo, textColor, bounds, stringFormat, DocumentModel.WordBreakProvider);
			}
		}
		void DrawRichText(RichTextContent richTextContent, Rectangle textBounds) {
			// Rich text is positioned in coordinates scaled by zoom times DPI scale: zoom 1.5 with
			// DPI scale 1.25 gives 1.875, so a text X of 100 becomes 187.5.
			float actualZoomFactor = zoomFactor * Control.ActualDpiScale;
			float offsetY = textBounds.Y * actualZoomFactor;
			float offsetX = textBounds.X * actualZoomFactor;
			RectangleF layoutClipBounds = new RectangleF(textBounds.X * actualZoomFactor, textBounds.Y * actualZoomFactor, textBounds.Width * actualZoomFactor, textBounds.Height * actualZoomFactor);
			bool useGdi = DocumentModel.LayoutUnit == DocumentLayoutUnit.Pixel;
			// Runs later, when the helper invokes it, so it reads the painter's clip at that time
			// rather than now.
			Action drawAction = () => {
				// The cache clip, the painter clip and the smoothing mode are all saved here and
				// restored in the finally block.
				using (GraphicsClipState cs = cache.ClipInfo.SaveClip()) {
					SmoothingMode originalSmoothingMode = cache.SmoothingMode;
					RectangleF oldClipBounds = RectangleF.Empty;
					try {
						// Anti-aliasing is switched on only for non-pixel layout units; pixel
						// units draw through the plain DrawString overload.
						if (!useGdi)
							cache.SmoothingMode = SmoothingMode.AntiAlias;
						// The current painter clip is scaled by the same factor before
						// intersecting, so both rectangles share one coordinate space.
						layoutClipBounds = RectangleF.Intersect(layoutClipBounds, RectangleUtils.Scale(this.painter.ClipBounds, actualZoomFactor));
						oldClipBounds = this.painter.ApplyClipBounds(layoutClipBounds);
						foreach (RichTextPart part in richTextContent.Parts) {
							RectangleF bounds = part.Bounds;
							bounds.Offset(offsetX, offsetY);
							Color textColor = GetTextColor(part.Color, DocumentModel);
							if (useGdi)
								painter.DrawString(part.Text, part.FontInfo, textColor, Rectangle.Round(bounds));
							else {
								// Rotation is pushed around the part's centre with the negated
								// text rotation. The draw location is mapped through the matrix
								// only when the push succeeded, and the transform is popped in
								// finally.
								bool rotated = painter.TryPushRotationTransform(RectangleUtils.CenterPoint(Rectangle.Round(bounds)), -(float)part.FontInfo.TextRotation);
								try {
									PointF location = PointF.Add(part.TextLocation, new SizeF(offsetX, offsetY));
									if (rotated) {
										using (Matrix m = TransformMatrixExtensions.CreateTransformUnsafe((float)part.FontInfo.TextRotation, bounds))
											location = m.TransformPoint(location);
									}
									painter.DrawString(part.Text, new DXSolidBrush(textColor), part.FontInfo.Font, location.X, location.Y);
								} finally {
									if (rotated)
										painter.PopTransform();
								}
							}
							// Underlines are filled rectangles in the text colour, offset the same
							// way as the text.
							if (part.HasUnderline) {
								RectangleF underlineBounds = part.UnderlineBounds;
								underlineBounds.Offset(offsetX, offsetY);
								painter.FillRectangle(new DXSolidBrush(textColor), Rectangle.Round(underlineBounds));
							}
						}
					} finally {
						this.painter.RestoreClipBounds(oldClipBounds);
						cache.ClipInfo.RestoreClip(cs);
						if (!useGdi)
							cache.SmoothingMode = originalSmoothingMode;
					}
				}
			};
			// Nothing is drawn here; the action only runs when the helper executes its registered
			// actions.
			richTextPaintHelper.Register(drawAction);
		}
		Color GetTextColor(LayoutCellTextFormat format, IDocumentModelSkinColorProvider skinColorProvider) {
			return GetTextColor(format.TextColor, skinColorProvider);
		}
		Color GetTextColor(Color textColor, IDocumentModelSkinColorProvider skinColorProvider) {
			// A transparent or empty colour is replaced by the provider's skin foreground colour;
			// a null provider returns the colour unchanged.
			if (DXColor.IsTransparentOrEmpty(textColor) && (skinColorProvider != null))
				return skinColorProvider.SkinForeColor;
			return textColor;
		}
		void DrawBindingSymbol(LayoutTileCell layoutCell, Rectangle cellBounds) {
			// When a cell has both a binding picture and a binding field, the picture icon wins.
			Image image = null;
			if (layoutCell.HasBindingPicture)
				image = BindingCellFieldPictureImage;
			else if (layoutCell.HasBindingField)
				image = BindingCellFieldImage;
			else
				return;
			Size imageSize = image.Size;
			// The icon keeps its natural size in the top-right corner, one pixel in from the right
			// edge: with Right 200 and a 16-wide image, X is 183.
			Point imagePosition = new Point(cellBounds.Right - imageSize.Width - 1, cellBounds.Top);
			painter.DrawImage(OfficeImage.CreateImage(GdiPlusImage.Wrap(image)), new Rectangle(imagePosition, imageSize));
		}
	}
}
