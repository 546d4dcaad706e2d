/*
 * Holds one run of the measured text: the slice from StartIndex of Length characters, its fonts
 * and color, a cached pixel width, and RunIndex, its position in the measurer's run list.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Layout {
	public class MeasuredRun {
		public MeasuredRun(int startIndex, int length, int width, FontInfo fontInfo, RunFontInfo font, int runIndex) {
			this.StartIndex = startIndex;
			this.Length = length;
			this.FontInfo = fontInfo;
			this.Font = font;
			this.Width = width;
			this.RunIndex = runIndex;
		}
		/// <summary>
		/// Fonts are assigned afterwards by SetupRunFromFont, and Width stays 0, which
		/// MeasureRunWidth treats as not yet measured.
		/// </summary>
		public MeasuredRun(int startIndex, int length, int runIndex) {
			this.StartIndex = startIndex;
			this.Length = length;
			this.RunIndex = runIndex;
		}
		public int StartIndex { get; }
		public int Length { get; }
		public int Width { get; set; }
		public FontInfo FontInfo { get; set; }
		public RunFontInfo Font { get; set; }
		public System.Drawing.Color Color { get; set; }
		public int RunIndex { get; }
	}
}
