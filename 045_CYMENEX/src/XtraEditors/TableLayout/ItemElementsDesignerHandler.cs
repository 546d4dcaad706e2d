/*
 * Provides hit-test data and a base handler for a designer that edits the elements inside a tile
 * item. ItemElementsDesignerHitInfo copies the fields of an existing tile hit info and adds the
 * element and split line that were hit. ItemElementsDesignerHandlerBase holds the tile control
 * handler, gives subclasses empty mouse and key hooks, and repaints the owning control on request.
 */
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.TableLayout {
    public class ItemElementsDesignerHitInfo : TileControlHitInfo {
        public ItemElementsDesignerHitInfo(TileControlHitInfo baseHitInfo) {
            // A null base leaves every copied field at its default, giving an empty hit info.
            if(baseHitInfo == null) return;
            this.CheckDropBounds = baseHitInfo.CheckDropBounds;
            this.GroupInfo = baseHitInfo.GroupInfo;
            this.HitPoint = baseHitInfo.HitPoint;
            this.HitTest = baseHitInfo.HitTest;
            this.ItemInfo = baseHitInfo.ItemInfo;
            this.ViewInfo = baseHitInfo.ViewInfo;
        }
        internal TileItemElementViewInfo ElementInfo { get; set; }
        internal TableSplitLine SplitLine { get; set; }
    }
    public class ItemElementsDesignerHandlerBase {
        public TileControlHandler ControlHandler { get; private set; }
        /// <summary>
        /// Reached through the handler's control on each access, so it always reflects the
        /// control's current view info.
        /// </summary>
        public TileControlViewInfo ControlInfo { get { return ControlHandler.Control.ViewInfo; } }
        public virtual void OnMouseDown(MouseEventArgs e) { }
        public virtual void OnMouseUp(MouseEventArgs e) { }
        public virtual void OnMouseMove(MouseEventArgs e) { }
        public virtual bool OnMouseMoveNormal(MouseEventArgs e) { return false; }
        public virtual void OnKeyDown(KeyEventArgs e) { }
        public ItemElementsDesignerHandlerBase(TileControlHandler handler) {
            this.ControlHandler = handler;
        }
        protected void Invalidate() {
            // Invalidates the whole owning control, not just the area of one element.
            ControlInfo.Owner.Control.Invalidate();
        }
    }
}
