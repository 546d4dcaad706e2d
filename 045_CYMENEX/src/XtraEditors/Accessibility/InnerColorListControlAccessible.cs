/*
 * Adapts the generic list-control accessibility support to an InnerColorListControl. Item count,
 * text, owner and rectangles all come from the control's Colors collection and its view info. The
 * vertical scrollbar is added as an extra child while it is visible. Item children are created
 * through the overridable CreateItemAccessible, so a subclass can supply its own item type.
 */
using CYMENEX.Accessibility;
using CYMENEX.Utils.Extensions;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Accessibility
{
    public class InnerColorListControlAccessible : ListControlAccessible
    {
        public InnerColorListControlAccessible(InnerColorListControl control)
            :base(control)
        {
        }

        protected override ChildrenInfo GetChildrenInfo()
        {
            var ci = base.GetChildrenInfo();
            if (Control?.ViewInfo != null)
                ci[ChildType.Scrollbar] = Control.ScrollController.VScrollVisible ? 1 : 0;
            return ci;
        }

        protected override void OnChildrenCountChanged()
        {
            base.OnChildrenCountChanged();
            if(Control.ScrollController.VScrollVisible)
                 AddChild(Control.ScrollController.VScroll.GetAccessible());
        }

        protected override void AddItem(int index)
        {
            AddChild(CreateItemAccessible(index));
        }

        protected virtual InnerColorListControlItemAccessible CreateItemAccessible(int index)
        {
            return new InnerColorListControlItemAccessible(this, index);
        }

        protected internal override int SelectedIndex
        {
            // Reports the control's hot item index as the selected index. Assignments are ignored,
            // so clients cannot change the selection through this property.
            get { return Control.HotItemIndex; }
            set { }
        }

        protected internal override Rectangle GetItemRectangle(int index)
        {
            var c = GetColorItem(index);
            if (c == null) return Rectangle.Empty;
            // An out-of-range index returns Rectangle.Empty before the view info is queried.
            // Otherwise the item's bounds are used, with Rectangle.Empty as the fallback passed to
            // Return.
            return Control.ViewInfo.GetItem(c).Return(x => x.Bounds, () => Rectangle.Empty);
        }

        protected override int ItemCount
        {
            get { return Control.Colors.Count; }
        }

        protected override object SelectedItem
        {
            get { return Control.SelectedColorItem; }
        }

        protected internal override string GetItemText(int index)
        {
            return GetColorItemText(index);
        }

        protected InnerColorListControl Control
        {
            get { return (InnerColorListControl)base.Control;  }
        }

        protected internal override object GetItemOwner(int index)
        {
            // Only the upper bound is checked here; an index at or past Colors.Count gives null.
            if (index < Control.Colors.Count) return Control.Colors[index];
            return null;
        }

        private ColorItem GetColorItem(int index)
        {
            // Both ends are checked, so e.g. index -1 or Colors.Count yields null, and
            // GetColorItemText then falls back to an empty string.
            if (index < 0 || index >= Control.Colors.Count) return null;
            return Control.Colors[index];
        }
        private string GetColorItemText(int index)
        {
            return GetColorItem(index).Return(x => x.Color.Name, () => string.Empty);
        }

    }

    public class InnerColorListControlItemAccessible : ListControlItemAccessible
    {
        public InnerColorListControlItemAccessible(InnerColorListControlAccessible owner, int index)
            :base(owner, index)
        {
        }

        protected override AccessibleRole GetRole()
        {
            return AccessibleRole.ListItem;
        }

    }
}
