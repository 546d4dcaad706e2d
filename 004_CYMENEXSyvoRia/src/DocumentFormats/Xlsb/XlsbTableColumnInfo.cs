/*
 * Collects what the XLSB reader gathers for one table column: ids, totals-row function, three
 * differential format indexes, three cell style names, formulas and XML properties. These are
 * applied when the model TableColumn is created. AssignTableColumnInfoProperties sets the plain
 * values inside one BeginUpdate/EndUpdate batch. It then maps the file's format indexes through
 * the importer's style sheet and resolves the style names. It acts only when the builder is an
 * XlsbContentBuilder.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Import.Xls;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
	#region XlsbTableColumnInfo
	public class XlsbTableColumnInfo : TableColumnInfoBase {
		#region Properties
		public int IdField { get; set; }
		public TotalsRowFunctionType TotalsRowFunctionType { get; set; }
		public int HeaderRowFormatIndex { get; set; }
		public int InsertRowFormatIndex { get; set; }
		public int TotalRowFormatIndex { get; set; }
		public int QsifId { get; set; }
		public override string CaptionName { get; set; }
		public override string TotalString { get; set; }
		/// <summary>
		/// An empty Name keeps the unique name the base class gives the column.
		/// </summary>
		public XLNullableWideString Name { get; set; } = new XLNullableWideString();
		public XLNullableWideString StyleHeader { get; set; } = new XLNullableWideString();
		public XLNullableWideString StyleData { get; set; } = new XLNullableWideString();
		public XLNullableWideString StyleAgg { get; set; } = new XLNullableWideString();
		/// <summary>
		/// Filled by the formula commands' Execute while the nested records are read.
		/// </summary>
		public List<XlsbTableFormulaInfo> Formulas { get; } = new List<XlsbTableFormulaInfo>();
		public XmlColumnProperties XmlProperties { get; set; }
		#endregion
		#region Methods
		/// <summary>
		/// The stored name replaces the column's unique name only when it is non-empty.
		/// </summary>
		protected internal override TableColumn CreateTableColumnInfo(IContentBuilder contentBuilder) {
			TableColumn column = base.CreateTableColumnInfo(contentBuilder);
			if(!string.IsNullOrEmpty(this.Name.Value))
				column.UniqueName = this.Name.Value;
			return column;
		}
		protected override void AssignTableColumnInfoProperties(TableColumn info, IContentBuilder contentBuilder) {
			XlsbContentBuilder xlsbBuilder = contentBuilder as XlsbContentBuilder;
			// With any other builder type the column is left as the base class made it.
			if (xlsbBuilder == null)
				return;
			Table table = xlsbBuilder.ActiveTable;
			// The number of columns already in the active table; it is compared with zero to tell
			// GetTotalsRowLabel whether this is the first column.
			int columnIndex = table.Columns.Count;
			info.BeginUpdate();
			try {
				info.TotalsRowFunction = this.TotalsRowFunctionType;
				string totalsRowLabel = GetTotalsRowLabel(columnIndex == 0, info.Table.Range, xlsbBuilder);
				if(!string.IsNullOrEmpty(totalsRowLabel))
					info.SetTotalsRowLabelCore(totalsRowLabel);
				if(!string.IsNullOrEmpty(Name.Value))
					info.UniqueName = Name.Value; 
				info.Id = this.IdField;
				// QsifId is applied only to query tables; other table types keep their default
				// field id.
				if (table.TableType == TableType.QueryTable)
					info.QueryTableFieldId = this.QsifId;
				info.SetTotalsRowFunctionCore(info.TotalsRowFunction);
				foreach (XlsbTableFormulaInfo formula in this.Formulas) {
					// Formula types other than CalculatedColumn and TotalRow are ignored.
					switch (formula.FormulaType) {
						case TableFormulaType.CalculatedColumn:
							info.SetColumnFormulaCore(formula.Formula, formula.IsArray);
							break;
						case TableFormulaType.TotalRow:
							info.SetTotalsRowFormulaCore(formula.Formula, formula.IsArray);
							break;
					}
				}
				if (XmlProperties != null)
					info.XmlProperties = XmlProperties;
			}
			finally {
				info.EndUpdate();
			}
			// Format indexes and cell styles are assigned after the update batch has closed.
			AssignDifferentialFormatIndexes(info, xlsbBuilder);
			AssignCellFormatIndexes(xlsbBuilder, info);
		}
   void AssignDifferentialFormatIndexes(TableColumn column, XlsbContentBuilder contentBuilder) {
			AssignDifferentialFormatIndex(contentBuilder, HeaderRowFormatIndex, column, (int)TableColumnFormattingElement.HeaderCell);
			AssignDifferentialFormatIndex(contentBuilder, InsertRowFormatIndex, column, (int)TableColumnFormattingElement.DataCell);
			AssignDifferentialFormatIndex(contentBuilder, TotalRowFormatIndex, column, (int)TableColumnFormattingElement.TotalRowCell);
		}
		void AssignDifferentialFormatIndex(XlsbContentBuilder contentBuilder, int index, TableColumn column, int elementIndex) {
			// The importer's style sheet maps the index read from the file to the model's
			// differential format index.
			int columnFormatIndex = contentBuilder.Importer.StyleSheet.GetDifferentialFormatIndex(index);
			column.AssignDifferentialFormatIndex(elementIndex, columnFormatIndex);
		}
		void AssignCellFormatIndexes(XlsbContentBuilder contentBuilder, TableColumn column) {
			int cellFormatIndex = GetCellStyleIndex(column, contentBuilder, (int)TableColumnFormattingElement.HeaderCell, StyleHeader.Value);
			column.AssignCellFormatIndex((int)TableColumnFormattingElement.HeaderCell, cellFormatIndex);
			cellFormatIndex = GetCellStyleIndex(column, contentBuilder, (int)TableColumnFormattingElement.DataCell, StyleData.Value);
			column.AssignCellFormatIndex((int)TableColumnFormattingElement.DataCell, cellFormatIndex);
			cellFormatIndex = GetCellStyleIndex(column, contentBuilder, (int)TableColumnFormattingElement.TotalRowCell, StyleAgg.Value);
			column.AssignCellFormatIndex((int)TableColumnFormattingElement.TotalRowCell, cellFormatIndex);
		}
		/// <summary>
		/// An empty style name or a name with no matching cell style gives the default cell format
		/// index and leaves the apply flags unchanged. Only a style that is found sets the
		/// apply-cell-style flag for that element.
		/// </summary>
		int GetCellStyleIndex(TableColumn column, XlsbContentBuilder contentBuilder, int elementIndex, string cellStyleName) {
			if (string.IsNullOrEmpty(cellStyleName))
				return contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			CellStyleBase cellStyle = contentBuilder.DocumentModel.StyleSheet.CellStyles.GetCellStyleByName(cellStyleName);
			if (cellStyle == null)
				return contentBuilder.DocumentModel.StyleSheet.DefaultCellFormatIndex;
			AssignApplyCellStyle(column, elementIndex);
			return contentBuilder.Importer.StyleSheet.GetCellFormatIndex(elementIndex, cellStyle);
		}
		void AssignApplyCellStyle(TableColumn column, int elementIndex) {
			// The column's flags are cloned, changed, and assigned back as a packed value instead
			// of being edited in place.
			TableCellStyleApplyFlagsInfo applyFlags = column.ApplyFlagsInfo.Clone();
			applyFlags.SetApplyCellStyle(elementIndex, true);
			column.AssignApplyFlagsIndex(applyFlags.PackedValues);
		}
		#endregion
	}
	#endregion
}
