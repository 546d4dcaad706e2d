/*
 * Supports GDI text drawing that replays glyph runs already measured in layout units instead of
 * re-measuring the string. GdiPrintingTextViewInfo carries the glyphs, character widths, optional
 * Dx/Dy shift, a unit converter, a scale factor and a baseline offset. It turns those widths into
 * the GCP_RESULTS block that ExtTextOut consumes, scaled into document units.
 * RichEditGdiGraphicsModifier must have TextViewInfo and BaseLineOffset set by its caller before
 * drawing. With no view info, every override defers to the base modifier. Otherwise GDI+ drawing
 * goes through the advanced measuring options, and glyph drawing goes through the GCP results,
 * with an optional horizontal device-context stretch and baseline-aligned output.
 */
namespace CYMENEX.XtraPrinting
{ 
	#region #GdiPrintingTextViewInfo
	public class GdiPrintingTextViewInfo
	{
		public CYMENEX.IxriVik.Layout.Export.GdiTextViewInfo TextViewInfo { get; set; }
		public CYMENEX.Office.Layout.AdvancedCharacterMeasuringOptions Options { get; set; }
		public double ScaleFactor 
		{ 
			get
			{
				return this.scaleFactor;
			}
			set
			{
				this.scaleFactor = value;
			}
		}
		double scaleFactor = 1.0;
		#region UsePdy
		/// <summary>
		/// This is true only when the wrapped info is the DxDy subtype; a null TextViewInfo yields
		/// false.
		/// </summary>
		public bool UsePdy { get { return TextViewInfo is CYMENEX.IxriVik.Layout.Export.GdiTextViewInfoDxDy; } }
		#endregion
		#region BaseLineOffset
		public int BaseLineOffset { get; set; }
		#endregion
		#region LegacyPdfEngineYBoundsCorrection
		public int LegacyPdfEngineYBoundsCorrection { get; set; }
		#endregion
		#region Converter
		public CYMENEX.Office.Layout.DocumentLayoutUnitConverter Converter { get; set; }
		#endregion
		/// <summary>
		/// For DxDy info, each shift is converted to document units, multiplied by the scale
		/// factor, and truncated to whole units before being subtracted. For any other info, the
		/// rectangle comes back unchanged. Converter must be set in the DxDy case.
		/// </summary>
		public System.Drawing.RectangleF Offset(System.Drawing.RectangleF rect) {
			CYMENEX.IxriVik.Layout.Export.GdiTextViewInfoDxDy gdiTextViewInfoDxDy = TextViewInfo as CYMENEX.IxriVik.Layout.Export.GdiTextViewInfoDxDy;
			if(gdiTextViewInfoDxDy != null) {
				rect.X -= (int)(Converter.LayoutUnitsToDocuments(gdiTextViewInfoDxDy.Dx) * scaleFactor);
				rect.Y -= (int)(Converter.LayoutUnitsToDocuments(gdiTextViewInfoDxDy.Dy) * scaleFactor);
			}
			return rect;
		}
		[System.Security.SecuritySafeCritical]
		internal CYMENEX.Office.PInvoke.Win32.GCP_RESULTS BuildGCPResults() {
			CYMENEX.Office.PInvoke.Win32.GCP_RESULTS gcpResults = new CYMENEX.Office.PInvoke.Win32.GCP_RESULTS();
			gcpResults.lpGlyphs = TextViewInfo.Glyphs;
			gcpResults.nGlyphs = TextViewInfo.GlyphCount;
			gcpResults.lpDx = TextViewInfo.CharacterWidths;
			int length = TextViewInfo.CharacterWidthsLength;
			int[] characterWidths = new int[length];
			System.Runtime.InteropServices.Marshal.Copy(gcpResults.lpDx, characterWidths, 0, length);
			int currentX = 0;
			int previousX = 0;
			for(int i = 0; i < length; i++) {
				currentX += characterWidths[i];
				characterWidths[i] = (int)(Converter.LayoutUnitsToDocuments(currentX) * ScaleFactor - previousX);
				previousX += characterWidths[i];
			}
			// The buffer holds length 32-bit ints. The caller owns it and must release it with
			// FreeHGlobal, as DrawStringExtTextOutGlyphCore does after ExtTextOut.
			gcpResults.lpDx = System.Runtime.InteropServices.Marshal.AllocHGlobal(length * 4);
			System.Runtime.InteropServices.Marshal.Copy(characterWidths, 0, gcpResults.lpDx, length);
			return gcpResults;
		}
	}
	#endregion
	#region #RichEditGdiGraphicsModifier
	public class RichEditGdiGraphicsModifier : CYMENEX.Office.Printing.GdiGraphicsModifier {
		float actualDpiScale = 1.0f;
		public RichEditGdiGraphicsModifier(CYMENEX.Office.Layout.DocumentLayoutUnitConverter unitConverter) : base(unitConverter) { }
		#region TextViewInfo
		public GdiPrintingTextViewInfo TextViewInfo { get; set; }
		#endregion
		#region BaseLineOffset
		public int BaseLineOffset { get; set; }
		#endregion
		#region ActualDpiScale
		protected internal float ActualDpiScale {
			get { return actualDpiScale; }
			set {
				actualDpiScale = value;
			}
		}
		#endregion
		/// <summary>
		/// A result of 0 means no horizontal stretch. A positive result is a percentage, which the
		/// glyph drawing path divides by 100. Options must belong to a non-null TextViewInfo.
		/// </summary>
		int CalculateTextScale() {
			if(TextViewInfo.Options == null)
				return 0;
			if(TextViewInfo.Options.UseScale)
				return TextViewInfo.Options.Scale;
			return 0;
		}
		[System.Security.SecuritySafeCritical]
		void DrawStringExtTextOutGlyphCore(System.IntPtr hdc, string text, System.Drawing.Rectangle bounds, System.IntPtr fontHandle, CYMENEX.Office.PInvoke.Win32.RECT clipRect, System.Drawing.StringFormat format) {
			// The DPI ratio is folded into the scale factor only while the GCP widths are built.
			// The factor is then put back so that repeated draws do not compound it. The unmanaged
			// width buffer is freed right after ExtTextOut.
			double prevScaleFactor = TextViewInfo.ScaleFactor;
			TextViewInfo.ScaleFactor *= ActualDpiScale;
			CYMENEX.Office.PInvoke.Win32.GCP_RESULTS gcpResult = TextViewInfo.BuildGCPResults();
			base.ExtTextOut(hdc, bounds, clipRect, gcpResult, format, TextViewInfo.TextViewInfo.Size.Height);
			System.Runtime.InteropServices.Marshal.FreeHGlobal(gcpResult.lpDx);
			TextViewInfo.ScaleFactor = prevScaleFactor;
		}
		#region DrawString Overrides
		/// <summary>
		/// Without view info, or with null or empty measuring options, the plain GDI+ path is used;
		/// otherwise the options steer how the string is drawn.
		/// </summary>
		protected override void DrawStringGdiPlus(System.Drawing.Graphics gr, string text, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.RectangleF bounds, System.Drawing.StringFormat format) {
			if(TextViewInfo == null) {
				base.DrawStringGdiPlus(gr, text, font, brush, bounds, format);
				return;
			}
			CYMENEX.Office.Layout.AdvancedCharacterMeasuringOptions options = TextViewInfo.Options;
			if(options == null || options.IsEmpty) {
				base.DrawStringGdiPlus(gr, text, font, brush, bounds, format);
				return;
			}
			CYMENEX.Office.Drawing.GdiPlusPainter.DrawStringDispatch(gr, text, font, brush, bounds, format, options);
		}
		[System.Security.SecuritySafeCritical]
		protected override void DrawStringExtTextOutGlyph(System.IntPtr hdc, string text, System.Drawing.Rectangle bounds,
		System.IntPtr fontHandle, CYMENEX.Office.PInvoke.Win32.RECT clipRect, System.Drawing.StringFormat format) {
			if(TextViewInfo != null) {
				int textScale = CalculateTextScale();
				if(textScale <= 0)
					DrawStringExtTextOutGlyphCore(hdc, text, bounds, fontHandle, clipRect, format);
				else {
					// The device context is stretched horizontally by textScale/100 and left
					// unscaled vertically. The X of the bounds and the left of the clip are
					// divided by the same factor, so they land at their old device position. For
					// example, with textScale 80, an X of 400 becomes 500, and 500 × 0.8 = 400.
					using(new CYMENEX.Office.Utils.HdcScaleModifier(hdc, (float)((double)textScale / 100), (float)1, true)) {
						// Advanced graphics mode is switched on for the scaled draw, and the
						// previous mode is restored in finally even if drawing throws.
						CYMENEX.Office.PInvoke.Win32.GraphicsMode prevGraphicsMode = CYMENEX.Office.PInvoke.Win32.SetGraphicsMode(hdc, CYMENEX.Office.PInvoke.Win32.GraphicsMode.GM_ADVANCED);
						try {
							System.Drawing.Rectangle scaledBounds = bounds;
							scaledBounds.X = 100 * scaledBounds.X / textScale;
							clipRect.Left = 100 * clipRect.Left / textScale;
							DrawStringExtTextOutGlyphCore(hdc, text, scaledBounds, fontHandle, clipRect, format);
						}
						finally {
							CYMENEX.Office.PInvoke.Win32.SetGraphicsMode(hdc, prevGraphicsMode);
						}
					}
				}
			}
			else
				base.DrawStringExtTextOutGlyph(hdc, text, bounds, fontHandle, clipRect, format);
		}
		protected override void ExtTextOutAlignLeft(System.IntPtr hdc, System.Drawing.Rectangle bounds, CYMENEX.Office.PInvoke.Win32.RECT clipRect,
 CYMENEX.Office.PInvoke.Win32.GCP_RESULTS gcpResults, System.Drawing.StringFormat format, int yOffset) {
			// Baseline alignment makes yOffset plus BaseLineOffset the text baseline rather than
			// its top. The earlier alignment is restored afterwards so that the shared device
			// context is left as it was found.
			int prevTextAlign = CYMENEX.Office.PInvoke.Win32.SetTextAlign(hdc, (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_BASELINE | (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_NOUPDATECP | (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_LEFT);
			try {
				base.ExtTextOutAlignLeft(hdc, bounds, clipRect, gcpResults, format, yOffset + BaseLineOffset);
			}
			finally {
				CYMENEX.Office.PInvoke.Win32.SetTextAlign(hdc, prevTextAlign);
			}
		}
		/// <summary>
		/// This overload does the same for a plain string without glyph results.
		/// </summary>
		protected override void ExtTextOutAlignLeft(System.IntPtr hdc, System.Drawing.Rectangle bounds, CYMENEX.Office.PInvoke.Win32.RECT clipRect,
			string text, System.Drawing.StringFormat format, int yOffset) {
			int prevTextAlign = CYMENEX.Office.PInvoke.Win32.SetTextAlign(hdc, (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_BASELINE | (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_NOUPDATECP | (int)CYMENEX.Office.PInvoke.Win32.EncodingType.TA_LEFT);
			try {
				base.ExtTextOutAlignLeft(hdc, bounds, clipRect, text, format, yOffset + BaseLineOffset);
			}
			finally {
				CYMENEX.Office.PInvoke.Win32.SetTextAlign(hdc, prevTextAlign);
			}
		}
		#endregion
	}
	#endregion
}
