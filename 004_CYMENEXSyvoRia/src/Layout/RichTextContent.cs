/*
 * Holds the parts of one rich text block together with its bounds and unscaled size. Offset moves
 * the block and every part by the same amount, and ApplyColor overwrites the color of every part.
 */
using System.Drawing;
using System.Collections.Generic;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Layout {
	public class RichTextContent {
		public RichTextContent() {
			Parts = new List<RichTextPart>();
			FromNumberFormat = false;
		}
		public List<RichTextPart> Parts { get; }
		public RectangleF Bounds { get; set; }
		public Size UnscaledSize { get; set; }
		public bool FromNumberFormat { get; set; }
		public void Offset(float x, float y) {
			// UnscaledSize is not changed by the shift.
			Bounds = RectangleUtils.Offset(Bounds, x, y);
			foreach (RichTextPart part in Parts)
				part.Offset(x, y);
		}
		public void ApplyColor(Color color) {
			Parts.ForEach(p => p.Color = color);
		}
	}
}
