/*
 * Writes a table style's formatting as binary commands and exposes a table row's table, row and
 * merged cell properties to exporters. The style actions take the style's merged table properties
 * and document model at construction, so the inherited writing actions use them, and only the
 * table indent output is replaced.
 */
using System.IO;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Doc {
	#region DocTableStyleActions
	public class DocTableStyleActions : DocTableActions {
		/// <summary>
		/// The BinaryWriter wraps the caller's stream, so the commands land in that MemoryStream.
		/// </summary>
		public DocTableStyleActions(MemoryStream output, TableStyle tableStyle) : base(new BinaryWriter(output)) {
			TableProperties = tableStyle.GetMergedTableProperties();
			DocumentModel = tableStyle.DocumentModel;
		}
		public override void TableIndentAction() {
			// An explicit table indent wins; if only the left margin flag is set, a zero indent in
			// model units is written instead.
			if (TableProperties.Options.UseTableIndent) {
				DocCommandWidthIndent doc = new DocCommandWidthIndent();
				doc.WidthUnit.ConvertFromWidthUnitInfo(TableProperties.Info.TableIndent, UnitConverter);
				doc.Write(Writer);
			}
			else if (TableProperties.Options.UseLeftMargin) {
				DocCommandWidthIndent doc = new DocCommandWidthIndent();
				doc.WidthUnit.Type = WidthUnitType.ModelUnits;
				doc.WidthUnit.Value = 0;
				doc.Write(Writer);
			}
		}
	}
	#endregion
	#region DocTablePropertiesAdapter
	public class DocTablePropertiesAdapter : ITablePropertiesExportAdapter, ITableRowPropertiesExportAdapter, ITableCellPropertiesExportAdapter {
		readonly TableRow row;
		public DocTablePropertiesAdapter(TableRow row) {
			this.row = row;
		}
		#region ITablePropertiesExportAdapter Members
		/// <summary>
		/// Table-level properties come from the row's parent table, not the row itself.
		/// </summary>
		public TableProperties TableProperties { get { return row.Table.TableProperties; } }
		#endregion
		#region ITableRowPropertiesExportAdapter Members
		public TableRowProperties TableRowProperties { get { return row.Properties; } }
		#endregion
		#region ITableCellPropertiesExportAdapter Members
		public MergedTableCellProperties GetTableCellProperties(TableCell cell) {
			return cell.GetMergedTableCellProperties(false);
		}
		#endregion
	}
	#endregion
}
