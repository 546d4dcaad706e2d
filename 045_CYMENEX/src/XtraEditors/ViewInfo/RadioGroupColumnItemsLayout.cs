/*
 * Lays out radio group items in a grid of columns that fills each column top to bottom before
 * starting the next. Calculate first derives Columns and ItemsPerColumn from the configured column
 * count or from how many minimum-height rows fit. It then builds one item view info per item
 * inside an acquired graphics context, and can narrow columns to their content afterwards.
 * CalcContentSize reports the preferred size from the largest item times the grid dimensions, plus
 * padding.
 */
using CYMENEX.Utils.Layout;
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Data.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Localization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using System.Windows.Forms.Automation;
#endregion
namespace CYMENEX.XtraEditors.ViewInfo {
	public class RadioGroupColumnItemsLayout: RadioGroupItemsLayoutBase {
		public RadioGroupColumnItemsLayout(RadioGroupViewInfo viewInfo): base(viewInfo) {
			// Stays -1 until CalcColumnsParams runs, so GetItemsPerColumn returns -1 before the
			// first Calculate.
			ItemsPerColumn = -1;
			Columns = 1;
		}
		public int ItemsPerColumn { get; private set; }
		public int Columns { get; private set; }
		/// <summary>
		/// Order matters: item bounds in CalcItemsInfo depend on Columns and ItemsPerColumn set by
		/// CalcColumnsParams.
		/// </summary>
		public override void Calculate() {
			CalcColumnsParams();
			CalcItemsInfo();
		}
		protected void CalcColumnsParams() {
			// An explicit column count is capped by the item count; with no items this gives 0,
			// which the check below turns into 1.
			if(Item.Columns > 0) {
				Columns = Math.Min(Item.Columns, Item.Items.Count);
			} else {
				// With no explicit count, Columns is the ceiling of items over rows that fit; e.g.
				// height 100 and row 20 give maxItems 5, so 7 items need 2 columns.
				int maxItems = ViewInfo.ItemsRect.Height / ViewInfo.MinItemHeight;
				// No full row fits, so every item goes side by side in one row; with no items this
				// returns with Columns 0.
				if(maxItems == 0) {
					Columns = Item.Items.Count;
					ItemsPerColumn = 1;
					return;
				}
				Columns = Item.Items.Count / maxItems;
				if(Columns * maxItems < Item.Items.Count) Columns ++;
			}
			if(Columns == 0) Columns = 1;
			if(AutoSizeRows) {
				ItemsPerColumn = Math.Min(Math.Max(1, Item.Items.Count), ViewInfo.ItemsRect.Height / ViewInfo.MinItemHeight);
			} else {
				// Ceiling division; e.g. 7 items in 2 columns gives (7 + 1) / 2 = 4 per column.
				ItemsPerColumn = (Item.Items.Count + Columns - 1) / Columns;
			}
		}
		/// <summary>
		/// The finally releases the graphics even when layout throws, keeping AddGraphics and
		/// ReleaseGraphics paired.
		/// </summary>
		protected virtual void CalcItemsInfo() {
			ViewInfo.GInfo.AddGraphics(null, this.ViewInfo.OwnerControl?.ScaleDPI);
			try {
				CalcItemsInfoCore();
				if(AutoSizeColumns) ApplyColumnsAutoSize();
			} finally {
				ViewInfo.GInfo.ReleaseGraphics();
			}
		}
		protected virtual void ApplyColumnsAutoSize() {
			if(ItemsPerColumn == 0) return;
			// Integer division plus one gives at least as many slots as there are columns.
			int[] widths = new int[ViewInfo.ItemsInfo.Count / ItemsPerColumn + 1];
			for(int i = 0; i < widths.Length; i++) widths[i] = 0;
			for(int i = 0; i < ViewInfo.ItemsInfo.Count; i++) {
				RadioGroupItemViewInfo item = (RadioGroupItemViewInfo)ViewInfo.ItemsInfo[i];
				int itemSize;
				// An item's needed width runs from its outer edge to the farthest glyph or caption
				// edge, plus ColumnIndent; each column takes its widest item.
				if(ViewInfo.RightToLeft) itemSize = (item.Bounds.Right - Math.Min(item.CaptionRect.Left, item.GlyphRect.Left)) + ColumnIndent;
				else itemSize = (Math.Max(item.CaptionRect.Right, item.GlyphRect.Right) - item.Bounds.X) + ColumnIndent;
				int col = i / ItemsPerColumn;
				widths[col] = Math.Max(widths[col], itemSize);
			}
			int currentCol = 0;
			int x = ViewInfo.RightToLeft ? ViewInfo.ItemsRect.Right : ViewInfo.ItemsRect.Left;
			// The second pass moves a running x by each finished column's width, then shifts each
			// item's bounds, caption and glyph by the same offset so their relative placement is
			// kept.
			for(int i = 0; i < ViewInfo.ItemsInfo.Count; i++) {
				RadioGroupItemViewInfo item = (RadioGroupItemViewInfo)ViewInfo.ItemsInfo[i];
				int col = i / ItemsPerColumn;
				if(col != currentCol) {
					if(ViewInfo.RightToLeft) x -= widths[currentCol];
					else x += widths[currentCol];
					currentCol = col;
				}
				int offset = ViewInfo.RightToLeft ? -(item.Bounds.Right - x) : x - item.Bounds.Left;
				int left = ViewInfo.RightToLeft ? x - widths[col] : x;
				item.Bounds = new Rectangle(left, item.Bounds.Y, widths[col], item.Bounds.Height);
				item.CaptionRect = new Rectangle(item.CaptionRect.X + offset, item.CaptionRect.Y, item.CaptionRect.Width, item.CaptionRect.Height);
				item.GlyphRect = new Rectangle(item.GlyphRect.X + offset, item.GlyphRect.Y, item.GlyphRect.Width, item.GlyphRect.Height);
			}
		}
		protected virtual void CalcItemsInfoCore() {
			int ixItem = 0;
			int i = 0;
			int x = 0;
			for(; i < Item.Items.Count; i++) {
				RadioGroupItemViewInfo info = ViewInfo.CreateItemInfo(Item.Items[i]);
				// x counts columns here and moves on after every ItemsPerColumn items.
				info.ColumnIndex = x;
				if(ViewInfo.SelectedIndex == i) {
					info.CheckState = CheckState.Checked;
					info.Focused = ViewInfo.Focused;
				}
				// The painter measures caption and glyph with the shared graphics, which is
				// detached again once measuring is done.
				info.Graphics = ViewInfo.GInfo.Graphics;
				info.Bounds = GetItemBounds(i);
				ViewInfo.RadioPainter.CalcObjectBounds(info);
				info.Graphics = null;
				ViewInfo.UpdateItemState(info, i);
				ViewInfo.ItemsInfo.Add(info);
				if(++ixItem == ItemsPerColumn) {
					x ++;
					ixItem = 0;
				}
			}
		}
		protected bool AutoSizeRows { get { return ViewInfo.AutoSizeRows; } }
		protected bool AutoSizeColumns { get { return ViewInfo.AutoSizeColumns; } }
		protected int ColumnIndent { get { return ViewInfo.ColumnIndent; } }
		protected virtual Rectangle GetItemBounds(int itemIndex) {
			if(ItemsPerColumn == 0) return Rectangle.Empty;
			// Despite the names, y is the column index and x the row within the column.
			int y = itemIndex / ItemsPerColumn;
			int x = itemIndex - (y * ItemsPerColumn);
			Rectangle cr = ViewInfo.ItemsRect;
			int lft;
			if(ViewInfo.RightToLeft) {
				lft = cr.Right - ((y + 1) * (cr.Width / Columns));
				if(AutoSizeColumns) lft -= (cr.Width / Columns) - cr.Width;
			} else {
				lft = cr.Left + (y * (cr.Width / Columns));
			}
			// With auto-sized columns each item starts full width and ApplyColumnsAutoSize narrows
			// it afterwards.
			int width = AutoSizeColumns ? cr.Width : cr.Width / Columns;
			if(AutoSizeRows) {
				int top = cr.Top + (x * ViewInfo.MinItemHeight);
				return new Rectangle(lft, top, width, ViewInfo.MinItemHeight);
			}
			int itemTop = cr.Top + (x * (cr.Height / ItemsPerColumn));
			Rectangle rect = new Rectangle(lft, itemTop, width, cr.Height / ItemsPerColumn);
			// A row slot taller than the minimum item height centers the item in it; e.g. slot 25
			// and minimum 19 move Y down 3 and set height 19.
			if(rect.Height > ViewInfo.MinItemHeight) {
				rect.Y += (rect.Height - ViewInfo.MinItemHeight) / 2;
				rect.Height = ViewInfo.MinItemHeight;
			}
			return rect;
		}
		public override Size CalcContentSize(Graphics g) {
			// A column count that differs from the configured one makes the view info recalculate
			// before measuring.
			if(Columns != Item.Columns) ViewInfo.CalcViewInfo(g);
			Size size;
			if(Columns == 0 || Columns == 1 || ViewInfo.InplaceType != InplaceType.Standalone) {
				size = CalcContentSizeSingleColumn(g);
			} else {
				size = CalcContentSizeMultipleColums(g);
			}
			return new Size(size.Width + ViewInfo.Padding.Horizontal, size.Height + ViewInfo.Padding.Vertical);
		}
		protected virtual Size CalcContentSizeMultipleColums(Graphics g) {
			Size size = Size.Empty;
			Size maxItemSize = Size.Empty;
			maxItemSize = ViewInfo.CalcMaxItemSize();
			return new Size(maxItemSize.Width * Columns, maxItemSize.Height * ItemsPerColumn);
		}
		protected virtual Size CalcContentSizeSingleColumn(Graphics g) {
			Size maxSize = ViewInfo.CalcMaxItemSize();
			if(ViewInfo.InplaceType == InplaceType.Standalone) {
				// Standalone editors stack items vertically, so the height is multiplied; in-place
				// editors line items up in a row, so the width is.
				maxSize.Height = maxSize.Height * Item.Items.Count;
			} else {
				maxSize.Width = maxSize.Width * Item.Items.Count;
			}
			return maxSize;
		}
		public override int GetItemsPerColumn() {
			return ItemsPerColumn;
		}
	}
}
