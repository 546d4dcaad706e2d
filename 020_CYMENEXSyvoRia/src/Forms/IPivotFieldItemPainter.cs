/*
 * Contract for painting pivot field items, normal or selected and while being dragged, with a DPI
 * scale helper exposed.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;

namespace CYMENEX.SyvoRia.Forms {
	public interface IPivotFieldItemPainter {
		ScaleHelper ScaleDPI { get; }
		void DrawItem(GraphicsCache cache, Rectangle bounds, string text, bool isSelected);
		void DrawDraggingItem(GraphicsCache cache, Rectangle bounds, string text);
	}
}
