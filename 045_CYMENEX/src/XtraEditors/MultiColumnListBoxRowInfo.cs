/*
 * Holds one row of a multi-column list box: its display strings per column, its bounds, image
 * index, tag and state flags. It also serves as that row's accessibility object. Calc fills the
 * row from the view info's headers and data source. Cell-level accessibility is provided by
 * short-lived MultiColumnListBoxCell wrappers, created on each GetCell call, that hold only the
 * row and a column index. These wrappers delegate every value, image, name and bound back to the
 * row and, through it, to the view info. Row and cell hold no layout of their own beyond the row's
 * Bounds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Specialized;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Commands;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.Utils;
using CYMENEX.XtraEditors.Reports;
using CYMENEX.Accessibility;

namespace CYMENEX.XtraEditors {
	internal class MultiColumnListBoxRowInfo : IAccessibleGridRow
	{
		readonly StringCollection recordStrings;
		readonly MultiColumnListBoxViewInfo viewInfoCore;
		int rowIndex, imageIndex;
		Rectangle boundsCore;
		object tagCore;

		/// <summary>
		/// Bit flags read and written by Disabled, Hot, Pressed and Selected through GetState and
		/// SetState; a new row starts as Normal.
		/// </summary>
		public virtual ObjectState State {get; set;}
		
		#region Constructors

		public MultiColumnListBoxRowInfo(MultiColumnListBoxViewInfo viewInfo,int rowIndex)  {
			viewInfoCore = viewInfo;
			this.recordStrings = new StringCollection();
			this.rowIndex = rowIndex;
			this.boundsCore = Rectangle.Empty;
			State = ObjectState.Normal;
			tagCore = null;
		}
	
		#endregion
	
		#region interface implementations

		public int ImageIndex {
			get { return imageIndex; }
			set { imageIndex = value; }
		}
		public object Tag {
			get { return tagCore; }
			set { tagCore = value; }
		}
		public int RowIndex {
			get { return rowIndex; }
			set { rowIndex = value; }
		}
		public int RowHandle {
			// This row type has no data-controller handle, so the accessibility handle is always
			// -1.
			get { return -1; }
		}
		public StringCollection RecordStrings {
			get { return recordStrings; }
		}
		public virtual Rectangle Bounds {
			get { return boundsCore; }
			set { boundsCore = value; }
		}

		AccessibleRole IAccessibleGridRow.Role { get { return AccessibleRole.Row; } }

		int IAccessibleGridRow.Index { get { return RowIndex; } }

		string IAccessibleGridRow.GetName() {
			return string.Format(AccLocalizer.Active.GetLocalizedString(AccStringId.GridRowName), RowIndex); 
		}
		/// <summary>
		/// Appends a semicolon after every visible column, so cells "A" and "B" give "A;B;"; a null
		/// cell value contributes an empty string.
		/// </summary>
		string IAccessibleGridRow.GetValue() {
			string res = "";
			for(int i = 0; i < Form.Properties.Columns.VisibleCount; i++) {
				res += GetCellValue(i) + ";";
			}
			return res; 
		}

		internal MultiColumnListBox Form { get { return viewInfoCore.Form; } }

		AccessibleStates IAccessibleGridRow.GetState() {
			return AccessibleStates.None;
		}

		int IAccessibleGridRow.CellCount { get { return Form.Properties.Columns.VisibleCount; } }

		IAccessibleGridRowCell IAccessibleGridRow.GetCell(int index) {
			return new MultiColumnListBoxCell(this, index);
		}

		public Image GetCellImage(int cellIndex) {
			// Only the first column can show an image, and only when the form has images enabled
			// and this row's ImageIndex is not -1.
			if (cellIndex > 0 || !viewInfoCore.Form.IsImage || ImageIndex == -1) return null;
			return ImageCollection.GetImageListImage(viewInfoCore.Form.ImageList,ImageIndex);
		}
		public string GetCellName(int cellIndex) {
			 LookUpColumnHeaderObjectInfoArgs info = viewInfoCore.GetHeaderInfo(cellIndex);
			 if (info != null) return info.Caption;
			 return null;
		}
		public string GetCellValue(int cellIndex) {
			// Columns past the stored strings yield null rather than throwing, which GetName and
			// GetValue on the cell rely on.
			if (cellIndex >= RecordStrings.Count) return null;
			return RecordStrings[cellIndex];
		}
		public object GetRow() {
			// Assumes the form's DataAdapter is a DataController; any other adapter type throws an
			// InvalidCastException here.
			return ((DataController)Form.Properties.DataAdapter).GetRow(RowIndex);
		}
		public Rectangle GetCellBounds(int cellIndex) {
			return viewInfoCore.GetCellBounds(this, cellIndex);
		}
		string IAccessibleGridRow.GetDefaultAction() {
			return AccLocalizer.Active.GetLocalizedString(AccStringId.RowActionFocus);
		}

		void IAccessibleGridRow.DoDefaultAction() {
			// Focusing a row through accessibility just moves the form's hot item to this row's
			// index.
			Form.HotItemIndex=rowIndex;			
		}


		bool IAccessibleGridRow.HasFooter { get { return false; } }

		int IAccessibleGridRow.FooterCount { get { return 0; } }

		GridFooterPanelAccessibleObject IAccessibleGridRow.GetFooter(int index) { return null; }


		bool IAccessibleGridRow.HasSummary { get { return false; } }

		int IAccessibleGridRow.SummaryCount { get { return 0; } }

		FooterCellAccessibleObject IAccessibleGridRow.GetSummary(int index) { return null; }

		#endregion

		#region Properties
		public bool Disabled {
			get { return GetState(ObjectState.Disabled); }
			set { SetState(ObjectState.Disabled, value); }
		}
		public bool Hot {
			get { return GetState(ObjectState.Hot); }
			set { SetState(ObjectState.Hot, value); }
		}
		public bool Pressed {
			get { return GetState(ObjectState.Pressed); }
			set { SetState(ObjectState.Pressed, value); }
		}
		public bool Selected {
			get { return GetState(ObjectState.Selected); }
			set { SetState(ObjectState.Selected, value); }
		}		
		#endregion

		/// <summary>
		/// Appends one display string per header to RecordStrings and reads the ImageIndex and Tag
		/// for the row from the data source.
		/// </summary>
		public void Calc(int index, Rectangle bounds) {
			RowIndex = index;
			Bounds = bounds;
			foreach (LookUpColumnHeaderObjectInfoArgs header in viewInfoCore.Headers) {
				RecordStrings.Add(viewInfoCore.GetCellString(header, rowIndex));
				ImageIndex = Convert.ToInt32(Form.Properties.GetDataSourceValue("ImageIndex", rowIndex));
				Tag = viewInfoCore.GetDataSourceRow(rowIndex);
			}
		}

		/// <summary>
		/// True if any bit of the given flag is set in State.
		/// </summary>
		bool GetState(ObjectState state) {
			return(State & state) != 0;
		}
		/// <summary>
		/// Sets or clears just the given bits; for example, State Hot|Selected with SetState(Hot,
		/// false) leaves Selected.
		/// </summary>
		void SetState(ObjectState state, bool value) {
			if(value)
				State |= state;
			else
				State &= ~state;
		}
	}

	internal class MultiColumnListBoxCell: IAccessibleGridRowCell {
		readonly MultiColumnListBoxRowInfo row;
		readonly int cellIndex;
		public MultiColumnListBoxCell(MultiColumnListBoxRowInfo row, int cellIndex) {
			this.cellIndex = cellIndex;
			this.row = row;
		}
		internal MultiColumnListBoxRowInfo Row { get { return row; } }

		/// <summary>
		/// Unlike GetCellValue, this indexes directly, so a column past RecordStrings.Count throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public string Value { get { return row.RecordStrings[cellIndex]; } }

		public Image Image { get { return row.GetCellImage(cellIndex); } }
		public virtual Rectangle Bounds { get { return row.GetCellBounds(cellIndex); } }
		
		IAccessibleGridRow IRow { get { return row; } }

		string IAccessibleGridRowCell.GetDefaultAction() { return IRow.GetDefaultAction(); }
		BaseAccessible IAccessibleGridRowCell.GetEdit() { return null; }
		void IAccessibleGridRowCell.DoDefaultAction() { IRow.DoDefaultAction(); }
		void IAccessibleGridRowCell.Select(AccessibleSelection flags) {
		}
		string IAccessibleGridRowCell.GetName() {
			return row.GetCellName(cellIndex);
		}
		string IAccessibleGridRowCell.GetValue() {
			return row.GetCellValue(cellIndex);
		}

		/// <summary>
		/// Cells are always reported read-only, and are also reported invisible when the row gives
		/// them empty bounds.
		/// </summary>
		AccessibleStates IAccessibleGridRowCell.GetState() {
			AccessibleStates res = AccessibleStates.ReadOnly;
			if(Bounds.IsEmpty) res |= AccessibleStates.Invisible;
			return res;
		}
	}
}
