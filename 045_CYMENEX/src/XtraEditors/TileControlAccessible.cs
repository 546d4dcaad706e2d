/*
 * Exposes a tile control's items to accessibility clients as a flat list. Each item is addressed
 * by a global index, which is its position in the walk IterateItems makes over visible groups and
 * the items IsVisibleForNarrator accepts. Item count, lookup by index and the focused index all
 * repeat that walk from the start, so the indexes stay consistent with one another.
 * TileControlItemAccessible children are created per index and resolve their TileItem through the
 * parent's lookup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors
{
    public class TileControlAccessible : CYMENEX.Accessibility.ListControlAccessible
    {
        private ITileControl tileControl;

        public TileControlAccessible(ITileControl tileControl)
            : base(tileControl?.Control)
        {
            this.tileControl = tileControl;
        }

        protected virtual ITileControl TileControl => tileControl;

        protected override void AddItem(int index)
        {
            AddChild(CreateChildItem(index));
        }

        protected virtual TileControlItemAccessible CreateChildItem(int index)
        {
            return new TileControlItemAccessible(this, index);
        }

        /// <summary>
        /// When no item is keyboard-selected, SelectedIndex is -1, and GetItemByGlobalIndex(-1)
        /// returns null because the counter starts at 0.
        /// </summary>
        protected override object SelectedItem => GetItemByGlobalIndex(SelectedIndex);

        protected internal override int SelectedIndex
        {
            get { return GetFocusedItemIndex(); }
            // The selection is derived from the tiles' keyboard state, so this setter ignores any
            // value assigned through this accessible object.
            set { }
        }
        protected override int ItemCount => GetItemCount();

        protected internal override Rectangle GetItemRectangle(int index)
        {
            var item = GetItemByGlobalIndex(index);
            // Rectangle.Empty is returned when the index is past the last item or the item has no
            // view info.
            if (item?.ItemInfo != null)
                return item.ItemInfo.Bounds;
            return Rectangle.Empty;
        }
        protected internal override string GetItemText(int index)
        {
            string text = string.Empty;
            var item = GetItemByGlobalIndex(index);
            if (item != null)
            {
                // A non-empty AccessibleName takes precedence over the element texts.
                if (!string.IsNullOrEmpty(item.AccessibleName))
                {
                    return item.AccessibleName;
                }
                var tileItemTexts = new List<string>();
                foreach (TileItemElement element in item.Elements)
                {
                    if (!string.IsNullOrEmpty(element.Text))
                    {
                        tileItemTexts.Add(element.Text);
                    }
                }

                if (tileItemTexts.Count > 0)
                {
                    // Element texts "Inbox" and "5" give "Inbox, 5". Empty texts are skipped, and
                    // an item with no text at all yields an empty string.
                    text = string.Join(", ", tileItemTexts);
                }
            }
            return text;
        }
        int GetItemCount()
        {
            int count = 0;
            // The callback never returns true, so the walk visits every countable item.
            IterateItems(item => { count++; return false; });
            return count;
        }
        /// <summary>
        /// This is a linear walk on each call, and an index at or past the count returns null.
        /// </summary>
        protected TileItem GetItemByGlobalIndex(int index)
        {
            int currentIndex = 0;
            TileItem result = null;
            IterateItems(item =>
            {
                if (currentIndex == index)
                {
                    result = item;
                    return true;
                }
                currentIndex++;
                return false;
            });
            return result;
        }

        int GetFocusedItemIndex()
        {
            int result = -1;
            int currentIndex = 0;
            IterateItems(item =>
            {
                if (item.ItemInfo != null && item.ItemInfo.IsKeyboardSelected)
                {
                    // Returns the position counted by IterateItems, which is the global index.
                    result = currentIndex;
                    return true;
                }
                currentIndex++;
                return false;
            });
            return result;
        }
        void IterateItems(Func<TileItem, bool> action)
        {
            // Groups are visited in collection order. Hidden groups are skipped as a whole, and
            // the walk stops as soon as the action returns true.
            if (TileControl == null)
                return;
            foreach (TileGroup group in TileControl.Groups)
            {
                if (group.Visible)
                {
                    foreach (TileItem item in group.Items)
                    {
                        if (!IsVisibleForNarrator(item))
                            continue;
                        if (action(item))
                            return;
                    }
                }
            }
        }
        /// <summary>
        /// This is the override point that decides which items get a global index, and so it shapes
        /// every count and lookup here.
        /// </summary>
        protected virtual bool IsVisibleForNarrator(TileItem item)
        {
            return item.Visible;
        }

        protected internal override object GetItemOwner(int index)
        {
            return GetItemByGlobalIndex(index);
        }

        protected class TileControlItemAccessible : CYMENEX.Accessibility.ListControlItemAccessible
        {
            TileItem item;
            public TileControlItemAccessible(TileControlAccessible listAccessible, int index) : base(listAccessible, index)
            {
                // Reading Item here resolves and caches the tile at construction time.
                this.CustomInfo = new CYMENEX.Accessibility.AccessibleCustomInfo(this.Item);
            }
            TileItem Item
            {
                get
                {
                    // A null lookup is not cached, so the next access tries again.
                    if (item == null)
                        item = ListAccessible?.GetItemByGlobalIndex(Index);
                    return item;
                }
            }

            /// <summary>
            /// This is null when the hosted control is not a TileControl, and the checked state is
            /// then never reported.
            /// </summary>
            TileControl TileControl => ListAccessible?.TileControl?.Control as TileControl;
            protected TileControlAccessible ListAccessible => (TileControlAccessible)base.ListAccessible;
            protected override AccessibleRole GetRole()
            {
                return AccessibleRole.ListItem;
            }

            protected override AccessibleStates GetState()
            {
                AccessibleStates result = base.GetState();
                if (Item != null)
                {
                    if (TileControl != null && TileControl.ItemCheckMode != TileControlItemCheckMode.None && Item.Checked)
                        result |= AccessibleStates.Checked;
                    // The default IsVisibleForNarrator leaves hidden items out of the walk. This
                    // flag only applies when an override lets them back in.
                    if (!Item.Visible)
                        result |= AccessibleStates.Invisible;
                }
                return result;
            }
        }
    }
}
