/*
 * Draws the closed pattern-style editor by filling its content area with a hatch brush instead of
 * text, and suppresses the focus rectangle. The pattern type is recovered by parsing the display
 * text as an XlPatternType name.
 */
namespace CYMENEX.SyvoRia.Forms.Design {
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using CYMENEX.Export.Xl;
	using CYMENEX.XtraEditors;
   using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.SyvoRia.Model;

	public class PatternStylePainter: ImageComboBoxEditPainter {
		protected override void DrawFocusRect(ControlGraphicsInfoArgs info) {
		}
		protected override void DrawText(ControlGraphicsInfoArgs info) {
			XlPatternType patternType = GetPatternType(info.ViewInfo.DisplayText);
			// None and Solid leave the content area unfilled.
			if (patternType == XlPatternType.None || patternType == XlPatternType.Solid)
				return;
			Rectangle contentRectangle = info.ViewInfo.ContentRect;
			HatchStyle hatchStyle;
			PatternBrushBuilder.BrushHatchStyles.TryGetValue(patternType, out hatchStyle);
			var brush = new HatchBrush(hatchStyle, PatternStyleComboBoxEditProvider.DrawComboBoxEditColor, Color.Empty);
			info.Graphics.FillRectangle(brush, contentRectangle);
		}
		private XlPatternType GetPatternType(string patternType) {
			if (string.IsNullOrEmpty(patternType))
				return XlPatternType.None;
			// Enum.Parse throws ArgumentException if the display text is not an XlPatternType name
			// or value.
			return (XlPatternType)Enum.Parse(typeof(XlPatternType), patternType);
		}
	}
}
