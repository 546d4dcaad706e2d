/*
 * Adapts a WinExplorerView to the grid list-view adapter base. OnInitializeView builds four image
 * columns, sets view options in a BeginInit/EndInit batch and attaches the view to the grid;
 * OnReleaseView detaches it. View events for drag, custom draw, mouse and double-click are
 * forwarded to base-class raise helpers, with row handles turned into row keys or row objects.
 * Mode and icon-size updates map onto the view's style and item image size. Column updates pick
 * the text column by the rename index. Single selection gets its own focus and selection
 * controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Drawing;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.XtraDialogs.Base.Controls;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.WinExplorer;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;

namespace CYMENEX.XtraDialogs.Adapters
{
    public class WinExplorerViewWrapper : ColumnViewWrapperBase<WinExplorerView>
    {
        public WinExplorerViewWrapper(GridControlListViewAdapter gridAdapter, GridControlViewCollection views)
            : base(gridAdapter, views) { }

        protected override BaseView CreateView()
        {
            return new WinExplorerView();
        }

        /// <summary>
        /// Centers the menu on the focused item when it is among the visible items. For example,
        /// screen bounds at (100,40) sized 80x60 give (140,70).
        /// </summary>
        public override Point GetContextMenuLocation()
        {
            WinExplorerViewInfo viewInfo = View.GetViewInfo() as WinExplorerViewInfo;
            int focusedRowHandle = View.FocusedRowHandle;

            foreach (WinExplorerItemViewInfo itemInfo in viewInfo.VisibleItems)
            {
                if (itemInfo.Row.RowHandle == focusedRowHandle)
                {
                    Rectangle rect = View.GridControl.RectangleToScreen(itemInfo.Bounds);
                    return new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                }
            }

            // When no visible item has focus, the menu falls back to the grid's client-rectangle
            // location, converted to screen coordinates.
            return View.GridControl.PointToScreen(View.GridControl.ClientRectangle.Location);
        }

        internal override IncrementalSearchControlTraits<WinExplorerView, KeyPressEventHandler> GetIncrementalSearchViewTraits()
        {
            return WinExplorerViewIncrementalSearchTraits.Instance;
        }

        /// <summary>
        /// The choice follows the wrapper's MultiSelect property, not the view option of the same
        /// name, which OnInitializeView always sets to true.
        /// </summary>
        internal override IFocusAndSelectionController CreateFocusAndSelectionController()
        {
            if (!MultiSelect)
            {
                var controller = new WinExplorerViewFocusAndSelectionController();
                return controller;
            }
            return base.CreateFocusAndSelectionController();
        }

        /// <summary>
        /// The base update runs first, then the mode is mapped to a WinExplorer style.
        /// </summary>
        public override void UpdateViewModeInfo(ViewMode mode)
        {
            base.UpdateViewModeInfo(mode);
            InternalView.OptionsView.Style = AdapterHelper.ConvertToWinExplorerView(mode);
            UpdateDescriptionColumn();
        }

        public override void UpdateIconSize(Size iconSize)
        {
            base.UpdateIconSize(iconSize);
            InternalView.GetItemOptions().ImageSize = iconSize;
        }

        /// <summary>
        /// There are three outcomes: a hit on an item returns its row key, a hit on empty space
        /// (None) returns ActualItem, and any other hit area returns null.
        /// </summary>
        public override object GetDataItemFromPoint(Point point)
        {
            WinExplorerViewHitInfo hitInfo = InternalView.CalcHitInfo(point);
            if (hitInfo.InItem)
                return hitInfo.ItemInfo.Row.RowKey;
            if (hitInfo.HitTest == WinExplorerViewHitTest.None)
                return ActualItem;
            return null;
        }

        /// <summary>
        /// renameColumnIndex is not range-checked, so it must index currentColumns whenever the
        /// array is non-null. A null array clears the text column.
        /// </summary>
        protected override void PostUpdateColumns(IColumnInfoProvider columnsInfoProvider, GridColumn[] currentColumns, int renameColumnIndex)
        {
            base.PostUpdateColumns(columnsInfoProvider, currentColumns, renameColumnIndex);
            if (currentColumns != null)
            {
                InternalView.ColumnSet.TextColumn = currentColumns[renameColumnIndex];
                UpdateDescriptionColumn();
            }
            else
            {
                InternalView.ColumnSet.TextColumn = null;
            }
        }

        private void UpdateDescriptionColumn()
        {
        }

        /// <summary>
        /// Each image column is looked up by field name and created only when absent. The ColumnSet
        /// assignments tell the view which column supplies images for each size.
        /// </summary>
        protected override void OnInitializeView(GridControl gridControl)
        {
            base.OnInitializeView(gridControl);
            GridColumn columnExtraLargeImage = InternalView.Columns.ColumnByFieldName("ExtraLargeImage") ?? new GridColumn();
            GridColumn columnLargeImage = InternalView.Columns.ColumnByFieldName("LargeImage") ?? new GridColumn();
            GridColumn columnMediumImage = InternalView.Columns.ColumnByFieldName("MediumImage") ?? new GridColumn();
            GridColumn columnSmallImage = InternalView.Columns.ColumnByFieldName("SmallImage") ?? new GridColumn();

            ((ISupportInitialize)InternalView).BeginInit();
            columnExtraLargeImage.Caption = @"columnExtraLargeImage";
            columnExtraLargeImage.FieldName = "ExtraLargeImage";
            columnExtraLargeImage.Name = "columnExtraLargeImage";
            columnExtraLargeImage.Visible = true;
            columnExtraLargeImage.VisibleIndex = 0;

            columnLargeImage.Caption = @"columnLargeImage";
            columnLargeImage.FieldName = "LargeImage";
            columnLargeImage.Name = "columnLargeImage";
            columnLargeImage.Visible = true;
            columnLargeImage.VisibleIndex = 0;

            columnMediumImage.Caption = @"columnMediumImage";
            columnMediumImage.FieldName = "MediumImage";
            columnMediumImage.Name = "columnMediumImage";
            columnMediumImage.Visible = true;
            columnMediumImage.VisibleIndex = 0;

            columnSmallImage.Caption = @"columnSmallImage";
            columnSmallImage.FieldName = "SmallImage";
            columnSmallImage.Name = "columnSmallImage";
            columnSmallImage.Visible = true;
            columnSmallImage.VisibleIndex = 0;

            InternalView.BorderStyle = BorderStyles.NoBorder;
            InternalView.Columns.AddRange(new GridColumn[]{columnExtraLargeImage, columnLargeImage, columnMediumImage, columnSmallImage});
            InternalView.ColumnSet.ExtraLargeImageColumn = columnExtraLargeImage;
            InternalView.ColumnSet.LargeImageColumn = columnLargeImage;
            InternalView.ColumnSet.MediumImageColumn = columnMediumImage;
            InternalView.ColumnSet.SmallImageColumn = columnSmallImage;
            // Assigning GridControl inside the init batch attaches the view to the grid once
            // EndInit applies the settings.
            InternalView.GridControl = gridControl;
            InternalView.Name = "winExplorerView";
            InternalView.OptionsImageLoad.AnimationType = ImageContentAnimationType.Default;
            InternalView.OptionsSelection.AllowMarqueeSelection = true;
            InternalView.OptionsSelection.ItemSelectionMode = IconItemSelectionMode.AlphaBlendedImage;
            InternalView.OptionsSelection.MultiSelect = true;
            InternalView.OptionsView.ImageLayoutMode = ImageLayoutMode.CropImage;
            InternalView.OptionsView.ShowViewCaption = true;
            InternalView.OptionsBehavior.Editable = false;
            InternalView.OptionsNavigation.UseTabKey = false;
            ((ISupportInitialize)InternalView).EndInit();
        }

        protected override void OnReleaseView(GridControl gridControl)
        {
            // The base release runs before the view is detached from the grid.
            base.OnReleaseView(gridControl);
            InternalView.GridControl = null;
        }

        /// <summary>
        /// Each handler added here has a matching removal in UnsubscribeViewEvents, so new handlers
        /// must be added to both places.
        /// </summary>
        protected override void SubscribeViewEvents()
        {
            base.SubscribeViewEvents();
            InternalView.ItemDrag += InternalView_ItemDrag;
            InternalView.CustomDrawItem += InternalView_CustomDrawItem;
            InternalView.MouseDown += InternalView_MouseDown;
            InternalView.MouseUp += InternalView_MouseUp;
            InternalView.DoubleClick += InternalView_DoubleClick;
        }

        protected override void UnsubscribeViewEvents()
        {
            base.UnsubscribeViewEvents();
            InternalView.ItemDrag -= InternalView_ItemDrag;
            InternalView.CustomDrawItem -= InternalView_CustomDrawItem;
            InternalView.MouseDown -= InternalView_MouseDown;
            InternalView.MouseUp -= InternalView_MouseUp;
            InternalView.DoubleClick -= InternalView_DoubleClick;
        }

        /// <summary>
        /// The view draws the item first. Listeners then get the row key, graphics cache and image
        /// bounds so they can paint over the image area. Handled is set so the view does not draw
        /// the item again.
        /// </summary>
        private void InternalView_CustomDrawItem(object sender, WinExplorerViewCustomDrawItemEventArgs e)
        {
            object rowKey = e.ItemInfo.Row.RowKey;
            e.Draw();
            RaiseDrawDataItemImage(new DrawDataItemImageEventArgs(rowKey, e.Cache, e.ImageBounds));
            e.Handled = true;
        }

        private void InternalView_MouseUp(object sender, MouseEventArgs e)
        {
            RaiseViewMouseUp(e);
        }

        /// <summary>
        /// The three lambdas supply the in-item test, the empty-area test and the row-key lookup to
        /// the shared mouse-down helper.
        /// </summary>
        private void InternalView_MouseDown(object sender, MouseEventArgs e)
        {
            ViewMouseDown<WinExplorerViewHitInfo>(sender, e,
                hitInfo => hitInfo.InItem,
                hitInfo => hitInfo.HitTest == WinExplorerViewHitTest.None,
                hitInfo => hitInfo.ItemInfo.Row.RowKey);
        }

        /// <summary>
        /// e.Items holds row handles, which GetRow maps to row objects. Select is lazy, so GetRow
        /// runs only when the sequence is enumerated. Copy, move and link are all offered.
        /// </summary>
        private void InternalView_ItemDrag(object sender, WinExplorerViewDragEventArgs e)
        {
            var dataItems = e.Items.Select(rh => InternalView.GetRow(rh));
            RaiseDoDragDrop(DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link, dataItems);
        }

        /// <summary>
        /// Unlike mouse down, no empty-area test is passed, so only item hits yield a key.
        /// </summary>
        private void InternalView_DoubleClick(object sender, EventArgs e)
        {
            ViewMouseDoubleClick<WinExplorerViewHitInfo>(sender, e,
                hitInfo => hitInfo.InItem,
                hitInfo => hitInfo.ItemInfo.Row.RowKey);
        }
    }
}
