/*
 * Abstract base for hover painters that keeps the hover layout item and painter for subclasses to
 * use in Draw; Dispose is empty here and left for subclasses to override.
 */
using System;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Layout {
	public abstract class HoverPainterBase : IHoverPainter, IDisposable {
		readonly Painter painter;
		readonly IHoverLayoutItem layoutItem;
		protected HoverPainterBase(IHoverLayoutItem layoutItem, Painter painter) {
			this.layoutItem = layoutItem;
			this.painter = painter;
		}
		protected IHoverLayoutItem LayoutItem { get { return layoutItem; } }
		protected Painter Painter { get { return painter; } }
		public abstract void Draw();
		public virtual void Dispose() {
		}
	}
}
