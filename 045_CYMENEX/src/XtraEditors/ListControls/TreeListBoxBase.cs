/*
 * A checked list box that shows its items as a tree. Subclasses decide which item indices are
 * visible, which items can expand, whether they are open, how deep each one is nested and what
 * happens on a toggle. The nested view info walks the visible-index enumerators to lay out rows
 * and to decide whether a vertical scroll bar is needed. It also places an indented expand button
 * and check box in each row, and the painter draws that button after the base item. The search
 * provider turns search text into a predicate over per-level string values and passes it to
 * ApplySearch. The scroll-annotation helpers turn checked, selected, searched and focused indices
 * into data for the annotations behavior that the static constructor registers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Data;
using CYMENEX.Data.Browsing;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Helpers;
using CYMENEX.LookAndFeel;
using CYMENEX.Printing;
using CYMENEX.Services;
using CYMENEX.Skins;
using CYMENEX.Skins.ImageList;
using CYMENEX.Utils;
using CYMENEX.Utils.Behaviors;
using CYMENEX.Utils.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Helpers;
using CYMENEX.XtraEditors.Behaviors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Handler;
using CYMENEX.XtraEditors.ViewInfo;

namespace CYMENEX.XtraEditors.ListControls
{
    /// <summary>
    /// Kept out of the toolbox; concrete subclasses supply the tree structure through the abstract
    /// members below.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class TreeListBoxBase : CheckedListBoxControl, IBehaviorPropertiesFilter
    {
        /// <summary>
        /// Shared empty sequence that subclasses can return instead of allocating one.
        /// </summary>
        protected static readonly IEnumerable<int> EmptyIndices = Array.Empty<int>();

        /// <summary>
        /// An iterator property, so each read returns a new enumerator that finishes on its first
        /// MoveNext.
        /// </summary>
        protected static IEnumerator<int> NoIndices
        {
            get { yield break; }
        }

        /// <summary>
        /// Runs once for the type, before first use, so the scroll-annotation behavior source is
        /// registered before any instance can attach to it.
        /// </summary>
        static TreeListBoxBase()
        {
            ScrollAnnotationsBehaviorSourceForTreeListBox.Register();
        }

        /// <summary>
        /// Used by the scroll-annotation getters; checked and selected indices are passed in
        /// ascending order, search results as they come from SearchResults.
        /// </summary>
        protected internal abstract IEnumerable<int> GetVisibleIndices(IEnumerable<int> indices);

        /// <summary>
        /// Must yield itemIndex itself first and then the later visible indices. CalcItemsInfo
        /// starts its layout at TopIndex this way, and GetNextVisibleItem counts its steps from it.
        /// </summary>
        protected internal abstract IEnumerator<int> GetVisibleIndices(int itemIndex);

        /// <summary>
        /// Same contract as the forward enumerator, walking toward the start of the list.
        /// </summary>
        protected internal abstract IEnumerator<int> GetVisibleIndicesInverted(int itemIndex);

        protected internal abstract bool IsExpandable(object item);

        protected internal abstract bool GetItemExpanded(object item);

        /// <summary>
        /// The returned level is multiplied by the expand-button width plus indent to give a row's
        /// horizontal indent in CreateItemInfo.
        /// </summary>
        protected internal abstract int GetExpandLevel(object item, int index);

        /// <summary>
        /// Called when the expand button is left-clicked; its result becomes the return value of
        /// TreeItemInfo.OnMouseDown.
        /// </summary>
        protected internal abstract bool OnChangeExpand(object item);

        /// <summary>
        /// Moves |delta| visible steps from itemIndex, forward for positive delta and backward
        /// otherwise. For example, from 5 with visible indices 5, 7, 9, 10 and delta 2, the
        /// enumerator gives 5, then 7, then returns 9. If the enumerator runs out first, the last
        /// visible index reached is returned, so the move clamps at the end. A delta of 0 returns
        /// the first element, which is itemIndex itself.
        /// </summary>
        protected internal override int GetNextVisibleItem(int itemIndex, int delta)
        {
            using (var enumerator = delta > 0 ? GetVisibleIndices(itemIndex) : GetVisibleIndicesInverted(itemIndex))
            {
                var steps = Math.Abs(delta);
                while (enumerator.MoveNext())
                {
                    itemIndex = enumerator.Current;
                    // Post-decrement: the first element (the start index) uses up no step, so the
                    // loop returns the element |delta| positions after it.
                    if (steps-- == 0)
                        return itemIndex;
                }
            }

            return itemIndex;
        }

        /// <summary>
        /// Default reports that no correction is needed. An override returns true with a
        /// replacement index in value, and EnsureVisibleIndexes then moves the top, focused or
        /// selected position there.
        /// </summary>
        protected internal virtual bool EnsureVisibleIndex(int index, out int value)
        {
            value = index;
            return false;
        }

        /// <summary>
        /// Sealed; after the base activates the data source, annotations are refreshed, except
        /// during loading, when the data is not final yet.
        /// </summary>
        protected sealed override void ActivateDataSource()
        {
            base.ActivateDataSource();
            if (!IsLoading)
                UpdateScrollAnnotations();
        }

        /// <summary>
        /// Relayout entry point for subclasses after expand or data changes; skipped while
        /// disposing or while updates are locked.
        /// </summary>
        [Browsable(false)]
        protected internal void OnVisualUpdateRequired()
        {
            if (IsDisposing || IsLockUpdate)
                return;
            // The scroll need is captured before the layout pass so that scroll bars are rebuilt
            // only when vertical scrolling appears or disappears.
            var scroll = ViewInfo.IsNeededVScroll;
            LayoutChangedCore(true);
            EnsureVisibleIndexes();
            if (scroll != ViewInfo.IsNeededVScroll)
                UpdateScrollBars();
            UpdateScrollAnnotations();
        }

        /// <summary>
        /// Corrects the top index, then the focused index (in both the view info and the handler
        /// state, keeping the two in step). If either was moved, or the selected index needs
        /// moving, the hot item is reset and the selection is cleared.
        /// </summary>
        protected void EnsureVisibleIndexes()
        {
            int value;
            var updated = false;
            if (EnsureVisibleIndex(TopIndex, out value))
            {
                SetTopIndexCore(value);
                updated = true;
            }

            if (EnsureVisibleIndex(ViewInfo.FocusedItemIndex, out value))
            {
                ViewInfo.SetFocusedItemIndexCore(value);
                Handler.ControlState.SetFocusedItemIndexCore(value);
                updated = true;
            }

            // Short-circuit: once something was updated, SelectedIndex is not checked; the
            // selection is cleared either way.
            if (updated || EnsureVisibleIndex(SelectedIndex, out value))
            {
                ViewInfo.SetHotItemIndexCore(-1);
                SelectedIndices.BeginUpdate();
                SelectedIndices.Clear();
                SelectedIndices.CancelUpdate();
            }
        }

        /// <summary>
        /// Tree rows are laid out in one vertical column, so multi-column mode is always off and
        /// assignments are ignored.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public sealed override bool MultiColumn
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// This view info and the painter below must stay paired: the painter casts every item info
        /// to TreeItemInfo.
        /// </summary>
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new TreeListBoxViewInfo(this);
        }

        protected override BaseControlPainter CreatePainter()
        {
            return new TreeListBoxPainter();
        }

        /// <summary>
        /// Search is only offered once the data adapter is ready; the search provider checks this
        /// before calling ApplySearch.
        /// </summary>
        protected internal virtual bool CanSearch
        {
            get { return DataAdapterReady; }
        }

        /// <summary>
        /// Receives null to clear the search, or a predicate over item components built from the
        /// per-level values. The base implementation ignores both.
        /// </summary>
        protected internal virtual void ApplySearch(Func<object, bool> predicate)
        {
        }

        /// <summary>
        /// Computes the tree layout: one row per visible index, each with optional indent, expand
        /// button and check box.
        /// </summary>
        protected class TreeListBoxViewInfo : CheckedListBoxViewInfo
        {
            private ObjectPainter expandPainter;
            /// <summary>
            /// Measured once per painter; UpdateExpandPainter clears it so that a look-and-feel
            /// change remeasures it.
            /// </summary>
            private Size? expandSizeCached;
            public TreeListBoxViewInfo(TreeListBoxBase listBox) : base(listBox)
            {
            }

            private TreeListBoxBase OwnerControl
            {
                get { return base.OwnerControl as TreeListBoxBase; }
            }

            /// <summary>
            /// Created lazily through UpdatePainters, which also refreshes the base painters.
            /// </summary>
            public ObjectPainter ExpandPainter
            {
                get
                {
                    if (expandPainter == null)
                        UpdatePainters();
                    return expandPainter;
                }
            }

            public Size ExpandSize
            {
                get
                {
                    if (!expandSizeCached.HasValue)
                        expandSizeCached = CalcExpandSize();
                    return expandSizeCached.Value;
                }
            }

            /// <summary>
            /// Measures the minimum open/close button size using a graphics cache scaled to the
            /// owner's DPI. The finally block releases the graphics even if measuring throws.
            /// </summary>
            private Size CalcExpandSize()
            {
                var cache = GInfo.AddGraphicsCache(scaleDPI: OwnerControl?.ScaleDPI);
                try
                {
                    var args = new OpenCloseButtonInfoArgs(cache);
                    var rect = ExpandPainter.CalcObjectMinBounds(args);
                    return rect.Size;
                }
                finally
                {
                    GInfo.ReleaseGraphics();
                }
            }

            protected sealed override void UpdatePainters()
            {
                base.UpdatePainters();
                UpdateExpandPainter(OwnerControl.LookAndFeel);
            }

            private void UpdateExpandPainter(UserLookAndFeel lookAndFeel)
            {
                // The button painter follows the active look-and-feel style; dropping the cached
                // size makes the next ExpandSize read use the new painter.
                expandPainter = LookAndFeelPainterHelper.GetPainter(lookAndFeel, lookAndFeel.ActiveStyle).OpenCloseButton;
                expandSizeCached = null;
            }

            /// <summary>
            /// The expand button can lie outside the item's Bounds (Bounds may start after the
            /// indent), so it is hit-tested separately to count clicks on it as hits on the row.
            /// </summary>
            protected sealed override bool HasItemAtPoint(Point pt, ItemInfo itemInfo)
            {
                var treeItemInfo = itemInfo as TreeItemInfo;
                if (treeItemInfo != null)
                {
                    if (treeItemInfo.ExpandArgs.Bounds.Contains(pt))
                        return true;
                }

                return itemInfo.Bounds.Contains(pt);
            }

            /// <summary>
            /// Drops cached row sizes and tooltip data and marks the view info not ready, so the
            /// next layout pass measures every row again.
            /// </summary>
            internal void ResetItemSizesCacheAndUpdate()
            {
                itemSizesCache.Clear();
                toolTipInfoCalculated = false;
                IsReady = false;
            }

            /// <summary>
            /// Rows are stacked from TopIndex: each row starts at the previous row's Bottom, and
            /// the first at 0 because Rectangle.Empty has Bottom 0. Filling stops at the first
            /// index for which CalcItemBounds returns empty bounds.
            /// </summary>
            protected sealed override void CalcItemsInfo()
            {
                itemsInfo.Clear();
                using (var visibleIndices = OwnerControl.GetVisibleIndices(OwnerControl.TopIndex))
                {
                    var bounds = Rectangle.Empty;
                    var index = 0;
                    while (visibleIndices.MoveNext())
                    {
                        index = visibleIndices.Current;
                        bounds = CalcItemBounds(index, bounds.Bottom);
                        if (bounds.IsEmpty)
                            return;
                        itemsInfo.Add(index, CalcItemInfo(bounds, index));
                    }
                }
            }

            protected internal sealed override int GetVisibleIndex(int index)
            {
                return OwnerControl.GetVisibleIndex(index);
            }

            protected internal sealed override int GetIndex(int visibleIndex)
            {
                return OwnerControl.GetIndex(visibleIndex);
            }

            /// <summary>
            /// Counts how many rows, walking backward from itemIndex, fit fully in the content
            /// area.
            /// </summary>
            protected internal sealed override int CalcVisibleItemCountFromBottom(int itemIndex)
            {
                using (var visibleIndices = OwnerControl.GetVisibleIndicesInverted(itemIndex))
                    return CalcVisibleItemCountCore(visibleIndices);
            }

            protected internal sealed override int CalcVisibleItemCount(int itemIndex)
            {
                using (var visibleIndices = OwnerControl.GetVisibleIndices(itemIndex))
                    return CalcVisibleItemCountCore(visibleIndices);
            }

            /// <summary>
            /// Rows span the full content width. The height comes from CalcItemHeightForScroll and
            /// is cached only when the caller asks for it.
            /// </summary>
            protected sealed override Size CalcItemSize(int itemIndex, bool cacheItemSize)
            {
                if (itemSizesCache.ContainsKey(itemIndex))
                    return (Size)itemSizesCache[itemIndex];
                var size = new Size(ContentRect.Width, CalcItemHeightForScroll(itemIndex));
                if (cacheItemSize)
                    itemSizesCache[itemIndex] = size;
                return size;
            }

            /// <summary>
            /// Decides vertical scroll-bar visibility. A TopIndex past the item count first resets
            /// the size cache and lets the model correct it. Any TopIndex above 0 needs the bar.
            /// Bounds no wider than the bar never show it. Otherwise row heights are summed from
            /// index 0 until they exceed the height: with height 100 and 20-pixel rows, the sixth
            /// row reaches 120 and the result is true, while exactly five rows give 100 and false.
            /// </summary>
            protected sealed override bool CalcVScrollVisibility(Rectangle bounds)
            {
                if (OwnerControl.TopIndex >= ItemCount)
                {
                    ResetItemSizesCache();
                    OwnerControl.Model.CheckTopIndex();
                }

                if (OwnerControl.TopIndex > 0)
                    return true;
                if (bounds.Width <= ScrollInfo.VScrollWidth)
                    return false;
                using (var visibleIndices = OwnerControl.GetVisibleIndices(0))
                {
                    var height = 0;
                    while (visibleIndices.MoveNext())
                    {
                        height += CalcItemHeightForScroll(visibleIndices.Current);
                        if (height > bounds.Height)
                            return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// With no handle or no items the base result is used. Otherwise the content is
            /// BestColumnWidth wide and ItemHeight times VisibleItemsCount high, grown by the
            /// border painter to a full control size.
            /// </summary>
            public sealed override Size CalcBestFit(Graphics g)
            {
                if (!OwnerControl.IsHandleCreated || ItemCount == 0)
                    return base.CalcBestFit(g);
                var bounds = new Rectangle(0, 0, BestColumnWidth, ItemHeight * VisibleItemsCount);
                var args = new BorderObjectInfoArgs(null, bounds, null);
                return BorderPainter.CalcBoundsByClientRectangle(args).Size;
            }

            /// <summary>
            /// Counts rows that fit completely, with a minimum of 1. With a content height of 50
            /// and 20-pixel rows, the totals are 20 (count 1), 40 (count 2), then 60, which exceeds
            /// 50, so 2 is returned; an empty enumerator gives 1.
            /// </summary>
            private int CalcVisibleItemCountCore(IEnumerator<int> visibleIndices)
            {
                var visibleItemsCount = 0;
                var totalHeight = 0;
                while (visibleIndices.MoveNext())
                {
                    totalHeight += CalcItemHeightForScroll(visibleIndices.Current);
                    if (totalHeight > ContentRect.Height)
                        return Math.Max(1, visibleItemsCount);
                    visibleItemsCount++;
                }

                return Math.Max(1, visibleItemsCount);
            }

            /// <summary>
            /// With auto height, a row is as tall as its measured text at the content width minus
            /// horizontal padding, but never shorter than ItemHeight. Without auto height, every
            /// row is ItemHeight.
            /// </summary>
            private int CalcItemHeightForScroll(int itemIndex)
            {
                var itemHeight = ItemHeight;
                int height;
                if (OwnerControl.ItemAutoHeight)
                {
                    var cache = GInfo.AddGraphicsCache(scaleDPI: OwnerControl.ScaleDPI);
                    try
                    {
                        var bounds = ContentRect;
                        var width = bounds.Width - ListBoxItemPainter.GetHorzPadding(ListBoxItemInfoArgs);
                        height = Math.Max(itemHeight, CalcItemHeight(cache, itemIndex, width));
                    }
                    finally
                    {
                        GInfo.ReleaseGraphics();
                    }
                }
                else
                    return itemHeight;

                return height;
            }

            /// <summary>
            /// Builds the row, then applies its state, its check state and its appearance in that
            /// order; BaseTextBounds ends up as the bounds of the last row built.
            /// </summary>
            protected sealed override ItemInfo CalcItemInfo(Rectangle bounds, int index)
            {
                var item = OwnerControl.GetItemValue(index);
                var text = OwnerControl.GetDrawItemText(index);
                var itemInfo = CreateItemInfo(bounds, item, text, index) as TreeItemInfo;
                UpdateItemStateCore(itemInfo);
                UpdateItemStateByCheck(itemInfo, itemInfo.ItemChecked);
                UpdateItemAppearance(itemInfo);
                BaseTextBounds = itemInfo.Bounds;
                return itemInfo;
            }

            /// <summary>
            /// Row layout: xIndent is the offset of the text, made up of check box width,
            /// check-to-text indent, expand-button slot (expandable items only) and the level
            /// indent. For example, a check box width of 14, checkBoxIndent 2, checkBoxToItemIndent
            /// 4, button width 9 and level 2 give expandableWidth 13, levelWidth 22 and xIndent 53.
            /// The button then sits at Left+24 and the check box at Left+37.
            /// </summary>
            protected sealed override ItemInfo CreateItemInfo(Rectangle bounds, object item, string text, int index)
            {
                bool rightToLeft = OwnerControl.IsRightToLeft;
                var checkBoxIndent = GetCheckMarkSkinIndent(CheckMarkIndent);
                var checkBoxToItemIndent = GetCheckMarkSkinIndentsBoth(CheckMarkIndent * 2);
                // Non-expandable items reserve no button slot, so their check box sits one slot
                // further left than that of an expandable sibling.
                var expandableWidth = OwnerControl.IsExpandable(item) ? ExpandSize.Width + checkBoxToItemIndent : 0;
                var levelWidth = (ExpandSize.Width + checkBoxIndent) * OwnerControl.GetExpandLevel(item, index);
                var xIndent = CheckMarkSize.Width + checkBoxToItemIndent + expandableWidth + levelWidth;
                // Bounds used for selection cover the whole row only when the skin defines both
                // check-mark indents; otherwise they start after the button slot and level indent.
                var itemInfo = new TreeItemInfo(OwnerControl, OffsetBounds(bounds, xIndent), item, text, index, OwnerControl.GetItemCheckState(index),
                    OwnerControl.GetItemEnabledCore(index), OwnerControl.CheckStyle, OwnerControl.PictureChecked, OwnerControl.PictureUnchecked, OwnerControl.PictureGrayed)
                {
                    Bounds = UseFullBoundsForSelection() ? bounds : OffsetBounds(bounds, expandableWidth + levelWidth)
                };
                itemInfo.CheckArgs.Bounds = new Rectangle(
                    new Point(
                        rightToLeft ? bounds.Right - xIndent : bounds.Left + (checkBoxIndent + expandableWidth + levelWidth),
                        bounds.Top + (bounds.Height - CheckMarkSize.Height) / 2), CheckMarkSize);
                itemInfo.CheckArgs.RightToLeft = rightToLeft;
                itemInfo.CheckArgs.LookAndFeel = OwnerControl.LookAndFeel;
                // Lets the check-mark painter finish the check box geometry with the shared cache
                // before painting and hit testing use it.
                ObjectPainter.CalcObjectBoundsCache(GInfo.Cache, CheckMarkPainter, itemInfo.CheckArgs);
                // Only expandable rows get button geometry; ExpandArgs of the others keep empty
                // bounds, so HasItemAtPoint and OnMouseDown never match them.
                if (itemInfo.Expandable)
                {
                    itemInfo.ExpandArgs.Bounds = new Rectangle(
                        new Point(rightToLeft
                            ? bounds.Right - xIndent + (checkBoxIndent + expandableWidth)
                            : bounds.Left + (checkBoxIndent + levelWidth), bounds.Top + (bounds.Height - ExpandSize.Height) / 2), ExpandSize);
                    itemInfo.ExpandArgs.RightToLeft = rightToLeft;
                    itemInfo.ExpandArgs.Opened = OwnerControl.GetItemExpanded(item);
                    // A disabled item shows its button in the disabled state but is still drawn.
                    itemInfo.ExpandArgs.State = itemInfo.Enabled ? ObjectState.Normal : ObjectState.Disabled;
                    ObjectPainter.CalcObjectBoundsCache(GInfo.Cache, ExpandPainter, itemInfo.ExpandArgs);
                }

                return itemInfo;
            }

            /// <summary>
            /// True only when the current skin's list box background element defines both the
            /// check-mark indent and the check-mark-to-text indent options.
            /// </summary>
            private bool UseFullBoundsForSelection()
            {
                var backgroundSkinElement = GetBackgroundSkinElement();
                if (backgroundSkinElement == null)
                    return false;
                return backgroundSkinElement.Properties.ContainsProperty(CommonSkins.OptListBoxCheckMarkIndent) &&
                       backgroundSkinElement.Properties.ContainsProperty(CommonSkins.OptListBoxCheckMarkToTextIndent);
            }

            /// <summary>
            /// Row info carrying expand-button arguments next to the check box ones; Expandable
            /// asks the owner each time it is read rather than caching.
            /// </summary>
            internal sealed class TreeItemInfo : CheckedItemInfo
            {
                private OpenCloseButtonInfoArgs expandArgsCore;

                public TreeItemInfo(TreeListBoxBase ownerControl, Rectangle bounds, object item, string text, int index, CheckState checkState, bool enabled,
                    CheckStyles checkStyle, Image pictureChecked, Image pictureUnchecked, Image pictureGrayed)
                    : base(ownerControl, bounds, item, text, index, checkState, enabled, checkStyle, pictureChecked, pictureUnchecked, pictureGrayed)
                {
                }

                private TreeListBoxBase TreeListBox
                {
                    get { return ListBoxControl as TreeListBoxBase; }
                }

                public bool ItemChecked
                {
                    get { return CheckArgs.CheckState == CheckState.Checked; }
                }

                public bool Expandable
                {
                    get { return TreeListBox.IsExpandable(Item); }
                }

                /// <summary>
                /// Created on first use with the row's paint appearance; CreateItemInfo fills its
                /// bounds and state afterward.
                /// </summary>
                public OpenCloseButtonInfoArgs ExpandArgs
                {
                    get
                    {
                        if (expandArgsCore == null)
                            expandArgsCore = new OpenCloseButtonInfoArgs(null, Rectangle.Empty, false, PaintAppearance);
                        return expandArgsCore;
                    }
                }

                /// <summary>
                /// A left click inside the expand button goes to the owner's OnChangeExpand and
                /// returns its result without calling the base; any other click or button goes to
                /// the base handling.
                /// </summary>
                protected internal sealed override bool OnMouseDown(MouseEventArgs e)
                {
                    if (e.Button == MouseButtons.Left)
                        if (ExpandArgs.Bounds.Contains(e.Location))
                            return TreeListBox.OnChangeExpand(Item);
                    return base.OnMouseDown(e);
                }
            }
        }

        /// <summary>
        /// Draws the normal checked item first, then the expand button on top for expandable rows.
        /// </summary>
        protected class TreeListBoxPainter : PainterCheckedListBox
        {
            protected override void DrawItemCore(ControlGraphicsInfoArgs info, BaseListBoxViewInfo.ItemInfo itemInfo, ListBoxDrawItemEventArgs e)
            {
                base.DrawItemCore(info, itemInfo, e);
                var treeItemInfo = (TreeListBoxViewInfo.TreeItemInfo)itemInfo;
                if (treeItemInfo.Expandable)
                {
                    // The cache is attached only while drawing and cleared afterward, so the row
                    // info does not hold on to a cache that belongs to one paint pass.
                    treeItemInfo.ExpandArgs.Cache = info.Cache;
                    ((TreeListBoxViewInfo)info.ViewInfo).ExpandPainter.DrawObject(treeItemInfo.ExpandArgs);
                    treeItemInfo.ExpandArgs.Cache = null;
                }
            }
        }

        /// <summary>
        /// Search-control provider with one read-only string search column per level name; the
        /// compiled descriptor set is built once in the constructor.
        /// </summary>
        protected sealed class SearchControlProvider : ListBoxCriteriaProvider
        {
            private readonly List<IDataColumnInfo> searchColumns = new List<IDataColumnInfo>();
            private readonly CriteriaCompilerDescriptor searchDescriptors;
            private readonly FindSearchParser parser = new FindSearchParser();
            /// <summary>
            /// Level names are both the search column names and the columns reported by GetColumns,
            /// so their order defines each column's level number.
            /// </summary>
            private readonly string[] levels;

            public SearchControlProvider(TreeListBoxBase listBox, string[] levels) : base(listBox)
            {
                this.levels = levels;
                for (var i = 0; i < levels.Length; i++)
                    searchColumns.Add(new SearchDescriptor(listBox, i, levels[i]));
                var columns = new PropertyDescriptor[searchColumns.Count];
                for (var i = 0; i < columns.Length; i++)
                    columns[i] = (PropertyDescriptor)searchColumns[i];
                searchDescriptors = CriteriaCompilerDescriptor.Get(new PropertyDescriptorCollection(columns));
            }

            protected override string[] GetColumns()
            {
                return levels;
            }

            protected sealed override FindSearchParserResults CalcResultCore(SearchControlQueryParamsEventArgs args)
            {
                return parser.Parse(args.SearchText, GetSearchColumns(args));
            }

            /// <summary>
            /// A null column list means all levels. Otherwise only levels whose name appears among
            /// the string entries are kept: other entries are ignored, and unknown names select
            /// nothing.
            /// </summary>
            private List<IDataColumnInfo> GetSearchColumns(SearchControlQueryParamsEventArgs args)
            {
                if (args.SearchColumns == null)
                    return searchColumns;
                var names = new HashSet<string>(args.SearchColumns.OfType<string>());
                return new List<IDataColumnInfo>(searchColumns.Where(x => names.Contains(x.FieldName)));
            }

            /// <summary>
            /// Always returns null: filtering goes through ApplySearch instead of an active
            /// criteria operator. Empty search text clears the search, and nothing is applied when
            /// CanSearch is false.
            /// </summary>
            protected sealed override CriteriaOperator CalcActiveCriteriaOperatorCore(SearchControlQueryParamsEventArgs args, FindSearchParserResults result)
            {
                var listBox = (TreeListBoxBase)this.listBox;
                if (listBox.CanSearch)
                {
                    if (string.IsNullOrEmpty(result.SourceText))
                    {
                        listBox.ApplySearch(null);
                        return null;
                    }

                    // With a single parsed field, the search is limited to that field's column.
                    if (result.FieldCount == 1)
                        result.ColumnNames = new[] { result.Fields[0].Column };
                    var predicate = DxFtsContainsHelperAlt.Create(result, args.FilterCondition, false).ToUntypedPredicate(searchDescriptors);
                    listBox.ApplySearch(predicate);
                }

                return null;
            }

            /// <summary>
            /// Exposes one tree level as a read-only string property; its value is whatever
            /// GetLevelValue returns for that level, and set and reset do nothing.
            /// </summary>
            private sealed class SearchDescriptor : PropertyDescriptor, IDataColumnInfo
            {
                private readonly int level;
                private readonly TreeListBoxBase listBox;

                internal SearchDescriptor(TreeListBoxBase listBox, int level, string name) : base(name, null)
                {
                    this.level = level;
                    this.listBox = listBox;
                }

                #region PropertyDescriptor

                public sealed override Type ComponentType
                {
                    get { return typeof(object); }
                }

                public sealed override Type PropertyType
                {
                    get { return typeof(string); }
                }

                public sealed override string DisplayName
                {
                    get { return Name; }
                }

                public sealed override object GetValue(object component)
                {
                    return listBox.GetLevelValue(level, component);
                }

                public sealed override bool IsReadOnly
                {
                    get { return true; }
                }

                public sealed override bool ShouldSerializeValue(object component)
                {
                    return false;
                }

                public sealed override bool CanResetValue(object component)
                {
                    return false;
                }

                public sealed override void ResetValue(object component)
                {
                }

                public sealed override void SetValue(object component, object value)
                {
                }

                #endregion

                #region CustomDataColumnInfo

                /// <summary>
                /// Field name and caption both equal the descriptor name, which lets
                /// GetSearchColumns match requested column names against the level names.
                /// </summary>
                string IDataColumnInfo.FieldName
                {
                    get { return Name; }
                }

                Type IDataColumnInfo.FieldType
                {
                    get { return typeof(string); }
                }

                string IDataColumnInfo.Caption
                {
                    get { return Name; }
                }

                List<IDataColumnInfo> IDataColumnInfo.Columns
                {
                    get { return null; }
                }

                DataControllerBase IDataColumnInfo.Controller
                {
                    get { return null; }
                }

                string IDataColumnInfo.UnboundExpression
                {
                    get { return null; }
                }

                #endregion
            }
        }

        #region IScrollAnnotation

        protected virtual bool HasChecks()
        {
            return CheckedIndices.Count > 0;
        }

        protected virtual bool HasSearchResult()
        {
            return HasSearchResults;
        }

        protected virtual bool HasSelection()
        {
            return SelectedIndices.Count > 0;
        }

        /// <summary>
        /// Focus is annotated only when there are items, focus is inside the control and at least
        /// one row is visible.
        /// </summary>
        protected virtual bool HasFocus()
        {
            return ItemCount > 0 && ContainsFocus && ViewInfo.VisibleItemsCount > 0;
        }

        /// <summary>
        /// The default ignores the level and uses the component's ToString; subclasses return
        /// per-level text for searching.
        /// </summary>
        protected internal virtual object GetLevelValue(int level, object component)
        {
            return component.ToString();
        }

        /// <summary>
        /// Focus is not annotated unless asked for explicitly.
        /// </summary>
        private const ScrollAnnotationType DefaultScrollAnnotations = ScrollAnnotationType.Checks | ScrollAnnotationType.Selection | ScrollAnnotationType.Search;

        public void AttachScrollAnnotations(ScrollAnnotationType type = DefaultScrollAnnotations)
        {
            ScrollAnnotationsBehaviorSourceForTreeListBox.Attach(this, type);
        }

        /// <summary>
        /// Compared with ==, so a value with several flags combined matches no branch and returns
        /// false.
        /// </summary>
        protected internal virtual bool HasScrollAnnotationsData(ScrollAnnotationType type)
        {
            if (type == ScrollAnnotationType.Checks)
                return HasChecks();
            if (type == ScrollAnnotationType.Search)
                return HasSearchResult();
            if (type == ScrollAnnotationType.Selection)
                return HasSelection();
            return type == ScrollAnnotationType.Focus && HasFocus();
        }

        /// <summary>
        /// Returns null when the type has no data or is not one of the four handled values.
        /// </summary>
        protected internal virtual IEnumerable<int> GetScrollAnnotationsData(ScrollAnnotationType type)
        {
            if (type == ScrollAnnotationType.Checks && HasChecks())
                return GetChecks();
            if (type == ScrollAnnotationType.Search && HasSearchResult())
                return GetSearchResult();
            if (type == ScrollAnnotationType.Selection && HasSelection())
                return GetSelection();
            return type == ScrollAnnotationType.Focus && HasFocus() ? GetFocus() : null;
        }

        /// <summary>
        /// Checked indices are sorted ascending before being mapped to visible positions.
        /// </summary>
        protected virtual IEnumerable<int> GetChecks()
        {
            return GetVisibleIndices(CheckedIndices.OrderBy(x => x));
        }

        protected virtual IEnumerable<int> GetSearchResult()
        {
            return GetVisibleIndices(SearchResults);
        }

        protected virtual IEnumerable<int> GetSelection()
        {
            return GetVisibleIndices(SelectedIndices.OrderBy(x => x));
        }

        /// <summary>
        /// A one-element sequence holding the visible position of the focused item.
        /// </summary>
        protected virtual IEnumerable<int> GetFocus()
        {
            yield return GetVisibleIndex(ViewInfo.FocusedItemIndex);
        }

        /// <summary>
        /// Which behavior properties are allowed and shown is left to the annotation behavior's
        /// default filter.
        /// </summary>
        bool IBehaviorPropertiesFilter.AllowProperty(BehaviorProperties properties, string propertyName)
        {
            return ScrollAnnotationsBehaviorSourceForTreeListBox.DefaultFilter.AllowProperty(properties, propertyName);
        }

        bool IBehaviorPropertiesFilter.ShowProperty(BehaviorProperties properties, string propertyName)
        {
            return ScrollAnnotationsBehaviorSourceForTreeListBox.DefaultFilter.ShowProperty(properties, propertyName);
        }

        #endregion

        /// <summary>
        /// Empty override, so the base binding-manager update never runs for tree list boxes.
        /// </summary>
        protected override void UpdateBindingManager()
        {
        }
    }
}
