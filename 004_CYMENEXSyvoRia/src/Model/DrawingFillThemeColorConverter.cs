/*
 * Rebuilds drawing fills that use theme colors from each color's FinalColor value, working as a
 * visitor that sets NewFill only when a rebuild happened. Base fills and blip fills are left as
 * they are.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model
{
	public class DrawingFillThemeColorConverter : IDrawingFillVisitor
	{
		readonly IDocumentModel source;
		public DrawingFillThemeColorConverter(IDocumentModel source) { this.source = source; }
		public IDrawingFill NewFill { get; set; }
		public bool Changed { get { return NewFill != null; } }
		public void Visit(DrawingFill fill) { }
		public void Visit(DrawingSolidFill fill)
		{
			if (fill.Color.ColorType == DrawingColorType.Theme)
				NewFill = DrawingSolidFill.Create(source, fill.Color.FinalColor);
		}
		public void Visit(DrawingPatternFill fill)
		{
			// If either color is a theme color, both are rebuilt from FinalColor, so the non-theme
			// color is copied into the new fill too.
			if (fill.BackgroundColor.ColorType == DrawingColorType.Theme || fill.ForegroundColor.ColorType == DrawingColorType.Theme)
				NewFill = DrawingPatternFill.Create(source, fill.ForegroundColor.FinalColor, fill.BackgroundColor.FinalColor, fill.PatternType);
		}
		public void Visit(DrawingGradientFill fill)
		{
			bool needsTransform = false;
		  // Every stop is collected, theme or not, because a rebuilt fill needs the full list; the
		  // list is discarded when no stop uses a theme color.
		  List<GradientStopInfo> stops = new List<GradientStopInfo>();
			foreach (DrawingGradientStop stop in fill.GradientStops)
			{
				if (stop.Color.ColorType == DrawingColorType.Theme) needsTransform = true;
				stops.Add(new GradientStopInfo() { Color = stop.Color.FinalColor, Position = stop.Position });
			}
			if (needsTransform)
			{
        DrawingGradientFill fill1 = DrawingGradientFill.Create(source, fill.GradientType, stops);
				// Angle is not passed to Create, so it is copied afterwards.
				fill1.Angle = fill.Angle;
				NewFill = fill1;
			}
		}
		public void Visit(DrawingBlipFill fill) { }
	}
}
