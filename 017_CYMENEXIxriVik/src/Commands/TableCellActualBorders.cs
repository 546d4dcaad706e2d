/*
 * Exposes a table cell's effective top, bottom, left and right borders through ITableCellBorders.
 * Each side is requested from the cell only on its first read and then cached in a field.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Export;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Utils;

#region IxriVik
namespace CYMENEX.IxriVik.Commands {
	#region TableCellActualBorders
	public class TableCellActualBorders : ITableCellBorders {
		readonly TableCell cell;
		/// <summary>
		/// Each of these four fields stays null until its property is first read.
		/// </summary>
		BorderBase top;
		BorderBase bottom;
		BorderBase left;
		BorderBase right;
		public TableCellActualBorders(TableCell cell) {
			this.cell = cell;
		}
		#region ITableCellBorders Members
		public BorderBase TopBorder {
			get {
				// A null from the cell is not cached, so the cell is asked again on the next read.
				if (this.top == null)
					this.top = cell.GetActualTopCellBorder();
				return this.top;
			}
		}
		public BorderBase BottomBorder {
			get {
				if (this.bottom == null)
					this.bottom = cell.GetActualBottomCellBorder();
				return this.bottom;
			}
		}
		public BorderBase LeftBorder {
			get {
				if (this.left == null)
					this.left = cell.GetActualLeftCellBorder();
				return this.left;
			}
		}
		public BorderBase RightBorder {
			get {
				if (this.right == null)
					this.right = cell.GetActualRightCellBorder();
				return this.right;
			}
		}
		#endregion
	}
	#endregion
}
#endregion
