/*
 * Describes one row of the lookup popup and exposes it to accessibility clients as a grid row. It
 * holds the row index and bounds, cached cell strings, and optional images and SVG images keyed by
 * field name. Cell queries go by cell index through the view info's header list, where the header
 * supplies the column, caption and field name. When no string is cached, cell text is computed by
 * the view info. Row and key values come from the form's data adapter by RowIndex. The default
 * action toggles selection in multi-select mode and otherwise makes this the form's selected row.
 */
namespace CYMENEX.XtraEditors.Popup {
    using System;
    using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Text;
    using System.Drawing;
	using System.Windows.Forms;
    using CYMENEX.Data;
    using CYMENEX.Accessibility;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Controls;
    using CYMENEX.Utils.Svg;
    public class LookUpRowInfo : IAccessibleGridRow {
        private StringCollection recordStrings;
		private Dictionary<string, Image> recordImages;
		private Dictionary<string, SvgImage> recordSvgImages;
		private PopupLookUpEditFormViewInfo viewInfo;
        public LookUpRowInfo(PopupLookUpEditFormViewInfo viewInfo, int rowIndex) {
			this.viewInfo = viewInfo;
            this.recordStrings = new StringCollection();
			this.RowIndex = rowIndex;
			Bounds = Rectangle.Empty;
		}
		public int RowIndex { get; set; }
		/// <summary>
		/// Always -1; the row is identified by RowIndex instead of a handle.
		/// </summary>
		public int RowHandle { get { return -1; } }
		public virtual Rectangle Bounds { get; set; }
		public StringCollection RecordStrings { get { return recordStrings; } }
		/// <summary>
		/// Created on first access with ordinal comparison, so field-name keys match
		/// case-sensitively.
		/// </summary>
		public Dictionary<string, Image> RecordImages {
			get { return recordImages ?? (recordImages = new Dictionary<string, Image>(StringComparer.Ordinal)); }
		}
		public Dictionary<string, SvgImage> RecordSvgImages {
			get { return recordSvgImages ?? (recordSvgImages = new Dictionary<string, SvgImage>(StringComparer.Ordinal)); }
		}
		/// <summary>
		/// Popup rows have no summaries or footers, so these members and the footer ones below
		/// report none.
		/// </summary>
		bool IAccessibleGridRow.HasSummary { get { return false; } }
		int IAccessibleGridRow.SummaryCount { get { return 0; } }
		FooterCellAccessibleObject IAccessibleGridRow.GetSummary(int index) { return null; }
		int IAccessibleGridRow.Index { get { return this.RowIndex; } }
		string IAccessibleGridRow.GetName() {
			// RowIndex is passed as the only format argument of the localized template.
			return string.Format(AccLocalizer.Active.GetLocalizedString(AccStringId.MenuRowNameTemplate), this.RowIndex);
		}
		string IAccessibleGridRow.GetValue() {
			// Appends each visible cell's text followed by ';': cells "A" and "B" give "A;B;". A
			// null cell adds nothing but its separator. The builder is pre-sized at four
			// characters per column.
			var colCount = this.Form.Properties.Columns.VisibleCount;
			StringBuilder values = new StringBuilder(colCount * 4);
			for (int i = 0; i < colCount; i++) {
				values.Append(this.GetCellValue(i)).Append(';');
			}
			return values.ToString();
		}
		PopupLookUpEditForm Form { get { return viewInfo.Form; } }
		AccessibleStates IAccessibleGridRow.GetState() { return this.GetState(); }
		int IAccessibleGridRow.CellCount {
			get { return this.Form.Properties.Columns.VisibleCount; }
		}
		IAccessibleGridRowCell IAccessibleGridRow.GetCell(int index) { return new LookupPopupAccessibleObject.LookUpCell(this, index); }
		/// <summary>
		/// Casts the adapter to DataController and uses RowIndex as the data row index.
		/// </summary>
		public object GetRow() { return ((DataController)this.Form.Properties.DataAdapter).GetRow(RowIndex); }
		public object GetRowKeyValue() { return this.Form.Properties.DataAdapter.GetKeyValue(this.RowIndex); }
		public LookUpColumnInfo GetColumn(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
			return (headerInfo != null) ? headerInfo.Column : null;
		}
		public string GetCellName(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
			return (headerInfo != null) ? headerInfo.Caption : null;
		}
		public string GetCellValue(int cellIndex) {
            // Indexes below the cached count read RecordStrings. Higher indexes compute the text
            // from the header, or return null when that index has no header.
            if (cellIndex >= RecordStrings.Count) {
                LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
                if (headerInfo != null) {
                    return viewInfo.GetCellStringCore(headerInfo, this.RowIndex);
                }
                return null;
            }
            return RecordStrings[cellIndex];
        }
		public Image GetCellImage(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
			Image image = null;
			// Returns null when there is no header, the image dictionary was never created, or the
			// field name has no entry. Testing the field before the property avoids creating an
			// empty dictionary just to read it.
			if(headerInfo == null || this.recordImages == null || !RecordImages.TryGetValue(headerInfo.Column.FieldName, out image)) return null;
			return image;
		}
		public SvgImage GetCellSvgImage(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
            SvgImage image = null;
			if(headerInfo == null || this.recordSvgImages == null || !RecordSvgImages.TryGetValue(headerInfo.Column.FieldName, out image)) return null;
			return image;
		}
		public Rectangle GetCellBounds(int cellIndex) {
			return viewInfo.GetCellBounds(this, cellIndex);
		}
		string IAccessibleGridRow.GetDefaultAction() {
			return AccLocalizer.Active.GetLocalizedString(AccStringId.GridRowDefaultAction);
		}
		void IAccessibleGridRow.DoDefaultAction() {
			// In multi-select mode the row's selection is toggled and only its bounds are
			// repainted. Otherwise setting SelectedIndex selects this row.
			if(this.Form.Properties.IsMultiSelectMode) {
				this.Form.Properties.ToggleIsSelected(this.RowIndex);
				this.Form.Invalidate(this.Bounds);
			} else {
				this.Form.SelectedIndex = this.RowIndex;
			}
		}
		protected virtual AccessibleStates GetState() {
			// Every row is selectable and focusable; a row the view reports as selected also gets
			// Selected and Focused.
			AccessibleStates result = AccessibleStates.Selectable | AccessibleStates.Focusable;
			if(viewInfo.GetIsSelected(this))
				result |= AccessibleStates.Selected | AccessibleStates.Focused;
			return result;
		}
		internal bool GetIsImageCell(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
			return (headerInfo != null) ? headerInfo.Column.IsImageColumn : false;
		}
		internal bool GetIsSvgImageCell(int cellIndex) {
			LookUpColumnHeaderObjectInfoArgs headerInfo = viewInfo.GetHeaderInfo(cellIndex);
			return (headerInfo != null) ? headerInfo.Column.IsSvgImageColumn : false;
		}
		internal bool GetIsSelected() {
			return viewInfo.GetIsSelected(this);
		}
		internal CheckState GetRowCheckState() {
			return viewInfo.GetRowCheckState(this);
		}
        #region IAccessibleGridRow implementation
        Rectangle IAccessibleGridRow.Bounds { get { return Bounds; } }
        bool IAccessibleGridRow.HasFooter { get { return false; } }
        int IAccessibleGridRow.FooterCount { get { return 0; } }
        GridFooterPanelAccessibleObject IAccessibleGridRow.GetFooter(int index) { return null; }
        #endregion
        AccessibleRole IAccessibleGridRow.Role { get { return AccessibleRole.Row; } }
    }
}
