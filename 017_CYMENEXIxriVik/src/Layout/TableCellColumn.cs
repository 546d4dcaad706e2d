/*
 * Represents the part of a column inside one table cell, sharing its parent column's rows and
 * handing paragraph frames to the top-level column.
 */
using System;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Layout {
	#region TableCellColumn
	public class TableCellColumn : Column {
		readonly Column parent;
		readonly TableCell cell;
		public TableCellColumn(Column parent, TableCell cell)
			: base(parent.Index) {
			Guard.ArgumentNotNull(parent, "parent");
			this.parent = parent;
			this.cell = cell;
		}
		#region Properties
		public override RowCollection Rows { get { return parent.Rows; } }
		public override Column ParentColumn { get { return parent; } }
		public override Column TopLevelColumn { get { return ParentColumn.TopLevelColumn; } }
		public TableCell Cell { get { return cell; } }
		#endregion
		/// <summary>
		/// Rows is the parent's whole collection, and this narrows it to the rows of Cell.
		/// </summary>
		public override RowCollection GetOwnRows() {
			return TableCellViewInfo.GetRows(Rows, Cell);
		}
		/// <summary>
		/// TopLevelColumn climbs ParentColumn links, so frames from nested cells reach the
		/// outermost column.
		/// </summary>
		public override void AddParagraphFrame(Paragraph paragraph) {
			TopLevelColumn.AddParagraphFrame(paragraph);
		}
	}
	#endregion
}
