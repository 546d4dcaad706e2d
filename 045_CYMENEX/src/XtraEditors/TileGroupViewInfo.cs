/*
 * Holds the layout state of one tile group: its rectangle, its caption rectangle and the view
 * infos of its items, together with typed collections of item and group view infos. The
 * constructor links the group back to this object. It then fills Items from the cache of the
 * item's control, in the order that the calculator's matching layout group lists them. LayoutGroup
 * copies the calculated rectangles in. It either moves items that are already ready or lays the
 * others out, and MakeOffset later moves the group, its items and its caption together. Hit
 * testing, row breaks, row counts and neighbour lookups all walk Items in that layout order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Text;
using CYMENEX.Drawing.Text;
using CYMENEX.Utils.Drawing.Drawers;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraEditors {
	public class TileGroupViewInfo {
		private TileItemViewInfoCollection items;
		public TileGroupViewInfo(TileGroup group) : this(group, null) { }
		/// <summary>
		/// Group.GroupInfo points here before the items are built, and if the calculator has no
		/// layout group for this group, Items stays empty.
		/// </summary>
		public TileGroupViewInfo(TileGroup group, TileControlViewInfo controlInfo) {
			Group = group;
			Group.GroupInfo = this;
			ControlInfo = controlInfo;
			StringInfo = new StringInfo();
			CreateItems();
		}
		public TileGroup Group { get; private set; }
		public TileControlViewInfo ControlInfo { get; protected internal set; }
		public virtual bool ShouldDrawDragItemPlacement {
			get {
				// True only in design mode, while an item is being dragged over this group, when
				// the group is empty and the current drop target names it as the place to insert.
				return ControlInfo.DragItem != null && Group.Items.Count == 0 && Group.Control.IsDesignMode
					&& ControlInfo.DropInfo != null && ControlInfo.DropInfo.GroupInfo == this && ControlInfo.DropInfo.InsertIntoGroup;
			}
		}
		/// <summary>
		/// Uses the assigned ControlInfo and falls back to the control's own view info when it is
		/// null, as with the one-argument constructor. Returns the first calculator group whose
		/// Group is this group, or null.
		/// </summary>
		protected TileControlLayoutGroup GetLayoutGroup() {
			TileControlViewInfo info = ControlInfo != null ? ControlInfo : Group.Control.ViewInfo;
			foreach(TileControlLayoutGroup layoutGroup in info.Calculator.Groups) {
				if(layoutGroup != null && layoutGroup.Group == Group) return layoutGroup;
			}
			return null;
		}
		protected virtual void CreateItems() {
			TileControlLayoutGroup layoutGroup = GetLayoutGroup();
			if(layoutGroup == null) return;
			foreach(TileControlLayoutItem layoutItem in layoutGroup.Items) {
				// Both the layout item and the tile item are pointed at the cached view info, and
				// its appearance is cleared while it is not ready.
				TileItemViewInfo itemInfo = layoutItem.Item.Control.ViewInfo.GetItemFromCache(layoutItem.Item);
				layoutItem.ItemInfo = itemInfo;
				itemInfo.GroupInfo = this;
				itemInfo.Item.ItemInfo = itemInfo;
				if(!itemInfo.IsReady) itemInfo.ClearAppearance();
				Items.Add(itemInfo);
			}
		}
		/// <summary>
		/// Created lazily through the virtual CreateItemsCollection. The backing field stays null
		/// until first read, which GetHasVisibleItems and GetVisibleItemsCount check directly so
		/// that counting never creates it.
		/// </summary>
		public TileItemViewInfoCollection Items {
			get {
				if(items == null)
					items = CreateItemsCollection();
				return items;
			}
		}
		public virtual bool IsVisible {
			get {
				// A group with zero-size bounds and no items counts as visible. In every other
				// case visibility means that TotalBounds, which includes design inflation and the
				// caption, intersects the control's bounds.
				if(Bounds.Width == Bounds.Height && Bounds.Height == 0)
					if(Items.Count == 0) return true;
				return ControlInfo.Bounds.IntersectsWith(TotalBounds);
			}
		}
		/// <summary>
		/// Without an owner nothing is drawn. Design mode draws even empty groups, while at run
		/// time at least one item must be visible.
		/// </summary>
		public virtual bool CheckCanDraw() {
			ITileControl control = ControlInfo?.Owner;
			if(control == null) return false;
			if(control.IsDesignMode) return true;
			return GetHasVisibleItems();
		}
		bool GetHasVisibleItems() {
			if(items == null) return false;
			for(int i = 0; i < items.Count; i++)
				if(items[i].Item.Visible) return true;
			return false;
		}
		protected virtual TileItemViewInfoCollection CreateItemsCollection() { return new TileItemViewInfoCollection(this); }
		public Rectangle Bounds { get; internal set; }
		/// <summary>
		/// Grows the group by 4 pixels on each side, so 100x50 at (10,10) becomes 108x58 at (6,6).
		/// </summary>
		public virtual Rectangle DesignTimeBounds { get { return Rectangle.Inflate(Bounds, 4, 4); } }
		protected virtual Rectangle InteractionBounds { get { return TotalBounds; } }
		public virtual Rectangle HitTestBounds { get { return TotalBounds; } }
		/// <summary>
		/// Starts from Bounds, or DesignTimeBounds in design mode, and lets the control widen it to
		/// cover the caption when group text is shown.
		/// </summary>
		public Rectangle TotalBounds {
			get {
				Rectangle res = Bounds;
				if(Group != null && Group.Control != null && Group.Control.IsDesignMode)
					res = DesignTimeBounds;
				if(!ControlInfo.ShowGroupText) return res;
				return ControlInfo.CalcTotalGroupBounds(this, res);
			}
		}
		public Rectangle OuterBounds {
			get {
				Rectangle rect = Bounds;
				// Each side grows by half the indent between groups, using integer division, so an
				// indent of 15 adds 7 per side.
				rect.Inflate(ControlInfo.IndentBetweenGroups / 2, ControlInfo.IndentBetweenGroups / 2);
				return rect;
			}
		}
		public Point Origin {
			get { return new Point(Bounds.X + Bounds.Width / 2, Bounds.Y + Bounds.Height / 2); }
		}
		public StringInfo StringInfo { get; set; }
		public Size HtmlTextAvailableSize { get; set; }
		public Rectangle TextBounds { get; protected internal set; }
		protected virtual AppearanceObject GetAppearance() {
			return null;
		}
		/// <summary>
		/// Fills textBounds with the caption rectangle placed at start, or ending at start.X in
		/// right-to-left layouts. It returns start moved down by the caption height plus the
		/// caption-to-items indent, so items begin below the caption. With group text hidden,
		/// textBounds is empty and start is returned unchanged.
		/// </summary>
		protected internal virtual Point CalcTextBounds(Point start, ref Rectangle textBounds) {
			if(ControlInfo.ShowGroupText) {
				if(ControlInfo.AllowHtmlGroupText) {
					// The HTML caption is measured within HtmlTextAvailableSize. In right-to-left
					// layouts the rectangle takes that whole available width, not the measured
					// width, and its height comes from the measured string.
					StringInfo = ControlInfo.GetGroupHtmlStringInfo(Group.Text, new Rectangle(Point.Empty, HtmlTextAvailableSize), GetAppearance());
					Rectangle stringBounds = StringInfo.Bounds;
					if(ControlInfo.IsRightToLeft) {
						textBounds = new Rectangle(new Point(start.X - HtmlTextAvailableSize.Width, start.Y), new Size(HtmlTextAvailableSize.Width, stringBounds.Height));
					}
					else textBounds = new Rectangle(start, stringBounds.Size);
					// The step down uses the fixed GroupTextHeight, not the measured HTML height.
					start.Y += ControlInfo.GroupTextHeight + ControlInfo.GroupTextToItemsIndent;
					StringInfo.SetLocation(textBounds.Location);
				}
				else {
					// Plain text uses the width measured with the group-text appearance and the
					// fixed GroupTextHeight.
					Size size = new Size(ControlInfo.AppearanceGroupText.CalcTextSize(ControlInfo.GInfo.Cache,
						Group.Text, 0).ToSize().Width, ControlInfo.GroupTextHeight);
					if(ControlInfo.IsRightToLeft) {
						textBounds = new Rectangle(new Point(start.X - size.Width, start.Y), size);
					}
					else textBounds = new Rectangle(start, size);
					start.Y += ControlInfo.GroupTextHeight + ControlInfo.GroupTextToItemsIndent;
				}
			}
			else textBounds = Rectangle.Empty;
			return start;
		}
		/// <summary>
		/// In design mode the entry just before is returned whatever its visibility, while at run
		/// time hidden items are skipped. An item missing from the list (index -1) gives null in
		/// both branches.
		/// </summary>
		protected TileItemViewInfo GetPrevItem(TileItemViewInfo current) {
			int index = Items.IndexOf(current);
			if(Group.Control.IsDesignMode) {
				if(index <= 0) return null;
				return Items[index - 1];
			}
			for(int i = index - 1; i >= 0; i--) {
				if(Items[i].Item.Visible) return Items[i];
			}
			return null;
		}
		/// <summary>
		/// Takes no account of visibility and returns null for the last entry or an item that is
		/// not in the list.
		/// </summary>
		protected TileItemViewInfo GetNextItem(TileItemViewInfo current) {
			int index = Items.IndexOf(current);
			if(index < 0 || index + 1 >= Items.Count) return null;
			return Items[index + 1];
		}
		protected virtual bool ShouldStartNewRow(TileGroupLayoutInfo info, TileItemViewInfo itemInfo) {
			if(ControlInfo.IsVertical) return ShouldStartNewRowVertical(info, itemInfo);
			return ShouldStartNewRowHorizontal(info, itemInfo);
		}
		/// <summary>
		/// With ColumnCount 0, wrapping is by width. For example, a previous right edge of 300, an
		/// indent of 10 and a width of 100 give 410, which passes a content right edge of 400, so a
		/// new row starts. The first item never breaks.
		/// </summary>
		protected virtual bool ShouldStartNewRowVertical(TileGroupLayoutInfo info, TileItemViewInfo itemInfo) {
			if(ControlInfo.Owner.Properties.ColumnCount == 0) {
				TileItemViewInfo prev = GetPrevItem(itemInfo);
				if(prev != null) {
					return prev.Bounds.Right + ControlInfo.IndentBetweenItems + itemInfo.Bounds.Width > ControlInfo.ContentBounds.Right;
				}
				return false;
			}
			// With a fixed column count a large item takes two columns. With 4 columns and 3
			// filled, a large item (3+2>4) breaks the row and a normal one (3+1=4) does not.
			int filledColumnCount = CalcFilledColumnCount(info.ItemPosition.Row, itemInfo);
			int columnCount = ControlInfo.IsLargeItem(itemInfo.Item) ? 2 : 1;
			return filledColumnCount + columnCount > ControlInfo.Owner.Properties.ColumnCount;
		}
		/// <summary>
		/// Walks back from the item over consecutive entries in the same row, adding 2 for each
		/// large item and 1 for any other, and stops at the first entry of another row. For an item
		/// missing from the list the loop starts at -2 and returns 0.
		/// </summary>
		protected virtual int CalcFilledColumnCount(int row, TileItemViewInfo itemInfo) {
			int res = 0;
			for(int i = Items.IndexOf(itemInfo) - 1; i >= 0; i--) {
				if(Items[i].Position.Row != row) break;
				res += ControlInfo.IsLargeItem(Items[i].Item) ? 2 : 1;
			}
			return res;
		}
		/// <summary>
		/// The horizontal layout has two sub-columns. A new row starts at column 2, when a large
		/// item would start at column 1, or right after a large item.
		/// </summary>
		protected virtual bool ShouldStartNewRowHorizontal(TileGroupLayoutInfo info, TileItemViewInfo itemInfo) {
			TileItemViewInfo prev = GetPrevItem(itemInfo);
			if(info.ItemPosition.Column == 2) return true;
			if(info.ItemPosition.Column == 1 && ControlInfo.IsLargeItem(itemInfo.Item)) return true;
			if(prev != null && ControlInfo.IsLargeItem(prev.Item)) return true;
			return false;
		}
		/// <summary>
		/// Only a row break can open a new group column, and none does while both this row and the
		/// previous item's row count are zero or less. For example, row 2 with a RowCount of 1
		/// reaches min(4, 3) = 3 and starts a new column.
		/// </summary>
		protected virtual bool ShouldStartNewGroupColumn(TileGroupLayoutInfo info, TileItemViewInfo itemInfo) {
			if(!ShouldStartNewRow(info, itemInfo)) return false;
			int prevRow = GetPrevItem(itemInfo) != null ? GetPrevItem(itemInfo).RowCount : 0;
			int itemRow = info.ItemPosition.Row;
			if(itemRow <= 0 && prevRow <= 0) return false;
			return itemRow + itemInfo.RowCount >=
				System.Math.Min(ControlInfo.Owner.Properties.RowCount, ControlInfo.AvailableRowCount);

		}
		/// <summary>
		/// A hit on the caption ends the search. Points outside InteractionBounds skip the items,
		/// and the first processed item whose drop bounds (while dragging) or plain bounds contain
		/// the point wins, before the drop-down hook runs.
		/// </summary>
		protected internal virtual void CalcHitInfo(TileControlHitInfo hitInfo) {
			if(hitInfo.ContainsSet(TextBounds, TileControlHitTest.GroupCaption)) return;
			if(!InteractionBounds.Contains(hitInfo.HitPoint)) return;
			foreach(TileItemViewInfo itemInfo in Items) {
				if(!itemInfo.ShouldProcessItem) continue;
				Rectangle rect = hitInfo.CheckDropBounds ? itemInfo.DropBounds : itemInfo.Bounds;
				if(hitInfo.ContainsSet(rect, TileControlHitTest.Item)) {
					hitInfo.ItemInfo = itemInfo;
					CalcDropDownHitInfo(itemInfo, hitInfo);
					break;
				}
			}
		}
		/// <summary>
		/// Empty hook that subclasses can override.
		/// </summary>
		protected internal virtual void CalcDropDownHitInfo(TileItemViewInfo itemInfo, TileControlHitInfo hitInfo) {
		}
		protected virtual void MakeTextBoundsOffset(int deltaX, int deltaY) {
			TextBounds = new Rectangle(
				TextBounds.X + deltaX,
				TextBounds.Y + deltaY,
				TextBounds.Width, TextBounds.Height);
			// HTML text keeps its own location, so it is moved along with TextBounds.
			if(ControlInfo.AllowHtmlGroupText) {
				Point location = StringInfo.Bounds.Location + new System.Drawing.Size(deltaX, deltaY);
				StringInfo.SetLocation(location);
			}
		}
		/// <summary>
		/// Bounds, the processed items and the caption all move by the same delta, while skipped
		/// items keep their old positions.
		/// </summary>
		protected internal virtual void MakeOffset(int deltaX, int deltaY) {
			Bounds = new Rectangle(
				Bounds.X + deltaX,
				Bounds.Y + deltaY,
				Bounds.Width, Bounds.Height);
			foreach(TileItemViewInfo itemInfo in Items) {
				if(itemInfo.ShouldProcessItem) itemInfo.MakeOffset(deltaX, deltaY);
			}
			MakeTextBoundsOffset(deltaX, deltaY);
		}
		/// <summary>
		/// Feeds each processed item's space value and row count into a helper set up with the
		/// owner's orientation and column count, and the helper's RowCount is the result.
		/// </summary>
		protected internal virtual int CalcBestRowCount() {
			TileGroupRowCountHelper helper = new TileGroupRowCountHelper(Group.Groups.Owner.Properties.Orientation, Group.Groups.Owner.Properties.ColumnCount);
			foreach(TileItemViewInfo itemInfo in Items) {
				if(!itemInfo.ShouldProcessItem)
					continue;
				float fSpaceValue = TileGroupRowCountHelper.GetSpaceValue(itemInfo);
				helper.Add(fSpaceValue, itemInfo.RowCount);
			}
			return helper.RowCount;
		}
		/// <summary>
		/// Clips the caption to the group width, or in vertical orientation to the space left up to
		/// the content edge. It does nothing when TextBounds is empty or ControlInfo is null.
		/// </summary>
		protected internal virtual void UpdateTextWidth() {
			Size textSize = TextBounds.Size;
			if(textSize.IsEmpty || ControlInfo == null) return;
			if(ControlInfo.IsRightToLeft) {
				int contentWidth = Bounds.Width;
				if(ControlInfo.Owner != null
					&& ControlInfo.Owner.Properties.Orientation == System.Windows.Forms.Orientation.Vertical) {
					contentWidth = ControlInfo.ContentBounds.Width - (ControlInfo.ContentBounds.Right - TextBounds.Right);
				}
				// Right-to-left keeps the right edge fixed: cutting a width of 200 to 150 moves X
				// right by 50.
				int newWidth = System.Math.Min(TextBounds.Width, contentWidth);
				int deltaWidth = TextBounds.Width - newWidth;
				TextBounds = new Rectangle(TextBounds.X + deltaWidth, TextBounds.Y, newWidth, TextBounds.Height);
			}
			else {
				int contentWidth = Bounds.Width;
				if(ControlInfo.Owner != null
					&& ControlInfo.Owner.Properties.Orientation == System.Windows.Forms.Orientation.Vertical) {
					contentWidth = ControlInfo.ContentBounds.Right - TextBounds.X;
				}
				TextBounds = new Rectangle(TextBounds.X, TextBounds.Y, System.Math.Min(TextBounds.Width, contentWidth), TextBounds.Height);
			}
		}
		/// <summary>
		/// Copies the group and caption rectangles from the calculator's result. Each item gets a
		/// cloned position, and ready items are only moved by the difference between their layout
		/// and current locations, while the others are laid out into the target bounds.
		/// </summary>
		public virtual void LayoutGroup(TileControlLayoutCalculator calculator, TileControlLayoutGroup group) {
			Bounds = group.Bounds;
			TextBounds = group.TextBounds;
			foreach(TileControlLayoutItem item in group.Items) {
				item.ItemInfo.Position = item.Position.Clone();
				if(item.ItemInfo.IsReady) {
					item.ItemInfo.MakeOffset(item.Bounds.X - item.ItemInfo.Bounds.X, item.Bounds.Y - item.ItemInfo.Bounds.Y);
				}
				else item.ItemInfo.LayoutItem(item.Bounds);
			}
		}
		public virtual bool CanDrawCaption {
			get {
				// In design mode the caption depends only on ShowGroupText, while at run time the
				// group bounds must also be non-empty.
				if(ControlInfo.Owner.IsDesignMode) return ControlInfo.ShowGroupText;
				return ControlInfo.ShowGroupText && !Bounds.Size.IsEmpty;
			}
		}
		protected internal void OnVisibilityChanged() {
			ResetItemsHover();
		}
		/// <summary>
		/// Called when visibility changes, so that no item keeps a stale hover state.
		/// </summary>
		void ResetItemsHover() {
			if(Items.Count < 1) return;
			foreach(TileItemViewInfo item in Items) {
				item.ResetHover();
			}
		}
		/// <summary>
		/// Returns 0 without creating the collection when it was never read.
		/// </summary>
		protected internal virtual int GetVisibleItemsCount() {
			int visibleItemsCount = 0;
			if(items == null) return visibleItemsCount;
			foreach(TileItemViewInfo item in Items)
				if(item.Item.Visible) visibleItemsCount++;
			return visibleItemsCount;
		}
	}
	/// <summary>
	/// Typed wrapper over CollectionBase. The neighbour lookups assume that entries are ordered row
	/// by row, with sub-column 0 before sub-column 1.
	/// </summary>
	public class TileItemViewInfoCollection : System.Collections.CollectionBase {
		public TileItemViewInfoCollection(TileGroupViewInfo groupInfo) { GroupInfo = groupInfo; }
		public TileGroupViewInfo GroupInfo { get; private set; }
		public int Add(TileItemViewInfo item) { return List.Add(item); }
		public void Insert(int index, TileItemViewInfo item) { List.Insert(index, item); }
		public void Remove(TileItemViewInfo item) { List.Remove(item); }
		public int IndexOf(TileItemViewInfo item) { return List.IndexOf(item); }
		public void Contains(TileItemViewInfo item) { List.Contains(item); }
		public TileItemViewInfo this[int index] {
			get { return (TileItemViewInfo)List[index]; }
			set { List[index] = value; }
		}
		/// <summary>
		/// Returns the previous entry unless the item is in column 0 or is large and spans both
		/// columns.
		/// </summary>
		public TileItemViewInfo GetItemFromLeft(TileItemViewInfo item) {
			if(item.Position.Column == 0 || item.IsLarge) return null;
			int index = IndexOf(item);
			return this[index - 1];
		}
		/// <summary>
		/// With A(r0,c0), B(r0,c1), C(r1,c0) and D(r1,c1), looking up from D with subColumn 0 steps
		/// to C (same row), then B (column 1 &gt; 0), then A.
		/// </summary>
		public TileItemViewInfo GetItemFromTop(TileItemViewInfo item, int subColumn) {
			if(item.Position.Row == 0) return null;
			int index = IndexOf(item) - 1;
			if(item.Position.Row == this[index].Position.Row) index--;
			if(this[index].Position.Column > subColumn) index--;
			if(index < 0) return null;
			return this[index];
		}
		/// <summary>
		/// From A with subColumn 1, this steps to B (same row), then C (column 0 &lt; 1), then D.
		/// </summary>
		public TileItemViewInfo GetItemFromBottom(TileItemViewInfo item, int subColumn) {
			int index = IndexOf(item) + 1;
			if(index >= Count) return null;
			if(this[index].Position.Row == item.Position.Row) index++;
			if(index >= Count) return null;
			if(this[index].Position.Column < subColumn) index++;
			if(index >= Count) return null;
			return this[index];
		}
		/// <summary>
		/// Only a non-large item in column 0 has a right neighbour, and only when the next entry is
		/// in column 1.
		/// </summary>
		public TileItemViewInfo GetItemFromRight(TileItemViewInfo item) {
			if(item.IsLarge || item.Position.Column == 1) return null;
			int index = IndexOf(item) + 1;
			if(index >= Count || this[index].Position.Column != 1) return null;
			return this[index];
		}
		/// <summary>
		/// Linear search that needs the row, group column and sub-column all to match.
		/// </summary>
		public TileItemViewInfo GetItem(int row, int column, int subColumn) {
			foreach(TileItemViewInfo item in this) {
				if(item.Position.Row == row && item.Position.GroupColumn == column && item.Position.Column == subColumn)
					return item;
			}
			return null;
		}
		/// <summary>
		/// Returns the first item in list order whose bounds contain the point.
		/// </summary>
		public virtual TileItemViewInfo GetItemByPoint(Point pt) {
			foreach(TileItemViewInfo item in this) {
				if(item.Bounds.Contains(pt)) return item;
			}
			return null;
		}
	}

	/// <summary>
	/// Also implements the generic IEnumerable, whose enumerator casts each stored element.
	/// </summary>
	public class TileGroupViewInfoCollection : System.Collections.CollectionBase, System.Collections.Generic.IEnumerable<TileGroupViewInfo> {
		public TileGroupViewInfoCollection(TileControlViewInfo controlViewInfo) {
			this.ViewInfo = controlViewInfo;
		}
		public TileControlViewInfo ViewInfo { get; private set; }
		public int Add(TileGroupViewInfo group) { return List.Add(group); }
		public void Insert(int index, TileGroupViewInfo group) { List.Insert(index, group); }
		public void Remove(TileGroupViewInfo group) { List.Remove(group); }
		public int IndexOf(TileGroupViewInfo group) { return List.IndexOf(group); }
		public bool Contains(TileGroupViewInfo group) { return List.Contains(group); }
		public TileGroupViewInfo this[int index] {
			get { return (TileGroupViewInfo)List[index]; }
			set { List[index] = value; }
		}
		IEnumerator<TileGroupViewInfo> IEnumerable<TileGroupViewInfo>.GetEnumerator() {
			foreach (var item in base.List) {
				yield return (TileGroupViewInfo)item;
			}
		}
	}
}
