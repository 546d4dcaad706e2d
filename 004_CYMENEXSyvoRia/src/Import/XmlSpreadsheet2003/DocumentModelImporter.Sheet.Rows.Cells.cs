/*
 * Reads the cells of an XML Spreadsheet 2003 worksheet row into the document model.
 * CellDestination handles each cell element. It keeps a column position across the cells of a row
 * and picks a format from the cell's style, or else from the row or the column. It then applies
 * the formula, hyperlink and merge attributes, and hands nested comment and data elements to their
 * own destinations. CellDataDestination turns the data element's text into a typed value, and
 * sends string content through the importer's rich-text parts into the shared string table. Both
 * destinations keep one instance per thread, which is reset for each row or cell; the
 * FormattedData classes hold the tags, attributes and text parsed from rich string content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Text;
using CYMENEX.Common;
using CYMENEX.Pdf.Fonts;
using CYMENEX.SyvoRia.Export;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Utils;
using System.Collections;
using CYMENEX.Utils;
using CYMENEX.Office;
#region XmlSpreadsheet2003 namespace
namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	#region CellDestination
	/// <summary>
	/// Handles one cell element. The same instance serves every cell of a row, so a cell without an
	/// index attribute continues from the column left by the previous cell or merged span.
	/// </summary>
	public class CellDestination : ElementDestination<XmlSpreadsheet2003Importer> {
		/// <summary>
		/// Maps the child element names (comment and data) to the handlers that create their
		/// destinations.
		/// </summary>
		static readonly ElementHandlerTable<XmlSpreadsheet2003Importer> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<XmlSpreadsheet2003Importer> CreateElementHandlerTable() {
			ElementHandlerTable<XmlSpreadsheet2003Importer> result = new ElementHandlerTable<XmlSpreadsheet2003Importer>();
			result.Add(XmlSpreadsheet2003Keys.CommentTag, OnComment);
			result.Add(XmlSpreadsheet2003Keys.DataTag, OnCellData);
			return result;
		}
		/// <summary>
		/// One cached instance per thread. OnComment and OnCellData read the current cell through
		/// this static field, so they depend on it being the instance that is processing the
		/// enclosing cell.
		/// </summary>
		[ThreadStatic]
		static CellDestination instance;
		Row row;
		ICell cell;
		/// <summary>
		/// Zero-based column of the current cell. -1 means no cell has been read in this row yet,
		/// so a first cell without an index lands in column 0.
		/// </summary>
		int currentColumnIndex = -1;
		/// <summary>
		/// The model's flag as it stood when the cell opened, restored when the cell closes.
		/// </summary>
		bool suppressCellValueAssignment;
		/// <summary>
		/// Created on the first merge and kept across rows of the same sheet, so merged ranges from
		/// earlier rows are checked against later ones. Reset drops it when the next row belongs to
		/// another sheet.
		/// </summary>
		MergedCellsRangeOverlapChecker overlapChecker;
		/// <summary>
		/// Builds a new instance when there is none or it belongs to another importer. Otherwise it
		/// resets the cached one for the given row, which keeps the column position when the row is
		/// the same one.
		/// </summary>
		public static CellDestination GetInstance(XmlSpreadsheet2003Importer importer, Row row) {
			if ((instance == null) || !ReferenceEquals(instance.Importer, importer))
				instance = new CellDestination(importer, row);
			else
				instance.Reset(row);
			return instance;
		}
		public static void ClearInstance() {
			instance = null;
		}
		static Destination OnComment(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			importer.CancellationProvider.ThrowIfCancellationRequested();
			// The comment is attached at the position of the cell that is currently open.
			return new CommentDestination(importer, instance.Cell.Position);
		}
		static Destination OnCellData(XmlSpreadsheet2003Importer importer, XmlReader reader) {
			return CellDataDestination.GetInstance(importer, instance.Cell);
		}
		CellDestination(XmlSpreadsheet2003Importer importer, Row row)
			: base(importer) {
			this.row = row;
		}
		protected override ElementHandlerTable<XmlSpreadsheet2003Importer> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Fetched lazily from the row at the current column and cached until Reset clears it. It
		/// stays null while no column has been set.
		/// </summary>
		ICell Cell {
			get {
				if (cell == null) {
					if (this.currentColumnIndex != -1 && this.row != null)
						cell = row[this.currentColumnIndex];
				}
				return cell;
			}
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The flag is cleared while the cell is read so that its value gets assigned.
			// ProcessElementClose puts the saved value back.
			suppressCellValueAssignment = Importer.DocumentModel.SuppressCellValueAssignment;
			Importer.DocumentModel.SuppressCellValueAssignment = false;
			// The index attribute is one-based. Index="5" sets column 4; with no index the column
			// moves one past the previous cell, so the next cell goes to column 5.
			int index = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.IndexAttribute, -1, Importer.SpreadsheetNamespace);
			if (index < 0)
				currentColumnIndex++;
			else
				currentColumnIndex = index - 1;
			string styleId;
			int formatIndex = -1;
			styleId = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.StyleIdAttribute, Importer.SpreadsheetNamespace);
			// With no style id, the cell takes the row's format if it differs from the default, or
			// else the column's format if that differs. The default is the entry stored under key
			// 0, or 0 if there is none. If both match the default, formatIndex stays -1 and the
			// cell's format is left alone.
			if (String.IsNullOrEmpty(styleId)) {
				int defaultFormatIndex;
				if (!Importer.StyleSheet.CellFormatTable.TryGetValue(0, out defaultFormatIndex))
					defaultFormatIndex = 0;
				if (row.FormatIndex != defaultFormatIndex) 
					formatIndex = row.FormatIndex;
				else { 
					ColumnInfo columnRange = Importer.CurrentWorksheet.Columns.GetReadonlyColumnRange(currentColumnIndex);
					int columnFormatIndex = columnRange.FormatIndex;
					if (columnFormatIndex != defaultFormatIndex)
						formatIndex = columnFormatIndex;
				}
			} else {
				// A style id is mapped to a style index and then to a cell format index. A style
				// index of 0 or a missing entry leaves formatIndex at -1.
				int styleIndex;
				if (Importer.StyleSheet.CellFormatIndexTable.TryGetValue(styleId, out styleIndex)) {
					if (styleIndex > 0) {
						int index2;
						if (Importer.StyleSheet.CellFormatTable.TryGetValue(styleIndex, out index2))
							formatIndex = index2;
					}
				}
			}
			if (formatIndex != -1) 
				Cell.SetCellFormatIndex(formatIndex);
			// The merge step runs last: it uses the resolved format for the covered cells and
			// moves the column past the merged span.
			ReadFormula(reader);
			ReadHyperlink(reader);
			ReadMergeCells(reader, formatIndex);
		}
		public override void ProcessElementClose(XmlReader reader) {
			// A formula cell that received no value is marked for recalculation, and the model is
			// flagged to recalculate after loading.
			if(Cell.HasFormula && Cell.HasNoValue) {
				Cell.FormulaInfo.MarkUpForRecalculation();
				Importer.DocumentModel.RecalculateAfterLoad = true;
			}
			Importer.DocumentModel.SuppressCellValueAssignment = suppressCellValueAssignment;
		}
		/// <summary>
		/// Reads the formula attribute. The cell is pushed as the data context's current cell while
		/// the formula is built and popped in finally, so the context is restored even if building
		/// fails. An ArrayRange attribute turns it into an array formula over that range; otherwise
		/// the formula is set on this cell alone.
		/// </summary>
		void ReadFormula(XmlReader reader) {
			string formula = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.FormulaAttribute, Importer.SpreadsheetNamespace);
			if (!String.IsNullOrEmpty(formula)) {
				try {
					Importer.DocumentModel.DataContext.PushCurrentCell(Cell);
					CellRange arrayRange = Importer.ReadRCCellRange(reader, Cell.Worksheet, XmlSpreadsheet2003Keys.ArrayRangeAttribute, Importer.SpreadsheetNamespace);
					if (arrayRange != null)
						Cell.Worksheet.CreateArrayCore(formula, arrayRange);
					else {
						Model.Formula modelFormula = new Model.Formula(Cell);
						modelFormula.SetBodyTemporarily(formula, Cell);
						Cell.ApplyFormulaCore(modelFormula);
					}
				}
				finally {
					Importer.DocumentModel.DataContext.PopCurrentCell();
				}
			}
		}
		/// <summary>
		/// Reads the hyperlink attribute. A leading '#' marks a target inside the workbook:
		/// "#Sheet2!A1" becomes an internal link to "Sheet2!A1". Anything else is external. The
		/// display text is the trimmed target, and the screen tip is read from the Excel namespace.
		/// </summary>
		void ReadHyperlink(XmlReader reader) {
			string hrefAttribute = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.HyperlinkReferenceAttribute, Importer.SpreadsheetNamespace);
			if (!String.IsNullOrEmpty(hrefAttribute)) {
				hrefAttribute = hrefAttribute.Trim();
				string tooltip = Importer.ReadAttribute(reader, XmlSpreadsheet2003Keys.HyperlinkScreenTipAttribute, Importer.ExcelNamespace);
				bool isExternal = true;
				if (hrefAttribute.StartsWith("#")) {
					isExternal = false;
					hrefAttribute = hrefAttribute.Substring(1);
				}
				ModelHyperlink link = Cell.Worksheet.CreateHyperlinkCoreFromImport(Cell.GetRange(), hrefAttribute, isExternal);
				link.DisplayText = hrefAttribute;
				if (!String.IsNullOrEmpty(tooltip))
					link.TooltipText = tooltip;
				Cell.Worksheet.Hyperlinks.AddCore(link);
				Importer.CancellationProvider.ThrowIfCancellationRequested();
			}
		}
		/// <summary>
		/// MergeAcross and MergeDown count the extra columns and rows. A cell at zero-based column
		/// 2, row 5 with across 2 and down 1 gives the range (2,5) to (4,6).
		/// </summary>
		void ReadMergeCells(XmlReader reader, int formatIndex) {
			int across = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.MergeAcrossAttribute, 0, Importer.SpreadsheetNamespace);
			int down = Importer.GetIntegerValue(reader, XmlSpreadsheet2003Keys.MergeDownAttribute, 0, Importer.SpreadsheetNamespace);
			if (across != 0 || down != 0) {
				if (overlapChecker == null)
					overlapChecker = new MergedCellsRangeOverlapChecker();
				CellPosition topLeft = Cell.Position;
				CellPosition bottomRight = new CellPosition(topLeft.Column + across, topLeft.Row + down);
				CellRange range = new CellRange(Cell.Worksheet, topLeft, bottomRight);
				CellRangeInfo mergedCellsRangeInfo = new CellRangeInfo(range.TopLeft, range.BottomRight);
				// A range that overlaps an earlier merge is skipped, but the column still advances
				// by across.
				if (overlapChecker.IsNotOverlapped(mergedCellsRangeInfo)) {
					// Every cell in the range gets the format only when a format was resolved. A
					// range that reaches the last column must also start past the middle column,
					// and the same test applies to the last row; otherwise the cells are not
					// filled one by one.
					if (formatIndex != -1 &&
						(range.RightColumnIndex != IndicesChecker.MaxColumnIndex || range.LeftColumnIndex > IndicesChecker.MaxColumnIndex / 2) &&
						(range.BottomRowIndex != IndicesChecker.MaxRowIndex || range.TopRowIndex > IndicesChecker.MaxRowIndex / 2))
						foreach (ICell cell in range.GetAllCellsEnumerable())
							cell.SetCellFormatIndex(formatIndex);
					// The merge is recorded even when no format was resolved.
					Importer.CurrentWorksheet.MergedCells.AddCore(range);
				}
				currentColumnIndex += across;
			}
		}
		/// <summary>
		/// Always clears the cached cell. For a different row it also resets the column to -1, and
		/// drops the overlap checker when that row is on another sheet.
		/// </summary>
		void Reset(Row row) {
			cell = null;
			if (!ReferenceEquals(row, this.row)) {
				if (!ReferenceEquals(row.Sheet, this.row.Sheet))
					this.overlapChecker = null;
				this.row = row;
				this.currentColumnIndex = -1;
			}
		}
	}
	#endregion
	#region CellDataDestination
	/// <summary>
	/// Handles a cell's data element and stores its text in the cell as a number, date, boolean,
	/// string or error value.
	/// </summary>
	public class CellDataDestination : FormattedTextDestination {
		/// <summary>
		/// Maps each data type to its type attribute string. ProcessElementOpen uses it to read the
		/// type and defaults to Number when the attribute is absent.
		/// </summary>
		internal static LazyDictionary<CellDataType, string> CellDataTypeTable = new LazyDictionary<CellDataType, string>(CreateCellDataTypeTable);
		static Dictionary<CellDataType, string> CreateCellDataTypeTable() {
			Dictionary<CellDataType, string> result = new Dictionary<CellDataType, string>();
			result[CellDataType.Number] = XmlSpreadsheet2003Keys.NumberType;
			result[CellDataType.DateTime] = XmlSpreadsheet2003Keys.DateTimeType;
			result[CellDataType.Bool] = XmlSpreadsheet2003Keys.BooleanType;
			result[CellDataType.InlineString] = XmlSpreadsheet2003Keys.StringType;
			result[CellDataType.Error] = XmlSpreadsheet2003Keys.ErrorType;
			return result;
		}
		[ThreadStatic]
		static CellDataDestination instance;
		ICell cell;
		CellDataType dataType;
		/// <summary>
		/// Text captured by ProcessText. Null means no text arrived, and then ApplyCellData assigns
		/// nothing except in the formula-string case.
		/// </summary>
		string cellData;
		/// <summary>
		/// Set from the Excel Ticked attribute; for strings it adds a quote prefix to the cell's
		/// format.
		/// </summary>
		bool ticked;
		public static CellDataDestination GetInstance(XmlSpreadsheet2003Importer importer, ICell cell) {
			if ((instance == null) || !ReferenceEquals(instance.Importer, importer))
				instance = new CellDataDestination(importer, cell);
			else
				instance.Reset(cell);
			return instance;
		}
		public static void ClearInstance() {
			instance = null;
		}
		CellDataDestination(XmlSpreadsheet2003Importer importer, ICell cell)
			: base(importer) {
			this.cell = cell;
		}
		/// <summary>
		/// Clears the text so the previous cell's data is not applied again. The type and ticked
		/// values are re-read on every open.
		/// </summary>
		void Reset(ICell cell) {
			if (!ReferenceEquals(this.cell, cell)) {
				this.cell = cell;
			}
			cellData = null;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.dataType = Importer.GetWpEnumValue(reader, XmlSpreadsheet2003Keys.TypeAttribute, CellDataTypeTable.Value, CellDataType.Number, Importer.SpreadsheetNamespace);
			this.ticked = Importer.GetOnOffValue(reader, XmlSpreadsheet2003Keys.TickedAttribute, false, Importer.ExcelNamespace);
			// For a string on a formula cell, the text is read as a plain string. For a non-empty
			// string on any other cell, the inner XML is parsed into formatted items and applied.
			// This destination then closes and pops itself and lets the destination below process
			// the current node, because ReadInnerXml has already moved the reader past this
			// element.
			if (dataType == CellDataType.InlineString) {
				if (cell.HasFormula) {
					cellData = Importer.InnerReader.ReadString();
					if (reader.IsEmptyElement != true) {
						ProcessElementClose(reader);
						Importer.PopDestination();
					}
				}
				else if(reader.IsEmptyElement != true) {
					string value = Importer.InnerReader.ReadInnerXml();
					FormattedDataParser parser = new FormattedDataParser();
					IList<IFormattedDataItem> items = parser.Parse(value);
					ProcessFormattedData(items);
					ProcessElementClose(reader);
					Importer.PopDestination();
					Importer.PeekDestination().Process(reader);
				}
			}
		}
		/// <summary>
		/// The cell value is assigned before the base class closes.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			ApplyCellData();
			base.ProcessElementClose(reader);
		}
		/// <summary>
		/// Keeps the latest text node as the cell data.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			cellData = reader.Value;
			return true;
		}
		void ApplyCellData() {
			// A formula cell with string type and no text still gets an empty string. Other cells
			// without text stay unchanged.
			if (cellData == null && dataType == CellDataType.InlineString && cell.HasFormula)
				cellData = String.Empty;
			if (cellData == null)
				return;
			switch (dataType) {
				case CellDataType.Number:
					AssignNumericValue(cellData);
					break;
				case CellDataType.DateTime:
					AssignDateTimeValue(cellData, cell.Context);
					break;
				case CellDataType.Bool:
					AssignBooleanValue(cellData, cell.Context);
					break;
				case CellDataType.InlineString:
					AssignStringValue(cellData, cell.Context);
					break;
				case CellDataType.Error:
					AssignErrorValue(cellData, cell.Context);
					break;
				default:
					Importer.ThrowInvalidFile("Invalid cell data type!");
					break;
			}
		}
		/// <summary>
		/// Parses with the invariant culture and Float style, so "1.5E3" gives 1500. "1,5" fails
		/// and leaves an empty value.
		/// </summary>
		void AssignNumericValue(string value) {
			double d;
			if (Double.TryParse(value, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				cell.AssignValueCore(d);
			else
				cell.AssignValueCore(VariantValue.Empty);
		}
		/// <summary>
		/// Parses with the workbook culture and stores the date as the context's serial number;
		/// text that fails to parse gives an empty value.
		/// </summary>
		void AssignDateTimeValue(string value, WorkbookDataContext context) {
			DateTime dt;
			if (DateTime.TryParse(value, context.Culture, DateTimeStyles.None, out dt))
				cell.AssignValueCore(context.ToDateTimeSerialDouble(dt));
			else
				cell.AssignValueCore(VariantValue.Empty);
		}
		void AssignBooleanValue(string value, WorkbookDataContext context) {
			cell.AssignValueCore(CellValueFormatter.GetValueCore(value, context, false).Value.ToBoolean(context));
		}
		/// <summary>
		/// With Ticked set, a copy of the cell's format with QuotePrefix on is registered in the
		/// format cache and assigned to the cell. The string is put at the front of the importer's
		/// rich-text parts without font properties, where ApplyRuns reads it.
		/// </summary>
		void AssignStringValue(string value, WorkbookDataContext context) {
			if (ticked) {
				CellFormat cellFormat = new CellFormat(Importer.DocumentModel);
				cellFormat.BeginUpdate();
				cellFormat.CopyFrom(cell.FormatInfo);
				cellFormat.QuotePrefix = true;
				int cellFormattIndex = Importer.DocumentModel.Cache.CellFormatCache.GetItemIndex(cellFormat);
				cellFormat.EndUpdate();
				cell.SetCellFormatIndex(cellFormattIndex);
			}
			ImportXmlRichTextInfo info = new ImportXmlRichTextInfo();
			info.HasFontProps = false;
			info.Value = value;
			Importer.CurrentRichTextParts.Insert(0, info);
		}
		/// <summary>
		/// Only error names the factory recognises are assigned; any other text leaves the cell
		/// unchanged.
		/// </summary>
		void AssignErrorValue(string value, WorkbookDataContext context) {
			ICellError error;
			if (CellErrorFactory.TryCreateErrorByInvariantName(value, out error))
				cell.AssignValueCore(error.Value);
		}
		/// <summary>
		/// One part without font properties counts as plain text. A formula cell gets the raw
		/// string, and any other cell gets a shared string. Otherwise a formatted item is built
		/// with one part for each rich-text part.
		/// </summary>
		protected override void ApplyRuns() {
			if (IsPlainTextValue()) {
				string value = Importer.CurrentRichTextParts[0].Value;
				if (value == null)
					value = String.Empty;
				if (cell.HasFormula) {
					cell.AssignValueCore(value);
				} else {
					PlainTextStringItem item = new PlainTextStringItem() { Content = value };
					AssignSharedStringValue(item); 
				}
			}
			else {
				FormattedStringItem item = new FormattedStringItem(cell.DocumentModel);
				ISharedStringItem item1 = item; 
				foreach (ImportXmlRichTextInfo info in Importer.CurrentRichTextParts) {
					if (!info.HasFontProps && Importer.CurrentRichTextParts.Count == 1) {
						item1 = new PlainTextStringItem();
						item1.Content = info.Value;
					}
					else {
						// Unset font properties of the part are filled from the cell's font before
						// the comparison. A part that only repeats the cell's font is therefore
						// stored without fonts of its own.
						info.SetFontPropertiesFromCellIfDefault(cell.FormatInfo.FontInfo);
						FormattedStringItemPart part = item.AddNewFormattedStringItemPart();
						part.BeginUpdate();
						part.Content = info.Value;
						if (!IsEqualProperties(info, cell.FormatInfo.FontInfo)) {
							info.ApplyProperties(part.Font);
							part.HasFontProperties = true;
						}
						part.EndUpdate();
					}
				}
				AssignSharedStringValue(item1);
			}
		}
		bool IsPlainTextValue() {
			return Importer.CurrentRichTextParts.Count == 1 && !Importer.CurrentRichTextParts[0].HasFontProps;
		}
		/// <summary>
		/// Registers the item in the worksheet's shared string table and assigns the cell a value
		/// that points to it by index.
		/// </summary>
		void AssignSharedStringValue(ISharedStringItem item) {
			SharedStringIndex index = cell.Worksheet.SharedStringTable.RegisterItem(item);
			VariantValue value = new VariantValue();
			value.SetSharedString(cell.Worksheet.SharedStringTable, index);
			cell.AssignValueCore(value);
		}
		/// <summary>
		/// True only when all ten font properties match the cell's font.
		/// </summary>
		bool IsEqualProperties(ImportXmlRichTextInfo info, RunFontInfo cellFontInfo) {
			return info.Bold == cellFontInfo.Bold &&
				   info.Charset == cellFontInfo.Charset &&
				   info.ColorIndex == cellFontInfo.ColorIndex &&
				   info.FontFamily == cellFontInfo.FontFamily &&
				   info.Italic == cellFontInfo.Italic &&
				   info.Name == cellFontInfo.Name &&
				   info.ScriptType == cellFontInfo.Script &&
				   info.Size == cellFontInfo.Size &&
				   info.StrikeThrough == cellFontInfo.StrikeThrough &&
				   info.UnderlineType == cellFontInfo.Underline;
		}
	}
	#endregion
	/// <summary>
	/// Plain text item from parsed formatted data; Visit sends it to the visitor's text overload.
	/// </summary>
	public class FormattedDataText : IFormattedDataItem {
		public FormattedDataText(string text) {
			Text = text;
		}
		public string Text { get; }
		public void Visit(IFormattedDataVisitor visitor) => visitor.Visit(this);
	}
	/// <summary>
	/// Attribute key made of name and namespace, with a null namespace stored as empty. Equality
	/// and hash use both, so the same name in two namespaces gives two keys. ToString gives
	/// "ss:Size" for namespace "ss" and name "Size".
	/// </summary>
	public class FormattedDataAttr {
		public FormattedDataAttr(string name) : this(name, string.Empty) {
		}
		public FormattedDataAttr(string name, string nameSpace) {
			Name = name;
			NameSpace = nameSpace ?? string.Empty;
		}
		public string NameSpace { get; }
		public string Name { get; }
		public override bool Equals(object obj) {
			FormattedDataAttr objAsAttr = obj as FormattedDataAttr;
			if (objAsAttr == null)
				return false;
			return this.Name == objAsAttr.Name && this.NameSpace == objAsAttr.NameSpace;
		}
		public override int GetHashCode() {
			return Name.GetHashCode() ^ NameSpace.GetHashCode();
		}
		public override string ToString() {
			if (String.IsNullOrEmpty(NameSpace))
				return Name;
			else
				return NameSpace + ":" + Name;
		}
	}
	/// <summary>
	/// Parsed tag with its attributes keyed by name and namespace. GetAttributeValue returns an
	/// empty string for a missing attribute, and the one-argument overload looks in the empty
	/// namespace.
	/// </summary>
	public class FormattedDataTag : IFormattedDataItem {
		public Dictionary<FormattedDataAttr, string> Attributes { get; } = new Dictionary<FormattedDataAttr, string>();
		public FormattedDataTag(string name) {
			Name = name;
		}
		public string Name { get; }
		public void Visit(IFormattedDataVisitor visitor) => visitor.Visit(this);
		public string GetAttributeValue(string name) => GetAttributeValue(name, String.Empty);
		public string GetAttributeValue(string name, string ns) {
			string result;
			if (!Attributes.TryGetValue(new FormattedDataAttr(name, ns), out result))
				result = String.Empty;
			return result;
		}
	}
}
#endregion
