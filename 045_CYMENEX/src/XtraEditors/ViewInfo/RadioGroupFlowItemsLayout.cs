/*
 * Lays out radio group items in wrapping rows, like text flow. Calculate measures each item's best
 * size, adds it to the view info, and starts a new line when the next item would pass the items
 * rectangle's width. CalculateLine then places each finished line's items, clips their widths,
 * lets the painter measure caption and glyph, and applies center or far alignment. CalcContentSize
 * either runs a trial layout within the item's maximum size or sums every item into one row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CYMENEX.Data.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Localization;
using System.Collections;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo {
	public class RadioGroupFlowItemsLayout: RadioGroupItemsLayoutBase {
		public RadioGroupFlowItemsLayout(RadioGroupViewInfo viewInfo) : base(viewInfo) { 
		}
		/// <summary>
		/// At least 4 pixels, otherwise twice the content indent.
		/// </summary>
		protected virtual int HorzItemIndent { get { return Math.Max(4, ViewInfo.HorzContentIndent * 2); } } 
		protected virtual int HorzIndentBetweenItems { 
			get { 
				// A positive configured spacing overrides the default indent; zero or negative
				// falls back to it.
				if(ViewInfo.FlowLayoutItemHorzIndent > 0) return ViewInfo.FlowLayoutItemHorzIndent;
				return HorzItemIndent; 
			} 
		} 
		protected virtual int VertIndentBetweenItems { 
			get {
				if(ViewInfo.FlowLayoutItemVertIndent > 0) return ViewInfo.FlowLayoutItemVertIndent;
				return VertItemIndent;
			} 
		} 
		protected virtual int VertItemIndent { get { return Math.Max(4, ViewInfo.VertContentIndent * 2); } } 
		public override void Calculate() {
			ViewInfo.GInfo.AddGraphics(null, this.ViewInfo.OwnerControl?.ScaleDPI);
			try {
				int start = 0;
				// An items rectangle starting at the very top or left edge gets a default indent,
				// otherwise its existing offset from the content rectangle is used.
				int y = ViewInfo.ItemsRect.Top + (ViewInfo.ItemsRect.Top == 0 ? VertItemIndent : 0);
				Size size = Size.Empty;
				int horzIndent = ViewInfo.ItemsRect.Left == 0 ? HorzItemIndent : ViewInfo.ItemsRect.Left - ViewInfo.ContentRect.Left;
				size.Width += horzIndent;
				for(int i = 0; i < Item.Items.Count; i++) {
					RadioGroupItemViewInfo info = ViewInfo.CreateItemInfo(Item.Items[i]);
					if(ViewInfo.SelectedIndex == i) {
						info.CheckState = CheckState.Checked;
						info.Focused = ViewInfo.Focused;
					}
					Size minSize = ViewInfo.GetItemBestSize(Item.Items[i]);
					info.Bounds = new Rectangle(Point.Empty, minSize);
					// The first item never wraps, so an item wider than the area stays on the
					// first line.
					if(i != 0) {
						if(size.Width + minSize.Width > ViewInfo.ItemsRect.Width) { 
							// The line ending before item i is laid out, and the current item
							// opens the next line with the indent and spacing counted in its
							// width.
							CalculateLine(y, size.Height, start, i);
							y += size.Height + VertIndentBetweenItems;
							size = minSize;
							size.Width += horzIndent + HorzIndentBetweenItems;
							start = i;
							// Items are added in order because CalculateLine reads ItemsInfo by
							// item index.
							ViewInfo.ItemsInfo.Add(info);
							continue;
						}
					}
					size.Width += minSize.Width + HorzIndentBetweenItems;
					size.Height = Math.Max(minSize.Height, size.Height);
					ViewInfo.ItemsInfo.Add(info);
				}
				// The last, still open line is laid out after the loop.
				if(start < Item.Items.Count)
					CalculateLine(y, size.Height, start, Item.Items.Count);
			} finally {
				ViewInfo.GInfo.ReleaseGraphics();
			}
		}
		protected virtual void CalculateLine(int y, int height, int start, int end) {
			int itemTotalIndent = ViewInfo.ItemsRect.Left == 0 ? HorzItemIndent : 0;
			// Right to left starts at the right edge and moves x left by each item's width before
			// placing it.
			int x = ViewInfo.RightToLeft ? ViewInfo.ItemsRect.Right - itemTotalIndent : ViewInfo.ItemsRect.Left + itemTotalIndent;
			int xCurrent = x;
			int xEnd = xCurrent;
			ArrayList items = ViewInfo.ItemsInfo;
			for(int i = start; i < end; i++) {
				RadioGroupItemViewInfo info = items[i] as RadioGroupItemViewInfo;
				if(info == null) continue;
				int itemWidth = info.Bounds.Width;
				if(ViewInfo.RightToLeft) {
					x -= itemWidth;
					// Item widths are clipped to the space left inside the items rectangle; all
					// items on a line share the line height.
					itemWidth = Math.Min(itemWidth, x + itemWidth - ViewInfo.ItemsRect.X);
				} else itemWidth = Math.Min(itemWidth, ViewInfo.ItemsRect.Right - x);
				info.Bounds = new Rectangle(x, y, itemWidth, height);
				info.Graphics = ViewInfo.GInfo.Graphics;
				ViewInfo.RadioPainter.CalcObjectBounds(info);
				info.Graphics = null;
				ViewInfo.UpdateItemState(info, i);
				if(ViewInfo.RightToLeft) x -= HorzIndentBetweenItems;
				else x += itemWidth + HorzIndentBetweenItems;
				xEnd = x;
			}
			// The measured line width includes the spacing after the last item.
			ApplyAlignment(ViewInfo.ItemHorzAlignment, Math.Abs(xEnd - xCurrent), start, end);
		}
		private void ApplyAlignment(RadioItemHorzAlignment align, int lineWidth, int start, int end) {
			// Near alignment keeps the items where CalculateLine placed them.
			if(align != RadioItemHorzAlignment.Center && align != RadioItemHorzAlignment.Far) return;
			lineWidth -= HorzItemIndent;
			int delta = ViewInfo.ItemsRect.Width - lineWidth;
			if(align == RadioItemHorzAlignment.Center) delta /= 2;
			if(delta > 0) {
				if(ViewInfo.RightToLeft)
					MakeOffset(-delta, 0, start, end);
				else MakeOffset(delta, 0, start, end);
			}
		}
		public override Size CalcContentSize(Graphics g) {
			Size size = CalcContentSizeCore(g);
			return new Size(size.Width + ViewInfo.Padding.Horizontal, size.Height + ViewInfo.Padding.Vertical);
		}
		protected virtual Size CalcContentSizeCore(Graphics g) {
			Size size = Size.Empty;
			int maxWidth = 0, maxHeight = 0;
			// MaxWidth and MaxHeight come from the item read as ISupportAutoHeight.
			if(Item != null) {
				maxWidth = ((CYMENEX.XtraEditors.Repository.ISupportAutoHeight)Item).MaxWidth;
				maxHeight = ((CYMENEX.XtraEditors.Repository.ISupportAutoHeight)Item).MaxHeight;
			}
			if(maxWidth > 0 && maxHeight > 0) {
				// The trial layout replaces ItemsInfo and Bounds on the shared view info, so the
				// previous layout is lost.
				ViewInfo.ItemsInfo.Clear();
				ViewInfo.Bounds = new Rectangle(Point.Empty, new Size(maxWidth, maxHeight));
				ViewInfo.CalcRectsCore();
				foreach(RadioGroupItemViewInfo info in ViewInfo.ItemsInfo) {
					size.Width = Math.Max(size.Width, info.Bounds.Right);
					size.Height = Math.Max(size.Height, info.Bounds.Bottom);
				}
				if(size != Size.Empty) {
					// The farthest item edges are widened by the margin between the items
					// rectangle and the outer bounds, less the focus frame on both sides when it
					// is drawn, then capped by the maximum size.
					size.Width += ViewInfo.Bounds.Right - ViewInfo.ItemsRect.Right;
					size.Height += ViewInfo.Bounds.Bottom - ViewInfo.ItemsRect.Bottom;
					if(ViewInfo.AllowDrawFocusRect) {
						size.Width -= ViewInfo.FocusRectThin * 2;
						size.Height -= ViewInfo.FocusRectThin * 2;
					}
				}
				size.Width = Math.Min(size.Width, maxWidth);
				size.Height = Math.Min(size.Height, maxHeight);
			} else {
				// Without a maximum size everything is measured as one row, each item adding its
				// best width plus horizontal padding.
				foreach(CYMENEX.XtraEditors.Controls.RadioGroupItem info in Item.Items) {
					Size siz2 = ViewInfo.GetItemBestSize(info);
					size.Height = Math.Max(size.Height, siz2.Height);
					size.Width += siz2.Width + ViewInfo.Padding.Horizontal;
				}
			}
			return size;
		}
		public override int GetItemsPerColumn() {
			// Every item counts as one column for callers asking for the column size.
			return Item.Items.Count;
		}
	}
}
