/*
 * Moves popup settings between the popup's view info and the lookup repository item. Save writes
 * the auto-search and sort column indexes, then the row count and popup width after a resize, then
 * per-column width and sort info. Load reads column info back into the view info, and reads the
 * two indexes only when the form is not yet loaded. Indexes are translated between positions among
 * visible columns in the view and positions in the item's full Columns list. The inplace variant
 * keeps its values in the item's PropertyStore and re-sorts the data after loading, and the
 * standalone variant wraps Save in a begin/cancel update pair.
 */
namespace CYMENEX.XtraEditors.Popup {
	using System;
    using CYMENEX.Utils;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Registrator;
	using CYMENEX.XtraEditors.Repository;
	using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.Data;
    public class LookUpPopupParams {
		private RepositoryItemLookUpEdit item;
		protected LookUpPopupParams(RepositoryItemLookUpEdit item) { 
			this.item = item;
		}
		protected void SetInteger(string storedName, int value) { 
			Item.PropertyStore[storedName] = value;
		}
		public virtual void Save(PopupLookUpEditFormViewInfo viewInfo, bool formResized) {
			SetAutoSearchColumnIndex(ColumnIndexFromViewInfoToRepository(viewInfo.AutoSearchHeaderIndex));
			SetSortColumnIndex(ColumnIndexFromViewInfoToRepository(viewInfo.SortHeaderIndex));
			if (formResized) {
                // The row count is grid height divided by row height, truncated: 205 pixels at 20
                // per row gives 10 rows. A RowHeight of zero throws DivideByZeroException.
                SetDropDownRows(viewInfo.GridRect.Height / viewInfo.RowHeight);
                SetPopupWidth(viewInfo.ContentRect.Width);
			}
			foreach(LookUpColumnInfo column in viewInfo.ColumnsInfo.Keys) {
				// Only columns still in the item's Columns collection are written back; view
				// entries for other columns are skipped.
				if(Item.Columns.IndexOf(column) != -1)
					SetColumnSaveInfo(column, viewInfo.GetColumnSaveInfo(column));
			}
		}
		public virtual void Load(PopupLookUpEditForm form) {
			PopupLookUpEditFormViewInfo viewInfo = form.ViewInfo;
			foreach(LookUpColumnInfo column in Item.Columns) {
				// Hidden columns get no entry, so the view's column info is filled only for
				// visible columns.
				if(column.Visible) viewInfo.ColumnsInfo[column] = GetColumnSaveInfo(column);
			}
			// When form.IsLoaded is true, the view keeps its current auto-search and sort header
			// indexes.
			if(form.IsLoaded) {
				return;
			}
			viewInfo.AutoSearchHeaderIndex = ColumnIndexFromRepositoryToViewInfo(GetAutoSearchColumnIndex());
			viewInfo.SortHeaderIndex = ColumnIndexFromRepositoryToViewInfo(GetSortColumnIndex());
		}
			
		protected virtual LookUpColumnPopupSaveInfo GetColumnSaveInfo(LookUpColumnInfo column) {
			LookUpColumnPopupSaveInfo info = new LookUpColumnPopupSaveInfo(column.Width, column.MaxWidth, column.SortOrder);
			return info;
		}
		protected virtual int GetAutoSearchColumnIndex() {
			return Item.GetActualAutoSearchColumnIndex();
		}
		protected virtual int GetSortColumnIndex() {
			return Item.GetActualSortColumnIndex();
		}
		protected virtual void SetAutoSearchColumnIndex(int value) {
			Item.SaveActualAutoSearchColumnIndex(value);
		}
		protected virtual void SetSortColumnIndex(int value) {
			Item.SaveActualSortColumnIndex(value);
		}
        protected virtual void SetDropDownRows(int value) {
            Item.DropDownRows = value;
        }
		protected virtual void SetPopupWidth(int value) {
            // The width goes through the owner edit's DescaleInteger when an owner edit exists;
            // otherwise it is stored as given.
            if (item != null && item.OwnerEdit != null) value = item.OwnerEdit.DescaleInteger(value);
			SetInteger(LookUpPropertyNames.PopupWidth, value);
		}
		protected virtual void SetColumnSaveInfo(LookUpColumnInfo column, LookUpColumnPopupSaveInfo colInfo) {
			column.Init(colInfo);
		}
		protected RepositoryItemLookUpEdit Item { get { return item; } }
		/// <summary>
		/// Maps a position among visible columns to an index in the full list. With columns
		/// [visible, hidden, visible], visible index 1 returns 2. When no visible column matches,
		/// including for -1, the input is returned unchanged.
		/// </summary>
		protected int ColumnIndexFromViewInfoToRepository(int visibleIndex) {
			int visInd = -1;
			for(int i = 0; i < Item.Columns.Count; i ++) {
                if (Item.Columns[i].Visible) {
                    visInd++;
                    if (visInd == visibleIndex)
                        return i;
                }
            }
			return visibleIndex;
		}
		/// <summary>
		/// Counts the visible columns up to and including the given index, then subtracts one. With
		/// [visible, hidden, visible], index 2 gives 1, and hidden index 1 gives 0, the preceding
		/// visible column. Index -1, or a range with no visible column, gives -1.
		/// </summary>
		protected int ColumnIndexFromRepositoryToViewInfo(int repositoryItemColumnsIndex) {
            int visInd = -1;
            for (int i = 0; i <= repositoryItemColumnsIndex && i < Item.Columns.Count; i++) {
                if (Item.Columns[i].Visible)
                    visInd++;
            }
            return visInd;
		}
	}
	public class LookUpInplacePopupParams : LookUpPopupParams {
		public LookUpInplacePopupParams(RepositoryItemLookUpEdit item) : base(item) { }
		/// <summary>
		/// Uses save info stored in PropertyStore under the column's FieldName when present.
		/// Otherwise it falls back to the column's own width, max width and sort order.
		/// </summary>
		protected override LookUpColumnPopupSaveInfo GetColumnSaveInfo(LookUpColumnInfo column) { 
			if(Item.PropertyStore.Contains(column.FieldName))
				return (LookUpColumnPopupSaveInfo)Item.PropertyStore[column.FieldName];
			return base.GetColumnSaveInfo(column);
		}
		protected override int GetAutoSearchColumnIndex() {
			return GetInteger(LookUpPropertyNames.AutoSearchColumnIndex, base.GetAutoSearchColumnIndex());
		}
		protected override int GetSortColumnIndex() {
			return GetInteger(LookUpPropertyNames.SortColumnIndex, base.GetSortColumnIndex());
		}
		protected override void SetAutoSearchColumnIndex(int value) {
			SetInteger(LookUpPropertyNames.AutoSearchColumnIndex, value);
		}
		protected override void SetSortColumnIndex(int value) {
			SetInteger(LookUpPropertyNames.SortColumnIndex, value);
		}
        protected override void SetDropDownRows(int value) {
            SetInteger(LookUpPropertyNames.DropDownRows, value);
        }
		protected override void SetColumnSaveInfo(LookUpColumnInfo column, LookUpColumnPopupSaveInfo colInfo) {
			Item.PropertyStore[column.FieldName] = colInfo;
		}
		/// <summary>
		/// Returns the stored value when the key holds one, otherwise the fallback read from the
		/// item; a stored value must be a boxed int for the cast.
		/// </summary>
		private int GetInteger(string storedName, int valueInProperties) { 
			object res = Item.PropertyStore[storedName];
			if(res != null)
				return (int)res;
			return valueInProperties;
		}
		public override void Load(PopupLookUpEditForm form) {
			base.Load(form);
            BaseEdit edit = form.OwnerEdit;
            // The sort index is applied and the data re-sorted between IncVisualLayoutUpdate and
            // DecVisualLayoutUpdate. The finally block keeps that pair balanced if sorting throws.
            edit.IncVisualLayoutUpdate();
            try {
				Item.SortColumnIndex = ColumnIndexFromViewInfoToRepository(form.ViewInfo.SortHeaderIndex);
				Item.DataAdapter.SortBySortColumn();
            } finally {
                edit.DecVisualLayoutUpdate();
            }
        }
	}
	public class LookUpStandalonePopupParams : LookUpPopupParams {
		public LookUpStandalonePopupParams(RepositoryItemLookUpEdit item) : base(item) { }
		public override void Save(PopupLookUpEditFormViewInfo viewInfo, bool formResized) {
			// Save runs between BeginUpdate and CancelUpdate, and the finally block closes the
			// update even when saving throws.
			Item.BeginUpdate();
			try {
				base.Save(viewInfo, formResized);
			} finally {
				Item.CancelUpdate();
			}
		}
	}
}
