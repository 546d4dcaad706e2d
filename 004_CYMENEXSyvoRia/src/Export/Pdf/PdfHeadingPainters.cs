/*
 * Draws the row and column headings and their frame for a worksheet page in a PDF. The client area
 * has its origin at (0,0), and the headings sit in negative coordinates: column headings run from
 * -height to 0 above it and row headings from -width to 0 to its left. PdfHeadingBorderPainter
 * draws only the frame, because its DrawHeadings does nothing. PdfHeadingPainter adds the per-pane
 * captions and the divider lines between them.
 */
namespace CYMENEX.SyvoRia.Export.Pdf {
	using System.Drawing;
	using CYMENEX.DataAccess.Native;
	using CYMENEX.SyvoRia.TileLayout;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.SyvoRia.Printing;
	using CYMENEX.Utils;
	using CYMENEX.Drawing;
	using CYMENEX.Drawing.Internal;
	using CYMENEX.Office.Drawing;
	public class PdfHeadingBorderPainter {
		public PdfHeadingBorderPainter(IExportGraphics graphics, Rectangle clientBounds, Size headingSize, float penSize) {
			Graphics = graphics;
			ClientBounds = clientBounds;
			HeadingSize = headingSize;
			// A single black pen of the given width is created per painter and used for every line
			// and rectangle.
			Pen = new DXPen(DXColor.Black, penSize);
		}
		#region Properties
		protected internal IExportGraphics Graphics { get; private set; }
		protected internal Rectangle ClientBounds { get; private set; }
		protected internal Size HeadingSize { get; private set; }
		protected internal DXPen Pen { get; private set; }
		#endregion
		public virtual void DrawHeadings(Pane pane, WorksheetLayout layout) { }
		public void DrawBorder() {
			int headingWidth = HeadingSize.Width;
			int headingHeight = HeadingSize.Height;
			int clientWidth = ClientBounds.Width;
			int clientHeight = ClientBounds.Height;
			// Frames the headings and the client area together. Example: headings 40 by 20 and a
			// client area of 500 by 300 give a rectangle at (-40,-20) sized 540 by 320.
			DrawRectangle(new RectangleF(-headingWidth, -headingHeight, clientWidth + headingWidth, clientHeight + headingHeight));
			if (HeadingSize.Width > 0)
				DrawLine(0, 0, clientWidth, 0);
			if (HeadingSize.Height > 0)
				DrawLine(0, 0, 0, clientHeight);
		}
		protected virtual void DrawLine(float x1, float y1, float x2, float y2) {
			Graphics.DrawLine(Pen, x1, y1, x2, y2);
		}
		protected virtual void DrawRectangle(RectangleF rectangle) {
			Graphics.DrawRectangle(Pen, rectangle);
		}
	}
	public class PdfHeadingPainter : PdfHeadingBorderPainter {
		readonly DXStringFormat stringFormat;
		readonly FontInfo fontInfo;
		readonly bool useR1C1;
		public PdfHeadingPainter(IExportGraphics graphics, Rectangle clientBounds, Size headingSize, WorksheetLayout layout, float penSize, bool useR1C1)
			: base(graphics, clientBounds, headingSize, penSize) {
			this.useR1C1 = useR1C1;
			// The heading font is built with a scale of 1.
			fontInfo = WorksheetPrintingExportUtils.CreateHeadingFontInfo(layout, 1);
			stringFormat = CreateStringFormat();
		}
		DXStringFormat CreateStringFormat() {
			DXStringFormat result = DXStringFormat.Create(DXStringFormatPrototypeKind.Default);
			result.Alignment = DXStringAlignment.Center;
			result.LineAlignment = DXStringAlignment.Center;
			result.FormatFlags = DXStringFormatFlags.NoClip | DXStringFormatFlags.NoWrap | DXStringFormatFlags.FitBlackBox;
			return result;
		}
		#region DrawHeadings
		public override void DrawHeadings(Pane pane, WorksheetLayout layout) {
			// Column headings are drawn only for panes that touch the top edge; PanePosition is
			// tested as a bit flag.
			if (HeadingSize.Height > 0 && (pane.Position & PanePosition.Top) != 0) {
				int x = pane.Bounds.X;
				int prevWidth = 0;
				int height = HeadingSize.Height;
				foreach (GridItem columnItem in layout.GridColumns.Items(pane.TopLeft.PositionX, pane.BottomRight.PositionX)) {
					// Each column starts where the previous one ended, beginning at the pane's X.
					// Example: a pane X of 0 with widths 64 and 80 places captions at 0 and 64,
					// with a divider line at the left edge of each.
					x += prevWidth;
					int width = columnItem.Extent;
					Rectangle bounds = new Rectangle(x, -height, width, height);
					string text = WorksheetPrintingExportUtils.GetColumnText(useR1C1, columnItem.ModelIndex);
					DrawCaption(text, fontInfo, bounds);
					DrawLine(x, -height, x, 0);
					prevWidth = width;
				}
			}
			// Row headings follow the same pattern for panes on the left edge, stacking rows down
			// from the pane's Y.
			if (HeadingSize.Width > 0 && (pane.Position & PanePosition.Left) != 0) {
				int y = pane.Bounds.Y;
				int width = HeadingSize.Width;
				int prevHeight = 0;
				foreach (GridItem rowItem in layout.GridRows.Items(pane.TopLeft.PositionY, pane.BottomRight.PositionY)) {
					y += prevHeight;
					int height = rowItem.Extent;
					Rectangle bounds = new Rectangle(-width, y, width, height);
					string text = WorksheetPrintingExportUtils.GetRowText(rowItem.ModelIndex);
					DrawCaption(text, fontInfo, bounds);
					DrawLine(-width, y, 0, y);
					prevHeight = height;
				}
			}
		}
		void DrawCaption(string text, FontInfo fontInfo, Rectangle bounds) {
			// The clip is narrowed to the caption cell, because the format sets NoClip. The
			// previous clip is restored even if drawing throws.
			RectangleF clipBounds = Graphics.ClipBounds;
			Graphics.ClipBounds = bounds;
			try {
				Graphics.DrawString(text, fontInfo, DXColor.Black, bounds, stringFormat);
			}
			finally {
				Graphics.ClipBounds = clipBounds;
			}
		}
		#endregion
	}
}
