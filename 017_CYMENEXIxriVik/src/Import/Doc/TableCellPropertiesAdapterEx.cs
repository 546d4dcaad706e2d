/*
 * Adapts table cells to the importer's cell property interfaces. The base adapter just returns a
 * cell's own properties. The extended one also copies the table, row and cell data held by a
 * DocPropertyContainer into a DocTableCellsInfo, checking each of the three sources on its own.
 * RowLeftAndCellWidths pairs a row's left position with its cell widths.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	public class TableCellPropertiesAdapter : ITableCellPropertiesAdapter {
		#region ITableCellPropertiesAdapter Members
		public TableCellProperties GetTableCellProperties(TableCell cell) {
			return cell.Properties;
		}
		#endregion
	}

	public class TableCellPropertiesAdapterEx : TableCellPropertiesAdapter, ITableCellPropertiesAdapterEx {
		public TableCellPropertiesAdapterEx(TableRow row, DocPropertyContainer propertyContainer) {
			Info = new DocTableCellsInfo();
			TableInfo tableInfo = propertyContainer.TableInfo;
			// A null source is skipped, and the matching Info fields stay null.
			if (tableInfo != null) {
				Info.TableProperties = tableInfo.TableProperties;
				Info.TableDefinition = tableInfo.TableDefinition;
			}
			TableRowInfo tableRowInfo = propertyContainer.TableRowInfo;
			if (tableRowInfo != null) {
				// These are list references, not copies, so later changes to the row info's lists
				// also show through Info.
				Info.CellMarginsActions = tableRowInfo.CellMarginsActions;
				Info.CellRangeBordersActions = tableRowInfo.CellRangeBordersActions;
				Info.OverrideCellBordersActions = tableRowInfo.OverrideCellBordersActions;
				Info.TopBorders = tableRowInfo.TopBorders;
				Info.LeftBorders = tableRowInfo.LeftBorders;
				Info.RightBorders = tableRowInfo.RightBorders;
				Info.BottomBorders = tableRowInfo.BottomBorders;
				Info.CellShading1 = tableRowInfo.CellShading1;
				Info.CellShading2 = tableRowInfo.CellShading2;
				Info.CellShading3 = tableRowInfo.CellShading3;
				Info.DefaultCellsShading = tableRowInfo.DefaultCellsShading;
				Info.CellRangeTextDirectionActions = tableRowInfo.CellRangeTextDirectionActions;
			}
			TableCellInfo tableCellInfo = propertyContainer.TableCellInfo;
			if (tableCellInfo != null)
				Info.CellShadings = tableCellInfo.CellShadings;
		}
		#region ITableCellPropertiesAdapterEx Members
		public DocTableCellsInfo Info { get; set; }
		#endregion
	}

	public class RowLeftAndCellWidths {
		/// <summary>
		/// Readonly and created in the constructor, so callers add widths to this one list but
		/// cannot replace it.
		/// </summary>
		readonly List<int> cellWidths;
		public RowLeftAndCellWidths() {
			this.cellWidths = new List<int>();
		}
		public int RowLeft { get; set; }
		public List<int> CellWidths { get { return cellWidths; } }
	}
}
