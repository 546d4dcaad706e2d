/*
 * Draws rich-edit text bricks using glyph and offset data measured during layout, falling back to
 * ordinary brick text drawing when that data is absent. A brick holds a GdiPrintingTextViewInfo,
 * and scaling the brick rescales that info along with it. When drawing, the exporter looks for a
 * RichEditGdiGraphicsModifier, first on GDI graphics and otherwise among the printing system's
 * services. It lends the brick's view info, Pdy flag and baseline offset to that shared modifier
 * for one base draw call, then puts back the modifier's earlier values so the next brick starts
 * from the state it found.
 */
namespace CYMENEX.XtraPrinting
{ 
	#region #RichEditTextBrickWithOffset 
	[CYMENEX.XtraPrinting.BrickExporters.BrickExporter(typeof(RichEditTextBrickWithOffsetExporter))]
	public class RichEditTextBrickWithOffset : CYMENEX.Office.Printing.OfficeTextBrickWithOffset {
		#region Properties
		public GdiPrintingTextViewInfo TextViewInfo { get; set; }
		#endregion
		public RichEditTextBrickWithOffset(CYMENEX.Office.Layout.DocumentLayoutUnitConverter unitConverter) : base(unitConverter) { }
		public RichEditTextBrickWithOffset(CYMENEX.Office.Layout.DocumentLayoutUnitConverter unitConverter, IBrickOwner brickOwner) : base(unitConverter, brickOwner) { }
		/// <summary>
		/// The base brick is scaled first. ScaleFactor is replaced outright, but the baseline
		/// offset and PDF correction are multiplied and truncated toward zero; for example, an
		/// offset of 7 scaled by 1.5 becomes 10.
		/// </summary>
		protected internal override void Scale(double scaleFactor) {
			base.Scale(scaleFactor);
			if(TextViewInfo != null) {
				TextViewInfo.ScaleFactor = scaleFactor;
				TextViewInfo.BaseLineOffset = (int)(TextViewInfo.BaseLineOffset * scaleFactor);
				if(TextViewInfo.LegacyPdfEngineYBoundsCorrection != 0)
					TextViewInfo.LegacyPdfEngineYBoundsCorrection = (int)(TextViewInfo.LegacyPdfEngineYBoundsCorrection * scaleFactor);
			}
		}
	}
	#endregion
	#region #RichEditTextBrickWithOffsetExporter
	public class RichEditTextBrickWithOffsetExporter : CYMENEX.Office.Printing.OfficeTextBrickWithOffsetExporter {
		public RichEditTextBrickWithOffset RichTextBrick { get { return (RichEditTextBrickWithOffset)Brick; } }
		/// <summary>
		/// Only the height is checked, so a rectangle with zero width but positive height still
		/// counts as valid.
		/// </summary>
		protected override bool IsValidBounds(System.Drawing.RectangleF bounds) {
			return bounds.Height > 0;
		}
		protected override void DrawText(IGraphics gr, System.Drawing.RectangleF clientRectangle, CYMENEX.Drawing.DXStringFormat sf, CYMENEX.Drawing.DXBrush brush) {
			RichEditGdiGraphicsModifier graphicsModifier;
			GdiGraphics gdiGraphics = gr as GdiGraphics;
			if(gdiGraphics != null)
				graphicsModifier = gdiGraphics.GraphicsModifier as RichEditGdiGraphicsModifier;
			else
				graphicsModifier = CYMENEX.XtraPrinting.Native.ServiceProviderExtensions.GetService<CYMENEX.XtraPrinting.Native.GraphicsModifier>(Brick.PrintingSystem) as RichEditGdiGraphicsModifier;
			if(RichTextBrick.TextViewInfo == null || graphicsModifier == null)
				base.DrawText(gr, clientRectangle, sf, brush);
			else {
				// For example, graphics at 300 dpi over a device reporting 96 DpiX give 3.125. The
				// modifier later multiplies its scale factor by this value while building glyph
				// widths.
				if(gdiGraphics != null && gdiGraphics.Graphics != null)
					graphicsModifier.ActualDpiScale = (gdiGraphics.Dpi / gdiGraphics.Graphics.DpiX);
				// The modifier may be shared with other bricks, so its current values are saved
				// here and written back after drawing.
				GdiPrintingTextViewInfo prevTextViewInfo = graphicsModifier.TextViewInfo;
				bool prevUsePdy = graphicsModifier.UsePdy;
				int prevBaseLineOffset = graphicsModifier.BaseLineOffset;
				GdiPrintingTextViewInfo textViewInfo = RichTextBrick.TextViewInfo;
				graphicsModifier.TextViewInfo = textViewInfo;
				graphicsModifier.UsePdy = textViewInfo.UsePdy;
				graphicsModifier.BaseLineOffset = textViewInfo.BaseLineOffset;
				// The vertical correction applies only when it is nonzero, the target is PDF
				// graphics, and the legacy PDF export switch is on.
				if(textViewInfo.LegacyPdfEngineYBoundsCorrection != 0 && (gr as CYMENEX.Printing.Core.NativePdfExport.PdfGraphics) != null && CYMENEX.IxriVik.RichEditControlCompatibility.EnableLegacyPdfExport)
					clientRectangle.Y += textViewInfo.LegacyPdfEngineYBoundsCorrection;
				// Offset moves the rectangle back by the layout's Dx/Dy shift, when the view info
				// has one, before base drawing.
				base.DrawText(gr, graphicsModifier.TextViewInfo.Offset(clientRectangle), sf, brush);
				graphicsModifier.TextViewInfo = prevTextViewInfo;
				graphicsModifier.UsePdy = prevUsePdy;
				graphicsModifier.BaseLineOffset = prevBaseLineOffset;
			}
		}
	}
	#endregion
}
