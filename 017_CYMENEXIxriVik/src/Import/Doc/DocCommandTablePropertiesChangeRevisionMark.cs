/*
 * When the flag is set, records the current table, row and cell state in the table revision info
 * as a properties-change revision. Table and row properties are copied into fresh objects, and
 * per-cell operand lists are copied into a new DocTableCellsInfo. Several row and cell lists are
 * cleared after copying, so those operands move to the revision record instead of staying on the
 * live row.
 */
using System.Collections.Generic;
using System.IO;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTablePropertiesChangeRevisionMark
	public class DocCommandTablePropertiesChangeRevisionMark : DocCommandBoolPropertyValueBase {
		const short opcode = unchecked((short)0x3668);
		public override short Opcode { get { return opcode; } }
		public override ChangeActionTypes ChangeAction { get { return ChangeActionTypes.Table; } }
		public override void Execute(DocPropertyContainer propertyContainer, BinaryReader dataStreamReader) {
			if (!Value)
				return;
			DocTableRevisionInfo revisionsInfo = propertyContainer.TableRevisionsInfo;
			revisionsInfo.HasPropertiesChangeRevision = true;
			PieceTable pieceTable = propertyContainer.TableInfo.TableProperties.PieceTable;
			// A new TableProperties is created for the revision and filled from the live
			// properties, so the two objects are distinct.
			revisionsInfo.TableProperties = new TableProperties(pieceTable);
			TableInfo tableInfo = propertyContainer.TableInfo;
			if (tableInfo != null)
				revisionsInfo.TableProperties.CopyFrom(propertyContainer.TableInfo.TableProperties);
			// Row properties are always created, even with no current row, but are filled only
			// when TableRowInfo exists.
			revisionsInfo.TableRowProperties = new TableRowProperties(pieceTable);
			DocTableCellsInfo tableCellsInfo = new DocTableCellsInfo();
			TableRowInfo tableRowInfo = propertyContainer.TableRowInfo;
			if (tableRowInfo != null) {
				revisionsInfo.TableRowProperties.CopyFrom(tableRowInfo.TableRowProperties);
				// The definition is cloned, and each list is copied into a new List, so later
				// additions to the row's lists do not reach the revision record.
				tableCellsInfo.TableDefinition = propertyContainer.TableInfo.TableDefinition.Clone();
				tableCellsInfo.CellRangeBordersActions = new List<CellRangeBordersOperand>(tableRowInfo.CellRangeBordersActions);
				tableCellsInfo.OverrideCellBordersActions = new List<TableBordersOverrideOperand>(tableRowInfo.OverrideCellBordersActions);
				tableCellsInfo.TopBorders = new List<DocTableBorderColorReference>(tableRowInfo.TopBorders);
				tableCellsInfo.LeftBorders = new List<DocTableBorderColorReference>(tableRowInfo.LeftBorders);
				tableCellsInfo.RightBorders = new List<DocTableBorderColorReference>(tableRowInfo.RightBorders);
				tableCellsInfo.BottomBorders = new List<DocTableBorderColorReference>(tableRowInfo.BottomBorders);
				tableCellsInfo.CellMarginsActions = new List<CellSpacingOperand>(tableRowInfo.CellMarginsActions);
				// From here on, each copied list is cleared on the row: margins, shadings,
				// preferred widths and text direction actions move to the revision. The border
				// lists and the table definition stay on the row as well.
				tableRowInfo.CellMarginsActions.Clear();
				tableCellsInfo.CellShading1 = new List<IDocShadingDescriptor>(tableRowInfo.CellShading1);
				tableRowInfo.CellShading1.Clear();
				tableCellsInfo.CellShading2 = new List<IDocShadingDescriptor>(tableRowInfo.CellShading2);
				tableRowInfo.CellShading2.Clear();
				tableCellsInfo.CellShading3 = new List<IDocShadingDescriptor>(tableRowInfo.CellShading3);
				tableRowInfo.CellShading3.Clear();
				tableCellsInfo.DefaultCellsShading = new List<IDocShadingDescriptor>(tableRowInfo.DefaultCellsShading);
				tableRowInfo.DefaultCellsShading.Clear();
				tableCellsInfo.PreferredCellWidths = new List<TableCellWidthOperand>(tableRowInfo.PreferredCellWidths);
				tableRowInfo.PreferredCellWidths.Clear();
				tableCellsInfo.CellRangeTextDirectionActions = new List<CellRangeTextDirectionOperand>(tableRowInfo.CellRangeTextDirectionActions);
				tableRowInfo.CellRangeTextDirectionActions.Clear();
				TableCellInfo tableCellInfo = propertyContainer.TableCellInfo;
				// Cell shadings move only when a current cell exists; otherwise this method does
				// not set the revision's CellShadings.
				if (tableCellInfo != null) {
					tableCellsInfo.CellShadings = new List<IDocShadingDescriptor>(tableCellInfo.CellShadings);
					tableCellInfo.CellShadings.Clear();
				}
			}
			// The cells info is assigned even without a row, in which case it holds only what the
			// DocTableCellsInfo constructor set.
			revisionsInfo.Info = tableCellsInfo;
		}
	}
	#endregion
}
