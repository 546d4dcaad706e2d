/*
 * Finds neighbouring color items in the owner's grid for keyboard movement. Items are grouped into
 * rows by their Line value and ordered left to right by Bounds.X. Every query rebuilds that
 * grouping from Owner.ViewInfo.GetAllItems(), so results follow the current layout and no state is
 * cached. Moves start from the view info's hot color item and return null when no item is hot. Row
 * 1 is treated as the top row and the largest Line as the bottom row.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace CYMENEX.XtraEditors {
    public class InnerColorPickControlColorItemNavigationHelper {
        InnerColorPickControl owner;
        public InnerColorPickControlColorItemNavigationHelper(InnerColorPickControl owner) {
            this.owner = owner;
        }

        /// <summary>
        /// Picks the middle item of row 1: with five items, index 5 / 2 = 2 gives the third; with
        /// four items, index 2 gives the right one of the two middle items.
        /// </summary>
        public ColorItemInfo TopItem() {
            ReadOnlyCollection<ColorItemInfo> itemsInfos = GetRowItems(1);
            if(itemsInfos.Count == 0) return null;
            return itemsInfos[itemsInfos.Count / 2];
        }

        /// <summary>
        /// Returns the rightmost item of the bottom row, or null when the grid has no items at all.
        /// </summary>
        public ColorItemInfo GetBottomItem() {
            ReadOnlyCollection<ColorItemInfo> itemsInfos = GetBottomRowItems();
            if(itemsInfos == null || itemsInfos.Count == 0) return null;
            return itemsInfos[itemsInfos.Count - 1];
        }

        public ColorItemInfo MoveUp() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return null;
            // Only an item directly above with exactly the same X is accepted, so a shorter or
            // offset row above yields null.
            foreach(ColorItemInfo itemInfo in Owner.ViewInfo.GetAllItems()) {
                if(itemInfo.Line == hotItem.Line - 1) {
                    if(itemInfo.Bounds.X == hotItem.Bounds.X)
                        return itemInfo;
                }
            }
            return null;
        }

        public ColorItemInfo MoveDown() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return null;
            ReadOnlyCollection<ColorItemInfo> itemsInfos = GetRowItems(hotItem.Line + 1);
            ColorItemInfo info =
                itemsInfos.FirstOrDefault
                (x => x.Bounds.X == hotItem.Bounds.X);
            // When the row below has no item at the same X, this falls back to that row's
            // rightmost item; an empty or missing row gives null.
            if(info == null) return itemsInfos.LastOrDefault();
            return info;
        }

        public bool HasSelectedItem() {
            return Owner.ViewInfo.GetHotColorItem() != null;
        }

        public bool HotItemInTopRow() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return false;
            return hotItem.Line == 1;
        }

        public bool HotItemInLastRow() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return false;
            return hotItem.Line == GetBottomLine();
        }

        public ColorItemInfo MoveLeft() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return null;
            ReadOnlyCollection<ColorItemInfo> itemsInfos = GetRowItems(hotItem.Line);
            // Wraps around: on the first item, or when the hot item is not found in its row
            // (IndexOf gives -1), the rightmost item is returned.
            int hotPosition = itemsInfos.IndexOf(hotItem);
            if(hotPosition <= 0) return itemsInfos[itemsInfos.Count - 1];
            return itemsInfos[hotPosition - 1];
        }

        public ColorItemInfo MoveRight() {
            ColorItemInfo hotItem = Owner.ViewInfo.GetHotColorItem();
            if(hotItem == null) return null;
            ReadOnlyCollection<ColorItemInfo> itemsInfos = GetRowItems(hotItem.Line);
            int hotPosition = itemsInfos.IndexOf(hotItem);
            // Wraps around from the last item to the first.
            if(hotPosition == itemsInfos.Count - 1) return itemsInfos[0];
            return itemsInfos[hotPosition + 1];
        }

        protected int GetBottomLine() {
            // Starts at -1 so an empty grid reports -1, which GetBottomRowItems turns into null.
            int bottomLine = -1;
            foreach(ColorItemInfo info in Owner.ViewInfo.GetAllItems()) {
                if(info.Line > bottomLine) bottomLine = info.Line;
            }
            return bottomLine;
        }

        protected ReadOnlyCollection<ColorItemInfo> GetBottomRowItems() {
            int bottomLine = GetBottomLine();
            if(bottomLine < 0) return null;
            return GetRowItems(bottomLine);
        }

        protected ReadOnlyCollection<ColorItemInfo> GetRowItems(int line) {
            List<ColorItemInfo> res = new List<ColorItemInfo>();
            foreach(ColorItemInfo info in Owner.ViewInfo.GetAllItems()) {
                if(info.Line == line)
                    res.Add(info);
            }
            // Sorting by X gives the left-to-right order that MoveLeft, MoveRight and TopItem
            // index into.
            res.Sort((x, y) => x.Bounds.X.CompareTo(y.Bounds.X));
            return new ReadOnlyCollection<ColorItemInfo>(res);
        }

        public InnerColorPickControl Owner {
            get { return owner; }
        }
    }
}
