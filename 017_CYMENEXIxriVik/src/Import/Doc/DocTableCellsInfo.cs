/*
 * Bundles the table-level, row-level and cell-level formatting gathered while importing a DOC
 * table, so that cell property code gets it as one object. Every member is a settable property
 * with no default, so any value not assigned stays null.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;


namespace CYMENEX.IxriVik.Import.Doc {
	public class DocTableCellsInfo {
		/// <summary>
		/// In the shown adapter these two come from the container's table info and stay null when
		/// it has none.
		/// </summary>
		public TableProperties TableProperties { get; set; }
		public TableDefinitionOperand TableDefinition { get; set; }
		public List<CellSpacingOperand> CellMarginsActions { get; set; }
		public IList<CellRangeBordersOperand> CellRangeBordersActions { get; set; }
		public List<TableBordersOverrideOperand> OverrideCellBordersActions { get; set; }
		public List<DocTableBorderColorReference> TopBorders { get; set; }
		public List<DocTableBorderColorReference> LeftBorders { get; set; }
		public List<DocTableBorderColorReference> RightBorders { get; set; }
		public List<DocTableBorderColorReference> BottomBorders { get; set; }
		public List<IDocShadingDescriptor> CellShading1 { get; set; }
		public List<IDocShadingDescriptor> CellShading2 { get; set; }
		public List<IDocShadingDescriptor> CellShading3 { get; set; }
		/// <summary>
		/// Filled from the container's cell info; the per-cell lists around it are filled from row
		/// info.
		/// </summary>
		public List<IDocShadingDescriptor> CellShadings { get; set; }
		public List<IDocShadingDescriptor> DefaultCellsShading { get; set; }
		public List<TableCellWidthOperand> PreferredCellWidths { get; set; }
		public List<CellRangeTextDirectionOperand> CellRangeTextDirectionActions { get; set; }
	}
}
