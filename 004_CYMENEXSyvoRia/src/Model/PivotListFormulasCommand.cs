/*
 * Adds a new worksheet to the workbook listing the pivot table's calculated fields and calculated
 * items. Each appears as a titled block with Solve Order, name and formula columns, and a fixed
 * note about solve order follows. ExecuteCore registers two cell formats once, then passes a
 * shared row counter through each block so the next block and the note start below the previous
 * one. Names and formulas come from adapters that wrap either a calculated cache field or a
 * calculated item behind the common CalculatedObjectAdapter type.
 */
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	#region PivotListFormulasCommand
	public class PivotListFormulasCommand : SpreadsheetModelCommand {
		readonly PivotTable table;
		public PivotListFormulasCommand(PivotTable table)
			: base(table.Worksheet) {
			this.table = table;
		}
		protected internal override void ExecuteCore() {
			Worksheet calculatedSheet = Worksheet.Workbook.CreateWorksheet();
			this.Worksheet.Workbook.Sheets.Add(calculatedSheet);
			// Both formats are built up front and reused for every header cell.
			int italicCellFormatIndex = GetItalicCellFormatIndex();
			int underlineCellFormatIndex = GetUnderlineCellFormatIndex();
			int row = 0;
			// row is passed by reference. With two fields and one item, the field block fills rows
			// 0 to 3, the item block starts at row 5, and the note begins at row 10.
			FillCollection(calculatedSheet, "Field", GetFields(), ref row, italicCellFormatIndex, underlineCellFormatIndex);
			FillCollection(calculatedSheet, "Item", GetItems(table), ref row, italicCellFormatIndex, underlineCellFormatIndex);
			FillNote(calculatedSheet, row, italicCellFormatIndex);
		}
		IEnumerable<CalculatedObjectAdapter> GetFields() {
			// The loop index is the cache field index, which the adapter needs to look up the
			// caption.
			for (int i = 0; i < table.Cache.CacheFields.Count; i++) {
				IPivotCacheField cacheField = table.Cache.CacheFields[i];
				if (cacheField.IsCalculated)
					yield return new CalculatedFieldAdapter(cacheField, i);
			}
		}
		/// <summary>
		/// Lists every calculated item in cache order. The method is public and static, so it can
		/// be called without a command instance.
		/// </summary>
		public static IEnumerable<CalculatedObjectAdapter> GetItems(PivotTable table) {
			for (int i = 0; i < table.Cache.CalculatedItems.Count; i++) {
				yield return new CalculatedItemAdapter(table.Cache.CalculatedItems[i]);
			}
		}
		void FillCollection(Worksheet sheet, string collectionName, IEnumerable<CalculatedObjectAdapter> items, ref int row, int italicCellFormatIndex, int underlineCellFormatIndex) {
			FillHeader(sheet, row++, "Calculated " + collectionName, italicCellFormatIndex);
			FillTableHeader(sheet, row++, collectionName, underlineCellFormatIndex);
			int counter = 0;
			foreach (CalculatedObjectAdapter item in items) {
				// The first index selects columns 0, 1 and 2 for the solve order, name and
				// formula. The solve order shown is the 1-based position in the listing, taken
				// from counter.
				SetValue(sheet[0, row], ++counter);
				SetValue(sheet[1, row], item.GetName(table));
				// The formula text gets a leading "= " but is stored as a shared string value.
				SetValue(sheet[2, row++], "= " + item.GetFormula(table));
			}
			// Leaves one blank row after each block.
			row = row + 1;
		}
		void FillHeader(Worksheet sheet, int row, string header, int italicCellFormatIndex) {
			ICell cell = sheet[0, row];
			cell.ChangeFormatIndex(italicCellFormatIndex, DocumentModelChangeActions.None);
			SetValue(cell, header);
		}
		void FillTableHeader(Worksheet sheet, int row, string collectionName, int underlineCellFormatIndex) {
			ICell cell = sheet[0, row];
			cell.ChangeFormatIndex(underlineCellFormatIndex, DocumentModelChangeActions.None);
			SetValue(cell, "Solve Order");
			cell = sheet[1, row];
			cell.ChangeFormatIndex(underlineCellFormatIndex, DocumentModelChangeActions.None);
			SetValue(cell, collectionName);
			cell = sheet[2, row];
			cell.ChangeFormatIndex(underlineCellFormatIndex, DocumentModelChangeActions.None);
			SetValue(cell, "Formula");
		}
		void FillNote(Worksheet sheet, int row, int italicCellFormatIndex) {
			// Skips one more row, so two blank rows separate the item block from the note.
			row++;
			ICell cell = sheet[0, row];
			cell.ChangeFormatIndex(italicCellFormatIndex, DocumentModelChangeActions.None);
			SetValue(cell, "Note:");
			SetValue(sheet[1, row], "When a cell is updated by more than one formula,");
			SetValue(sheet[1, row + 1], "the value is set by the formula with the last solve order.");
			// Row + 2 is left empty, splitting the note into two paragraphs.
			SetValue(sheet[1, row + 3], "To change the solve order for multiple calculated items or fields,");
			SetValue(sheet[1, row + 4], "on the Options tab, in the Calculations group, click Fields, Items, & Sets, and then click Solve Order.");
		}
		void SetValue(ICell cell, string value) {
			// Strings are registered in the shared string table, and the cell receives a reference
			// to that entry.
			SharedStringIndex stringIndex = DocumentModel.SharedStringTable.RegisterString(value);
			VariantValue variantValue = VariantValue.FromSharedString(stringIndex.ToInt());
			cell.PrepareAndAssignValue(variantValue);
		}
		void SetValue(ICell cell, int value) {
			// Numbers are stored as doubles.
			VariantValue variantValue = (double)value;
			cell.PrepareAndAssignValue(variantValue);
		}
		/// <summary>
		/// Builds a bold italic variant of the default cell format's font on a copy of that format.
		/// Registering the font and then the cell format in their caches yields reusable indices.
		/// </summary>
		int GetItalicCellFormatIndex() {
			CellFormat cellFormat = DocumentModel.StyleSheet.DefaultCellFormat.Clone() as CellFormat;
			RunFontInfo fontInfo = cellFormat.FontInfo.Clone();
			fontInfo.Bold = true;
			fontInfo.Italic = true;
			int fontInfoIndex = DocumentModel.Cache.FontInfoCache.GetItemIndex(fontInfo);
			cellFormat.ApplyFont = true;
			cellFormat.AssignFontIndex(fontInfoIndex);
			return DocumentModel.Cache.CellFormatCache.GetItemIndex(cellFormat);
		}
		/// <summary>
		/// Builds a copy of the default cell format with a bold font and a thin black bottom
		/// border, used for the column header row.
		/// </summary>
		int GetUnderlineCellFormatIndex() {
			CellFormat cellFormat = DocumentModel.StyleSheet.DefaultCellFormat.Clone() as CellFormat;
			RunFontInfo fontInfo = cellFormat.FontInfo.Clone();
			fontInfo.Bold = true;
			int fontInfoIndex = DocumentModel.Cache.FontInfoCache.GetItemIndex(fontInfo);
			cellFormat.ApplyFont = true;
			cellFormat.AssignFontIndex(fontInfoIndex);
			BorderInfo borderInfo = cellFormat.BorderInfo.Clone();
			borderInfo.BottomColorIndex = ColorModelInfo.GetColorIndex(DocumentModel.Cache.ColorModelInfoCache, Color.Black);
			borderInfo.BottomLineStyle = XlBorderLineStyle.Thin;
			int borderInfoIndex = DocumentModel.Cache.BorderInfoCache.GetItemIndex(borderInfo);
			cellFormat.ApplyBorder = true;
			cellFormat.AssignBorderIndex(borderInfoIndex);
			return DocumentModel.Cache.CellFormatCache.GetItemIndex(cellFormat);
		}
	}
	#endregion
	#region CalculatedFieldAdapter
	public class CalculatedFieldAdapter : CalculatedObjectAdapter {
		readonly IPivotCacheField cacheField;
		readonly int fieldIndex;
		public CalculatedFieldAdapter(IPivotCacheField cacheField, int fieldIndex) {
			this.cacheField = cacheField;
			this.fieldIndex = fieldIndex;
		}
		public string GetFormula(PivotTable table) {
			return cacheField.GetFormula(table);
		}
		public string GetName(PivotTable table) {
			string name = table.GetFieldCaption(fieldIndex);
			// Captions that are not valid identifiers are quoted, with inner single quotes
			// doubled, so it's becomes 'it''s'.
			if (!ParserIdentifiers.IsValidIdentifier(name))
				return "'" + name.Replace("'", "''") + "'";
			else
				return name;
		}
	}
	#endregion
	#region CalculatedItemAdapter
	public class CalculatedItemAdapter : CalculatedObjectAdapter {
		readonly PivotCacheCalculatedItem item;
		public CalculatedItemAdapter(PivotCacheCalculatedItem item) {
			this.item = item;
		}
		public string GetFormula(PivotTable table) {
			int fieldIndex = -1;
			// The field index is passed only when the item references a single field; otherwise -1
			// is passed.
			if (item.PivotArea.References.Count == 1)
				fieldIndex = (int)item.PivotArea.References[0].Field.Value;
			return item.GetFormula(table, fieldIndex);
		}
		public string GetName(PivotTable table) {
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			DocumentModel model = table.Worksheet.Workbook;
			// Each reference becomes Field[Item] using the table's captions, and the parts are
			// joined by single spaces, as in Region[East] Product[Tea].
			foreach (PivotAreaReference reference in item.PivotArea.References) {
				int fieldIndex = (int)reference.Field.Value;
				int itemIndex = (int)reference.SharedItemsIndex[0];
				// The reference's shared item index is translated to a position in the field's
				// pivot item list before the header caption is looked up.
				int sharedItemIndex = table.Fields[fieldIndex].Items.GetIndexBySharedItemIndex(itemIndex);
				FormattedVariantValue cellValue = PivotRefreshDataOnWorksheetCommand.GetItemHeaderCaption(table, fieldIndex, sharedItemIndex, model.DataContext);
				NumberFormat numberFormat = model.Cache.NumberFormatCache[cellValue.NumberFormatId];
				string fieldCaption = table.GetFieldCaption(fieldIndex);
				// The item caption is the header value rendered as text with the number format
				// attached to that value.
				string itemCaption = numberFormat.Format(cellValue.Value, model.DataContext).Text;
				AppendIdentifier(fieldCaption, builder);
				builder.Append("[");
				AppendIdentifier(itemCaption, builder);
				builder.Append("] ");
			}
			if (builder.Length > 0)
				builder.Remove(builder.Length - 1, 1);
			return builder.ToString();
		}
		void AppendIdentifier(string caption, System.Text.StringBuilder sb) {
			if (!ParserIdentifiers.IsValidIdentifier(caption)) {
				sb.Append("'");
				sb.Append(caption.Replace("'", "''"));
				sb.Append("'");
			}
			else
				sb.Append(caption);
		}
	}
	#endregion
}
