/*
 * Draws a context button by running the base item drawing and then painting the glyph from its
 * view info, skipping the glyph when GetActualGlyph returns null. ItemInfo exposes the view info
 * as the button-specific type.
 */
using CYMENEX.Skins;
using System.Drawing;

namespace CYMENEX.Utils {
	public class ContextButtonPainterBase : ContextItemPainter {
		public ContextButtonPainterBase(ContextButtonViewInfoBase viewInfo) : base(viewInfo) {
		}
		protected override void DrawItemCore(ContextItemCollectionInfoArgs info) {
			base.DrawItemCore(info);
			DrawGlyph(info);
		}
		protected virtual void DrawGlyph(ContextItemCollectionInfoArgs info) {
			Image img = ItemInfo.GetActualGlyph();
			if (img != null) {
				DrawGlyphCore(info, img);
			}
		}
		public new ContextButtonViewInfoBase ItemInfo {
			get {
				return base.ItemInfo as ContextButtonViewInfoBase;
			}
		}
	}
}
