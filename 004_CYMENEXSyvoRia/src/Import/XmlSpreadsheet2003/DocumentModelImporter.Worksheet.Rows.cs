/*
 * Reads a row element of an XML Spreadsheet 2003 worksheet into the row collection and hands its
 * cell elements to CellDestination with the current row. One element can cover several rows
 * through Span, and each of them gets the same visibility, height, custom-height and format
 * settings. lastRowIndex persists across elements of the same collection, so a row without an
 * index follows the previous one. Closing the element removes all the rows it created when the
 * last of them is still a default empty row. The instance is cached per thread and reset for each
 * element.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using CYMENEX.Drawing;
using CYMENEX.Text;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Export;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public class RowDestination : ElementDestination<XmlSpreadsheet2003Importer> {
		/// <summary>
		/// Fallback height in model units, also compared against when rows are imported with zero
		/// height.
		/// </summary>
		const float DefaultRowHeightInModelUnits = 300f; 
		static readonly ElementHandlerTable<XmlSpreadsheet2003Importer> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<XmlSpreadsheet2003Importer> CreateElementHandlerTable() {
			ElementHandlerTable<XmlSpreadsheet2003Importer> result = new ElementHandlerTable<XmlSpreadsheet2003Importer>();
			result.Add(XmlSpreadsheet2003Keys.CellTag, OnCell);
			return result;
		}
		[ThreadStatic]
		static RowDestination instance;
		IRowCollection rows;
		/// <summary>
		/// Zero-based index of the last row written; -1 before any row.
		/// </summary>
		int lastRowIndex = -1;
		Row row;
		/// <summary>
		/// Number of rows the current element covers: Span plus one.
		/// </summary>
		int count;
		public static RowDestination GetInstance(XmlSpreadsheet2003Importer importer, IRowCollection rows) {
			if ((instance == null) || !ReferenceEquals(instance.Importer, importer))
				instance = new RowDestination(importer, rows);
			else
				instance.Reset(rows);
			return instance;
		}
		public static void ClearInstance() {
			instance = null;
		}
		static Destination OnCell(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			// Cells go into the current Row. For a spanned element that is the last row of the
			// span.
			return CellDestination.GetInstance(importer, instance.Row);
		}
		RowDestination(XmlSpreadsheet2003Importer importer, IRowCollection rows)
			: base(importer) {
			this.rows = rows;
		}
		/// <summary>
		/// Fetched lazily at lastRowIndex and cleared on each loop pass, so it always refers to the
		/// latest row.
		/// </summary>
		Row Row {
			get {
				if (row == null)
					row = rows[this.lastRowIndex];
				return row;
			}
		}
		protected override ElementHandlerTable<XmlSpreadsheet2003Importer> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			// Index is one-based. Index 10 sets lastRowIndex to 8, and the loop's increment makes
			// the first row 9. With Span 2 the element covers rows 9 to 11.
			int start = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.IndexAttribute, Int32.MinValue, Importer.SpreadsheetNamespace);
			count = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.SpanAttribute, 0, Importer.SpreadsheetNamespace) + 1;
			float height = Importer.GetWpSTFloatValue(
				reader,
				XmlSpreadsheet2003Keys.HeightAttribute,
				System.Globalization.NumberStyles.Any,
				-1,
				Importer.SpreadsheetNamespace);
			bool isHidden = Importer.GetOnOffValue(reader, XmlSpreadsheet2003Keys.HiddenAttribute, false, Importer.SpreadsheetNamespace);
			string styleId = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.StyleIdAttribute, Importer.SpreadsheetNamespace);
			int styleIndex;
			int styleFormatIndex = -1;
			if (!String.IsNullOrEmpty(styleId) && Importer.StyleSheet.CellFormatIndexTable.TryGetValue(styleId, out styleIndex)) {
				if (styleIndex >= 0) {
					if (Importer.StyleSheet.CellFormatTable.ContainsKey(styleIndex))
						styleFormatIndex = Importer.StyleSheet.CellFormatTable[styleIndex];
				}
			}
			// True unless the AutoFitHeight attribute is on.
			bool autoFit = !Importer.GetOnOffValue(reader, XmlSpreadsheet2003Keys.AutoFitHeightAttribute, false, Importer.SpreadsheetNamespace);
			if (start != Int32.MinValue)
				lastRowIndex = start - 2;
			// A parsed height is converted from points to model units and capped at 8190 twips. A
			// missing height stays -1.
			if (height >= 0) {
				float maxHight = 8190 /* ST_TwipsMeasure */;
				maxHight = Importer.DocumentModel.UnitConverter.TwipsToModelUnits((int)maxHight);
				height = Math.Min(Importer.DocumentModel.UnitConverter.PointsToModelUnitsF(height), maxHight);
			}
			SheetFormatProperties sheetFormatProperties = Importer.CurrentWorksheet.Properties.FormatProperties;
			// When importing with zero height, the first qualifying auto-fit row with a positive
			// height sets the sheet's default row height, as long as none is set and it is not
			// custom.
			if (Importer.IsZeroHeight && autoFit && !sheetFormatProperties.IsCustomHeight && sheetFormatProperties.DefaultRowHeight == 0 && height > 0)
				sheetFormatProperties.SetDefaultRowHeightCore(height);
			for (int i = 0; i < count; i++) {
				row = null;
				this.lastRowIndex++;
				// A height of exactly 0 hides the row whatever the Hidden attribute says.
				rows.RowsVisibility.OnRowVisibilityChange(this.lastRowIndex, height == 0 ? true : isHidden);
				float newRowHeight = height;
				// A missing height, or one equal to a custom default, also takes the auto-fit
				// path. A missing height then uses the importer's default if that is non-negative;
				// otherwise auto-fit is turned off.
				if ((autoFit || (Importer.IsCustomDefaultRowHeight && (height < 0 || height == Importer.DefaultRowHeight)))) {
					autoFit = true;
					if (height < 0)
						if (Importer.DefaultRowHeight < 0)
							autoFit = false;
						else
							newRowHeight = Importer.DefaultRowHeight;
				}
				if (autoFit) {
					// When importing with zero height, a row whose height equals the fallback
					// constant is given no explicit height. A negative height is stored as 0.
					if (!Importer.IsZeroHeight || newRowHeight != DefaultRowHeightInModelUnits) {
						Row.SetHeightCore(newRowHeight >= 0 ? newRowHeight : 0);
						Row.SetIsCustomHeightCore(autoFit);
					}
				} else {
					// A row without auto-fit gets a height only when enhanced row heights are on.
					// The height used is the parsed one, then the importer's default, then the
					// constant.
					if (Importer.DocumentModel.CompatibilityOptions.EnhancedRowHeight) {
						RowHeightHelper.SetImportedHeight(Row, height >= 0 ? newRowHeight : Importer.DefaultRowHeight >= 0 ? Importer.DefaultRowHeight : DefaultRowHeightInModelUnits, Importer.DocumentModel);;
						Row.SetIsCustomHeightCore(autoFit);
					}
				}
				if(styleFormatIndex != -1) {
					// A style that maps to the default cell format only marks the row as
					// custom-formatted; any other format index is set on the row.
					if (styleFormatIndex != Importer.DocumentModel.StyleSheet.DefaultCellFormatIndex)
						Row.SetIndexInitial(styleFormatIndex);
					else 
						Row.IsCustomFormat = true;
				}
			}
			Importer.IndicateProgress();
		}
		public override void ProcessElementClose(XmlReader reader) {
			// With lastRowIndex 11 and count 3, rows 9 to 11 are removed. Nothing is removed while
			// the cached row is null.
			if (this.row != null && this.row.IsDefaultEmptyRow())
				rows.RemoveRange(lastRowIndex - count + 1, count);
		}
		/// <summary>
		/// A different collection restarts numbering at -1. The same collection keeps lastRowIndex,
		/// so the next element continues after it.
		/// </summary>
		public void Reset(IRowCollection rows) {
			row = null;
			count = 0;
			if (!ReferenceEquals(rows, this.rows)) {
				lastRowIndex = -1;
				this.rows = rows;
			}
		}
	}
}
