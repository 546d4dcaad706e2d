/*
 * Connects HTML item templates in a list box to the control. Hit-test results become
 * list-box-specific mouse arguments carrying the row index, and those are forwarded to the
 * control's RaiseHtmlElement methods. After hover, move, out and down events, the affected item is
 * re-rendered. Through IHtmlRowValueProvider it supplies bound field text, raw values and images
 * for template binding.
 */
using System.Windows.Forms;
namespace CYMENEX.XtraEditors.ViewInfo {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Html;
    using CYMENEX.Utils.Html.Internal;
    using CYMENEX.XtraEditors.TableLayout;
    public class ListBoxHtmlContext : DxHtmlContext, IHtmlRowValueProvider {
        public ListBoxHtmlContext(BaseListBoxControl control) {
            ListBox = control;
        }
        public BaseListBoxControl ListBox { get; }
        protected override object SenderCore => ListBox;
        protected override object GetContainerCore() => DxHtmlBinderHelper.FindContainer(ListBox);
        protected override void SetCursor(DxHtmlElementBase element) {
            ListBox.Cursor = GetCursor(element);
        }
        protected override DxHtmlElementMouseEventArgs CreateMouseEventArgs(DxHtmlHitInfo hitInfo, MouseEventArgs e) {
            // The hit root's client must be a TemplatedItem; its Index becomes the row index the
            // event reports.
            int rowIndex = (hitInfo.Root.Client as TemplatedItem).Index;
            return new ListBoxHtmlElementMouseEventArgs(ListBox, hitInfo, e, rowIndex);
        }
        /// <summary>
        /// Down and up events use this handled variant, because RaiseMouseDownCore and
        /// RaiseMouseUpCore cast to ListBoxHtmlElementHandledMouseEventArgs and would pass null for
        /// the plain type.
        /// </summary>
        protected DxHtmlElementMouseEventArgs CreateHandledMouseEventArgs(DxHtmlHitInfo hitInfo, MouseEventArgs e) {
            int rowIndex = (hitInfo.Root.Client as TemplatedItem).Index;
            return new ListBoxHtmlElementHandledMouseEventArgs(ListBox, hitInfo, e, rowIndex);
        }
        /// <summary>
        /// Blur, focus and load are accepted but not forwarded to the list box.
        /// </summary>
        protected override void RaiseBlurCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseFocusCore(DxHtmlElementEventArgs e) {
        }
        protected override void RaiseLoadCore(DxHtmlElementEventArgs e) {
        }
        protected override void OnMouseDownCallback(DxHtmlHitInfo hitInfo, MouseEventArgs e) {
            // The callback builds the handled args itself, so the down path reaches
            // RaiseMouseDownCore with the type it expects.
            RaiseMouseDown(CreateHandledMouseEventArgs(hitInfo, e));
        }
        protected override void OnMouseUpCallback(DxHtmlHitInfo hitInfo, MouseEventArgs e) {
            RaiseMouseUp(CreateHandledMouseEventArgs(hitInfo, e));
        }
        protected override void RaiseMouseOverCore(DxHtmlElementMouseEventArgs e) {
            // After the control's handler runs, the item is marked dirty so hover-dependent
            // template styles are redrawn.
            ListBox.RaiseHtmlElementMouseOver(e as ListBoxHtmlElementMouseEventArgs);
            UpdateHtmlClientItem(e.RootElement.Client);
        }
        protected override void RaiseMouseMoveCore(DxHtmlElementMouseEventArgs e) {
            ListBox.RaiseHtmlElementMouseMove(e as ListBoxHtmlElementMouseEventArgs);
            UpdateHtmlClientItem(e.RootElement.Client);
        }
        protected override void RaiseMouseOutCore(DxHtmlElementMouseEventArgs e) {
            ListBox.RaiseHtmlElementMouseOut(e as ListBoxHtmlElementMouseEventArgs);
            UpdateHtmlClientItem(e.RootElement.Client);
        }
        protected override void RaiseMouseClickCore(DxHtmlElementMouseEventArgs e) {
            ListBox.RaiseHtmlElementMouseClick(e as ListBoxHtmlElementMouseEventArgs);
        }
        /// <summary>
        /// Double clicks are not forwarded to the list box.
        /// </summary>
        protected override void RaiseMouseDoubleClickCore(DxHtmlElementMouseEventArgs e) {
        }
        protected override void RaiseMouseDownCore(DxHtmlElementMouseEventArgs e) {
            ListBox.RaiseHtmlElementMouseDown(e as ListBoxHtmlElementHandledMouseEventArgs);
            UpdateHtmlClientItem(e.RootElement.Client);
        }
        protected override void RaiseMouseUpCore(DxHtmlElementMouseEventArgs e) {
            ListBox.RaiseHtmlElementMouseUp(e as ListBoxHtmlElementHandledMouseEventArgs);
        }
        public override bool GetRightToLeft() {
            return ListBox.IsRightToLeft;
        }
        /// <summary>
        /// Re-renders only the one item under the event. It does nothing when the row has no tile
        /// info or no HTML element, and the invalidation covers only that item's bounds, not the
        /// whole control.
        /// </summary>
        void UpdateHtmlClientItem(IDxHtmlClient client) {
            TemplatedItem item = client as TemplatedItem;
            TileItemViewInfo itemInfo = ListBox.ViewInfo.GetItemByIndex(item.Index)?.TileItemInfo;
            if(itemInfo != null && itemInfo.HtmlElement != null) {
                itemInfo.SetHtmlDirty();
                ListBox.Invalidate(itemInfo.Bounds);
            }
        }
        string IHtmlRowValueProvider.GetHtmlDisplayValue(int rowIndex, string fieldName) {
            // At design time there is no bound data, so the field name itself is shown as the
            // text.
            if(ListBox.IsDesignMode) return fieldName;
            string info = string.Empty;
            object tagValue = null;
            object endVal = null;
            // GetBoundData fills three outputs; the display text is the first of them, while
            // GetHtmlValue returns the third.
            ListBox.ViewInfo.GetBoundData(rowIndex, fieldName, out info, out tagValue, out endVal);
            return info;
        }
        object IHtmlRowValueProvider.GetHtmlValue(int rowIndex, string fieldName) {
            return GetHtmlValue(rowIndex, fieldName);
        }
        /// <summary>
        /// Virtual so that derived contexts can supply a different value for a row and field.
        /// </summary>
        protected virtual object GetHtmlValue(int rowIndex, string fieldName) {
            string info = string.Empty;
            object tagValue = null;
            object endVal = null;
            ListBox.ViewInfo.GetBoundData(rowIndex, fieldName, out info, out tagValue, out endVal);
            return endVal;
        }
        object IHtmlRowValueProvider.GetHtmlImages() {
            return ListBox.HtmlImages;
        }
    }
}
