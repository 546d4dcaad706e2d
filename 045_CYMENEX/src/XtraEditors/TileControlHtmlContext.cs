/*
 * Routes HTML-template mouse and selection events for a tile control. Base-class callbacks lead
 * into the sealed Raise*Core overrides, which call virtual OnHtmlElement* hooks for subclasses.
 * Hover, out and move then repaint the tile item that owns the root element. Text selection is
 * saved and restored per state key through one selection holder created in the constructor. Focus,
 * blur, load and double-click events are ignored.
 */
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.Internal;
using CYMENEX.Utils.Extensions;

namespace CYMENEX.XtraEditors {
    public class TileControlHtmlContext : DxHtmlContext {
        ITileControl tileControlCore;

        public TileControlHtmlContext(ITileControl tileControl) {
            tileControlCore = tileControl;
            selectionHolder = new DxHtmlSelectionStateHolder(this);
        }
        protected ITileControl Control { get { return tileControlCore; } }
        protected override object SenderCore { get { return tileControlCore; } }
        protected override object GetContainerCore() {
            return DxHtmlBinderHelper.FindContainer(Control.Control);
        }
        protected override void SetCursor(DxHtmlElementBase element) {
            Control.Control.Cursor = GetCursor(element);
        }
        /// <summary>
        /// After the hook runs, the owning tile is marked for HTML recalculation and repainted.
        /// Mouse out and mouse move do the same.
        /// </summary>
        protected sealed override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
            OnHtmlElementMouseOver(e);
            UpdateHtmlClientItem(e.RootElement);
        }
        protected sealed override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
            OnHtmlElementMouseOut(e);
            UpdateHtmlClientItem(e.RootElement);
        }
        protected sealed override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
            OnHtmlElementMouseMove(e);
            UpdateHtmlClientItem(e.RootElement);
        }
        /// <summary>
        /// A click discards any selections stored by SaveSelection before the hook runs, and unlike
        /// hover it does not repaint the tile.
        /// </summary>
        protected sealed override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
            selectionHolder.Clear();
            OnHtmlElementMouseClick(e);
        }
        protected override void OnInvalidatedCallback(DxHtmlRootElement root) {
            UpdateHtmlClientItem(root);
        }
        /// <summary>
        /// Virtual so subclasses can supply their own argument object for both mouse down and mouse
        /// up.
        /// </summary>
        protected virtual DxHtmlElementMouseEventArgs CreateHandledMouseEventArgs(DxHtmlHitInfo hitInfo, System.Windows.Forms.MouseEventArgs e) {
            return new DxHtmlElementMouseEventArgs(hitInfo, e);
        }
        protected sealed override void OnMouseDownCallback(DxHtmlHitInfo hitInfo, System.Windows.Forms.MouseEventArgs e) {
            RaiseMouseDown(CreateHandledMouseEventArgs(hitInfo, e));
        }
        protected sealed override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
            OnHtmlElementMouseDown(e);
        }
        protected sealed override void OnMouseUpCallback(DxHtmlHitInfo hitInfo, System.Windows.Forms.MouseEventArgs e) {
            RaiseMouseUp(CreateHandledMouseEventArgs(hitInfo, e));
        }
        protected sealed override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
            OnHtmlElementMouseUp(e);
        }
        protected override void RaiseBlurCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseFocusCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
        }
        /// <summary>
        /// The sealed callers above ignore the return values of these two hooks.
        /// </summary>
        protected virtual bool OnHtmlElementMouseDown(DxHtmlElementMouseEventArgs e) { return false; }
        protected virtual bool OnHtmlElementMouseUp(DxHtmlElementMouseEventArgs e) { return false; }
        protected virtual void OnHtmlElementMouseOver(DxHtmlElementMouseEventArgs e) { }
        protected virtual void OnHtmlElementMouseOut(DxHtmlElementMouseEventArgs e) { }
        protected virtual void OnHtmlElementMouseMove(DxHtmlElementMouseEventArgs e) { }
        protected virtual void OnHtmlElementMouseClick(DxHtmlElementMouseEventArgs e) { }

        /// <summary>
        /// Does nothing unless the root's client is a TileItem with both view info and an HTML
        /// element. Passing false for recalcHtml skips marking the HTML dirty and leaves only the
        /// repaint. The repaint itself is skipped while mouse-scroll inertia is running.
        /// </summary>
        protected void UpdateHtmlClientItem(DxHtmlRootElement root, bool recalcHtml = true) { 
            var item = root.Client as TileItem;
            if(item != null && item.ItemInfo != null && item.HtmlElement != null) {
                if(recalcHtml) item.ItemInfo.SetHtmlDirty();
                if(!tileControlCore.Handler.InMouseScrollInertia)
                   Control.Invalidate(item.ItemInfo.Bounds);
            }
        }
        DxHtmlSelectionStateHolder selectionHolder;
        /// <summary>
        /// Stores the root's current selection under stateKey and then clears it on the root.
        /// RestoreSelection with the same key puts it back, unless a click has cleared the holder
        /// in between.
        /// </summary>
        public void SaveSelection(DxHtmlRootElement root, int stateKey) {
            selectionHolder.Save(root, stateKey);
            root.Selection.Clear();
        }
        public void RestoreSelection(DxHtmlRootElement root, int stateKey) {
            selectionHolder.Restore(root, stateKey);
        }
        public string GetSelectedText() {
            return selectionHolder.SelectedText;
        }
        /// <summary>
        /// Selection can start anywhere when mouse scrolling is off. When scrolling is on, it can
        /// start only in elements whose view info allows content selection.
        /// </summary>
        protected override bool GetAllowSelectionStart(DxHtmlElementBase element) {
            return !Control.Handler.AllowMouseScrolling || element.ViewInfo.CanSelectContent;
        }
        /// <summary>
        /// Follows the right-to-left setting of the hosting control.
        /// </summary>
        public override bool GetRightToLeft()
        {
            return Control.Control.IsRightToLeft();
        }
    }
}
