/*
 * Exports a table as a whole, starting from its outermost table: any table passed in is first
 * walked up through ParentCell links. The exporter state is then chosen by ExportAsNestedTable,
 * and the result is the index of the last paragraph that the state's table helper reports.
 */
#region Using Directives

using System.Diagnostics;
using CYMENEX.Utils;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Export.Rtf {
	public class RtfTableExporter {
		readonly RtfContentExporter exporter;
		bool exportAsNestedTable;
		public RtfTableExporter(RtfContentExporter exporter) {
			Guard.ArgumentNotNull(exporter, "exporter");
			this.exporter = exporter;
		}
		public RtfContentExporter RtfExporter { get { return exporter; } }
		public bool ExportAsNestedTable { get { return exportAsNestedTable; } set { exportAsNestedTable = value; } }
		public ParagraphIndex Export(Table table) {
			RtfTableExporterStateBase state = CreateExporterState(table);
			state.Export();
			return state.TableHelper.GetLastParagraphIndex();
		}
		/// <summary>
		/// Even when a nested table is passed in, the export starts from its root, so the entire
		/// outer table is written.
		/// </summary>
		protected virtual RtfTableExporterStateBase CreateExporterState(Table table) {
			Table rootTable = GetRootTable(table);
			if (ExportAsNestedTable)
				return new RtfNestedTableExporterState(RtfExporter, rootTable, 2);
			else
				return new RtfTableExporterState(RtfExporter, rootTable);
		}
		Table GetRootTable(Table table) {
			while (table.ParentCell != null)
				table = table.ParentCell.Table;
			return table;
		}
		/// <summary>
		/// Counts 1 for a top-level table and adds 1 for each enclosing table; for example, a table
		/// inside a cell of a top-level table gives 2.
		/// </summary>
		int GetNestingLevel(Table table) {
			int result = 1;
			TableCell cell = table.ParentCell;
			while (cell != null) {
				Debug.Assert(cell.Row != null);
				Debug.Assert(cell.Row.Table != null);
				Table parentTable = cell.Row.Table;
				cell = parentTable.ParentCell;
				result++;
			}
			return result;
		}
	}
}
