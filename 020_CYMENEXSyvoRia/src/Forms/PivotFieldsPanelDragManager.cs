/*
 * Adapts a generic drag manager to a pivot fields panel by passing hit-testing, cursor choice and
 * drop handling to the provider, and drawing the dragged item through the painter with the
 * provider's current caption.
 */
namespace CYMENEX.SyvoRia.Forms
{
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.Utils;
    using CYMENEX.Utils.DragDrop;
    using CYMENEX.Utils.Drawing;

    public class PivotFieldsPanelDragManager : DragManager
    {
        private readonly IPivotFieldDragDropProvider provider;
        private readonly IPivotFieldItemPainter painter;

        /// <summary>
        /// Both collaborators are checked before being stored, since every override uses one of
        /// them.
        /// </summary>
        public PivotFieldsPanelDragManager(IPivotFieldDragDropProvider provider, IPivotFieldItemPainter painter)
        {
            Guard.ArgumentNotNull(provider, nameof (provider));
            Guard.ArgumentNotNull(painter, nameof (painter));
            this.provider = provider;
            this.painter = painter;
        }

        protected override DragState GetDragState(Point p) => provider.GetDragState(p);

        public override void SetDragCursor(DragState e) => Cursor.Current = provider.GetDragCursor(e);

        protected override void RaisePaint(PaintEventArgs e)
        {
            // A new cache wrapping the event's Graphics with the painter's DPI scale is made on
            // each paint.
            var cache = new GraphicsCache(e.Graphics, painter.ScaleDPI);
            painter.DrawDraggingItem(cache, e.ClipRectangle, provider.DraggingItemCaption);
        }

        protected override void OnDragDrop(Point p) => this.provider.EndDrag(p);
    }
}
