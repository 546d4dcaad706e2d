/*
 * Paints the filter control in a fixed order. It recalculates the model sizes, draws each node's
 * label and then its subtree depth-first, and adds connecting tree lines unless the visual
 * criteria style is on. It then has the owner refresh focus, hot tracking, editor position and
 * scrolling, and draws the focus rectangle, border and scroll square. Finally it runs the actions
 * queued in doAfterPaint and clears the queue. Sizes must come first because label bounds feed
 * both label painting and line geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Drawing;


namespace CYMENEX.XtraEditors.Filtering {
    #region FilterControlPainter
    public class FilterControlPainter : BaseControlPainter {
        readonly FilterControl owner;
        public FilterControlPainter(FilterControl owner) {
            this.owner = owner;
        }
        bool IsRightToLeft { get { return Owner.FilterViewInfo.RightToLeft; } }
        public FilterControl Owner { get { return owner; } }
        protected WinFilterTreeNodeModel Model { get { return Owner.Model; } }
        public override void Draw(ControlGraphicsInfoArgs info) {
            Owner.Model.CalcSizes(info);
            DrawNode(Owner.RootNode, info);
            // These owner updates run after the nodes are drawn, so they see the freshly
            // calculated layout.
            Owner.EnsureDelayedFocusAfterRebuild();
            Owner.UpdateHotTrackItem();
            Owner.RefreshEditorPosition();
            Owner.InvalidateScrollBarPosition();
            Owner.InvalidateHorzScroll();
            DrawFocusRectangle(info);
            DrawBorder(info, owner.FilterViewInfo);
            DrawScrollSquareRectangle(owner.ScrollSquareRectangle, info);
            // Each queued action runs once, on the next paint, and is then dropped by the Clear
            // below.
            foreach (Action action in owner.doAfterPaint) {
                action();
            }
            owner.doAfterPaint.Clear();
        }
        protected void DrawBorder(ControlGraphicsInfoArgs info, FilterControlViewInfo viewInfo) {
            BorderHelper.GetPainter(owner.BorderStyle, owner.LookAndFeel).DrawObject(new BorderObjectInfoArgs(info.Cache, viewInfo.PaintAppearance, viewInfo.Bounds, viewInfo.State));
        }
        protected void DrawNode(Node node, ControlGraphicsInfoArgs info) {
            DrawNodeLabel(node, info);
            DrawNodeChildren(node, info);
        }
        protected void DrawNodeChildren(Node node, ControlGraphicsInfoArgs info) {
            if (node == null) return;
            foreach (Node child in node.GetChildren()) {
                DrawNode(child, info);
            }
            // Lines for a node are drawn after its children, and only for nodes that have any.
            if (!Owner.IsVisualFilterCriteriaDisplayStyle()) {
                DrawTreeLines(node, info);
            }
        }
        protected virtual void DrawNodeLabel(Node node, ControlGraphicsInfoArgs info) {
            FilterControlLabelInfo label = Model[node];
            if (label == null) return;
            label.Paint(info);
        }
        protected virtual void DrawTreeLines(Node node, ControlGraphicsInfoArgs info) {
            IList<CYMENEX.Data.Filtering.Helpers.INode> children = node.GetChildren();
            if (children.Count == 0) return;
            FilterControlLabelInfo info1 = Model[node]; 
            int itemWidth = ((FilterLabelInfoTextViewInfo) info1.ViewInfo[0]).ItemBounds.Width;
            // Example: an item width of 40 and a LevelIndent of 30 give a treeOffset of min(20,
            // 15) = 15. In left-to-right layout x is ContentLocation.X + 15; right-to-left adds
            // itemWidth + treeOffset, which here is 55 more.
            int treeOffset = Math.Min(itemWidth / 2, Owner.LevelIndent / 2);
            int x = info1.ContentLocation.X + treeOffset + (IsRightToLeft ? itemWidth + treeOffset : 0);
            int y = info1.NodeBounds.Bottom;
            int length = 0;
            if (children.Count > 0) {
                // The vertical line runs from the parent's node bottom to the middle of the last
                // child's first text line.
                length = (Model[(Node)children[children.Count - 1]].ContentBounds.Top + Owner.FilterViewInfo.SingleLineHeight/2) - y;
            }
            info.Cache.FillRectangle(Owner.FilterViewInfo.LineBrush, new Rectangle(x, y, 1, length));
            foreach (Node child in children) {
                FilterControlLabelInfo info2 = Model[child];
                y = info2.ContentBounds.Top + Owner.FilterViewInfo.SingleLineHeight / 2;
                // In left-to-right layout each horizontal stub runs from x to the child's Left; in
                // right-to-left it runs from the child's content right edge to x, so the rectangle
                // starts at x minus its width.
                int tenthWidth = info2.Left - x;
                if (IsRightToLeft) tenthWidth = x - info2.ContentLocation.X - info2.ContentBounds.Width;
                info.Cache.FillRectangle(Owner.FilterViewInfo.LineBrush, new Rectangle(x - (IsRightToLeft ? tenthWidth : 0), y, tenthWidth, 1));
            }
        }
        public virtual void DrawFocusRectangle(ControlGraphicsInfoArgs info) {
            // No focus rectangle is drawn while an editor is active, in the visual style, or when
            // read-only, nor for value items shown as editors.
            if (Owner.ActiveEditor != null || Owner.IsVisualFilterCriteriaDisplayStyle() || Owner.ReadOnly) return;
            if (Owner.ShowEditors && (Owner.FocusedItemType == ElementType.ValueItem || Owner.FocusedItemType == ElementType.ValueItemAggreagate)) {
                return;
            }
            if (Owner.FocusedItem != null) {
                Rectangle rect = Owner.FocusedItem.ItemBounds;
                // The focused item's bounds grow by 2 pixels horizontally and 3 vertically, then
                // lose one pixel of width. The color is Control when the owner is unfocused and
                // WindowText when it is focused.
                rect.Inflate(2, 3);
                rect.Width--;
                Color color = Owner.FilterViewInfo.GetSystemColor(SystemColors.Control);
                if (Owner.Focused) {
                    color = Owner.FilterViewInfo.GetSystemColor(SystemColors.WindowText);
                }
                info.Cache.DrawFocusRectangle(rect, color, Color.Empty);
            }
        }
        public virtual void DrawScrollSquareRectangle(Rectangle rect, ControlGraphicsInfoArgs info) {
            // An empty rectangle means there is no scroll square to fill.
            if (rect.IsEmpty) return;
            info.ViewInfo.PaintAppearance.FillRectangle(info.Cache, rect);
        }
    }
    #endregion
}
