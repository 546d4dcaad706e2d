/*
 * Abstract base for radio group item layouts: subclasses place items, measure the content size and
 * report items per column. MakeOffset shifts the items in the range [start, end) by a fixed
 * offset, recomputes each item's glyph and caption bounds with the view info's graphics, then
 * refreshes the item state.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using System.Collections;
using System.Drawing;
using XtraEditors = CYMENEX.XtraEditors;

namespace CYMENEX.XtraEditors.ViewInfo {
    public abstract class RadioGroupItemsLayoutBase {
        public RadioGroupItemsLayoutBase(RadioGroupViewInfo viewInfo) {
            this.ViewInfo = viewInfo;
        }

        protected RadioGroupViewInfo ViewInfo { get; private set; }
        /// <summary>
        /// Null when the view info's item is not a radio group repository item.
        /// </summary>
        protected XtraEditors.Repository.RepositoryItemRadioGroup Item { get { return ((BaseEditViewInfo)ViewInfo).Item as XtraEditors.Repository.RepositoryItemRadioGroup; } }

        public abstract void Calculate();
        public abstract Size CalcContentSize(Graphics g);
        public abstract int GetItemsPerColumn();

        protected virtual void MakeOffset(int x, int y, int start, int end) {
            ArrayList items = ViewInfo.ItemsInfo;
            for(int i = start; i < end; i++) {
                var item = items[i] as RadioGroupItemViewInfo;
                // Entries that are not radio group item view infos are left untouched.
                if(item == null) continue;
                Rectangle rect = item.Bounds;
                // Example: offset (5, 10) moves (0,0,80,20) to (5,10,80,20).
                item.Bounds = new Rectangle(rect.X + x, rect.Y + y, rect.Width, rect.Height);
                item.Graphics = this.ViewInfo.GInfo.Graphics;
                this.ViewInfo.RadioPainter.CalcObjectBounds(item);
                // Graphics is attached only for the bounds calculation and detached afterwards, so
                // the item does not keep a reference to it.
                item.Graphics = null;
                ViewInfo.UpdateItemState(item, i);
            }
        }
    }
}
