/*
 * Holds a color, a brush type and an integer offset for drawing time regions. LoadDefault appends
 * two solid schemes at alpha 150 of 255, pink then orange, without clearing the list.
 */
namespace CYMENEX.XtraScheduler {
	using System.Collections.Generic;
	using System.Collections;
	using System.Drawing;
	public class TimeRegionScheme {
		public static void LoadDefault(IList<TimeRegionScheme> timeRegionSchemes) {
			timeRegionSchemes.Add(new TimeRegionScheme() { Color = Color.FromArgb(150, Color.DeepPink), BrushType = TimeRegionBrushType.Solid});
			timeRegionSchemes.Add(new TimeRegionScheme() { Color = Color.FromArgb(150, Color.DarkOrange), BrushType = TimeRegionBrushType.Solid});
		}
		public Color Color { get; set; }
		public TimeRegionBrushType BrushType { get; set; }
		public int Offset { get; set; }
	}
}
