/*
 * Reads WordprocessingML table rows, cells, width and height units, table and cell style
 * references and table look flags into the document model as the importer streams the XML. Each
 * destination type maps child element names to static handlers in a table built once per type. A
 * handler finds its owning destination by peeking the importer's destination stack and returns a
 * new destination for the child element. A row destination adds a model row to its table when the
 * element opens. Each cell destination adds a cell to that row, tracks the paragraph range its
 * content occupies, and on close either merges into the previous cell or initializes itself over
 * that range. Revision infos stored on row and cell destinations become revisions on close only
 * when track changes compatibility is on.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using DocumentModel = CYMENEX.IxriVik.Model;
#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region TableRowDestination
	/// <summary>
	/// Handles a table row element: owns the model row, dispatches cell, row property and
	/// tracked-change children, and creates the row's revisions when the element closes.
	/// </summary>
	public class TableRowDestination : ElementDestination, IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo>, IRevisionHolderDestination<ImportTableRowInsertRevisionInfo>,
		IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo> {
		#region Static Members
		/// <summary>
		/// Built once and shared by every row destination, so handlers must be static and reach
		/// instance state through GetThis.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tc", OnCell);
			result.Add("trPr", OnTableRowProperties);
			result.Add("tblPrEx", OnTablePropertiesException);
			result.Add("sdt", OnStructuredDocument);
			result.Add("oMathPara", OnMathParagraph);
			result.Add("oMath", OnMath);
			result.Add("customXml", OnCustomXml);
			result.Add("del", OnDeleted);
			result.Add("ins", OnInserted);
			result.Add("bookmarkStart", OnBookmarkStart);
			result.Add("bookmarkEnd", OnBookmarkEnd);
			result.Add("permStart", OnRangePermissionStart);
			result.Add("permEnd", OnRangePermissionEnd);
			result.Add("moveFromRangeStart", OnContainerMoveFromStart);
			result.Add("moveFromRangeEnd", OnContainerMoveFromEnd);
			result.Add("moveToRangeStart", OnContainerMoveToStart);
			result.Add("moveToRangeEnd", OnContainerMoveToEnd);
			result.Add("moveFrom", OnMoveFrom);
			result.Add("moveTo", OnMoveTo);
			return result;
		}
		/// <summary>
		/// The cast assumes a row destination is on top of the importer's stack, which holds while
		/// its own child handlers run; calling this from another context would throw
		/// InvalidCastException.
		/// </summary>
		protected static TableRowDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (TableRowDestination)importer.PeekDestination();
		}
		#endregion
		/// <summary>
		/// Created in the constructor but only added to the table's rows in ProcessElementOpen.
		/// </summary>
		readonly CYMENEX.IxriVik.Model.TableRow row;
		public TableRowDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.Table table, TableProperties tablePropertiesException) : base(importer) {
			this.row = new CYMENEX.IxriVik.Model.TableRow(table, 0, tablePropertiesException);
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected internal CYMENEX.IxriVik.Model.TableRow Row { get { return row; } }
		/// <summary>
		/// Passes this row destination so the cell can reach the model row and set the row's format
		/// change revision info.
		/// </summary>
		static Destination OnCell(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellDestination(importer, GetThis(importer));
		}
		protected static Destination OnTableRowProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return GetThis(importer).CreateTableRowPropertiesDestination(importer);
		}
		/// <summary>
		/// A tblPrEx child writes into the row's TablePropertiesException properties object.
		/// </summary>
		static Destination OnTablePropertiesException(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TablePropertiesDestinationBase(importer, GetThis(importer).Row.TablePropertiesException);
		}
		static Destination OnCustomXml(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CustomXmlDestination(importer);
		}
		static Destination OnDeleted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateDeletedRunContentDestination();
		}
		static Destination OnInserted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateInsertedRunContentDestianation();
		}
		static Destination OnBookmarkStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkStartElementDestination(reader);
		}
		static Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkEndElementDestination(reader);
		}
		protected static Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionStartElementDestination(importer);
		}
		protected static Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionEndElementDestination(importer);
		}
		static Destination OnContainerMoveFromStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromStartDestination();
		}
		static Destination OnContainerMoveFromEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromEndDestination();
		}
		static Destination OnContainerMoveToStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToStartDestination();
		}
		static Destination OnContainerMoveToEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToEndDestination();
		}
		static Destination OnMoveFrom(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveFromDestination();
		}
		static Destination OnMoveTo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveToDestination();
		}
		#region IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo> Members
		/// <summary>
		/// Backed by a real field, not an auto-property, because the internal wrapper below needs a
		/// setter that cell destinations use.
		/// </summary>
		ImportTableRowFormatChangeRevisionInfo revisionInfo;
		ImportTableRowFormatChangeRevisionInfo IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo>.RevisionInfo {
			get { return revisionInfo; }
			set { revisionInfo = value; }
		}
		/// <summary>
		/// Routes through the explicit interface implementation so the interface and this wrapper
		/// share one field; TableCellDestination sets it when a cell has a format change but the
		/// row has none.
		/// </summary>
		internal ImportTableRowFormatChangeRevisionInfo TableRowFormatChangeRevisionInfo {
			get { return ((IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo>)this).RevisionInfo; }
			set { ((IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo>)this).RevisionInfo = value; }
		}
		#endregion
		#region IRevisionHolderDestination<ImportTableRowInsertRevisionInfo> Members
		ImportTableRowInsertRevisionInfo IRevisionHolderDestination<ImportTableRowInsertRevisionInfo>.RevisionInfo { get; set; }
		ImportTableRowInsertRevisionInfo TableRowInsertRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableRowInsertRevisionInfo>)this).RevisionInfo; } }
		#endregion
		#region IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo> Members
		ImportTableRowDeleteRevisionInfo IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo>.RevisionInfo { get; set; }
		ImportTableRowDeleteRevisionInfo TableRowDeleteRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo>)this).RevisionInfo; } }
		#endregion
		/// <summary>
		/// Appending on open means the row is already in the table when its cells open and add
		/// themselves to Row.Cells.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			row.Table.Rows.AddInternal(row);
		}
		/// <summary>
		/// Cells are nested inside the row, so they close first; a format change info a cell set on
		/// this row is therefore turned into a revision here. Infos left null are skipped by the
		/// null-conditional calls.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			ImportInputPositionBase position = Importer.Position;
			TableRowFormatChangeRevisionInfo?.CreateRevision(position);
			TableRowInsertRevisionInfo?.CreateRevision(position);
			TableRowDeleteRevisionInfo?.CreateRevision(position);
		}
		/// <summary>
		/// Virtual so a subclass can supply its own trPr destination; OnTableRowProperties calls it
		/// on the instance from GetThis, so overrides take effect.
		/// </summary>
		protected virtual Destination CreateTableRowPropertiesDestination(WordProcessingMLBaseImporter importer) {
			return new TableRowPropertiesDestination(importer, GetThis(importer));
		}
		static Destination OnStructuredDocument(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new StructuredDocumentDestination(importer);
		}
		static Destination OnMathParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphDestination(importer);
		}
		static Destination OnMath(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathDestination(importer);
		}
	}
	#endregion
	#region TableCellDestination
	/// <summary>
	/// Handles a table cell element: creates the model cell, records which paragraphs belong to it,
	/// and either merges it with the previous cell or initializes it and creates its revisions when
	/// it closes.
	/// </summary>
	public class TableCellDestination : ElementDestination, IRevisionHolderDestination<ImportTableCellFormatChangeRevisionInfo>, IRevisionHolderDestination<ImportTableCellInsertRevisionInfo>,
		IRevisionHolderDestination<ImportTableCellDeleteRevisionInfo>, IRevisionHolderDestination<ImportTableCellMergeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("p", OnParagraph);
			result.Add("tbl", OnTable);
			result.Add("tcPr", OnCellProperies);
			result.Add("bookmarkStart", OnBookmarkStart);
			result.Add("bookmarkEnd", OnBookmarkEnd);
			result.Add("permStart", OnRangePermissionStart);
			result.Add("permEnd", OnRangePermissionEnd);
			result.Add("sdt", OnStructuredDocument);
			result.Add("oMathPara", OnMathParagraph);
			result.Add("oMath", OnMath);
			result.Add("customXml", OnCustomXml);
			result.Add("altChunk", OnAltChunk);
			result.Add("del", OnDeleted);
			result.Add("ins", OnInserted);
			result.Add("moveFromRangeStart", OnContainerMoveFromStart);
			result.Add("moveFromRangeEnd", OnContainerMoveFromEnd);
			result.Add("moveToRangeStart", OnContainerMoveToStart);
			result.Add("moveToRangeEnd", OnContainerMoveToEnd);
			result.Add("moveFrom", OnMoveFrom);
			result.Add("moveTo", OnMoveTo);
			result.Add("gridSpan", OnTableCellColumnSpan);
			return result;
		}
		/// <summary>
		/// Like the row version, valid only while a cell destination is on top of the importer's
		/// stack.
		/// </summary>
		static TableCellDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (TableCellDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Records the paragraph index before this paragraph is read and clears ParagraphRequired,
		/// since the cell now has a paragraph of its own; ProcessElementClose then recomputes the
		/// end index from the position.
		/// </summary>
		static Destination OnParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			TableCellDestination destination = GetThis(importer);
			destination.EndParagraphIndex = importer.Position.ParagraphIndex;
			destination.ParagraphRequired = false;
			return importer.CreateParagraphDestination();
		}
		/// <summary>
		/// A nested table sets ParagraphRequired again, so a cell whose last content is a table
		/// gets a paragraph inserted after it on close; a later p clears the flag.
		/// </summary>
		static Destination OnTable(WordProcessingMLBaseImporter importer, XmlReader reader) {
			TableCellDestination destination = GetThis(importer);
			destination.ParagraphRequired = true;
			return new TableDestination(importer, destination.Cell);
		}
		/// <summary>
		/// A gridSpan child writes the span straight into this cell's properties.
		/// </summary>
		protected static Destination OnTableCellColumnSpan(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellColumnSpanDestination(importer, GetThis(importer).Cell.Properties);
		}
		static Destination OnCellProperies(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellPropertiesDestination(importer, GetThis(importer));
		}
		protected static Destination OnBookmarkStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkStartElementDestination(reader);
		}
		protected static Destination OnBookmarkEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateBookmarkEndElementDestination(reader);
		}
		protected static Destination OnRangePermissionStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionStartElementDestination(importer);
		}
		protected static Destination OnRangePermissionEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RangePermissionEndElementDestination(importer);
		}
		/// <summary>
		/// A structured document block counts as cell content for ParagraphRequired, but
		/// EndParagraphIndex is not updated here.
		/// </summary>
		static Destination OnStructuredDocument(WordProcessingMLBaseImporter importer, XmlReader reader) {
			TableCellDestination destination = GetThis(importer);
			destination.ParagraphRequired = false;
			return new StructuredDocumentDestination(importer);
		}
		static Destination OnMathParagraph(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathParagraphDestination(importer);
		}
		static Destination OnMath(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MathDestination(importer);
		}
		static Destination OnCustomXml(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CustomXmlDestination(importer);
		}
		/// <summary>
		/// Treated like a paragraph: the end index is recorded and no extra paragraph is inserted
		/// on close.
		/// </summary>
		static Destination OnAltChunk(WordProcessingMLBaseImporter importer, XmlReader reader) {
			TableCellDestination destination = GetThis(importer);
			destination.EndParagraphIndex = importer.Position.ParagraphIndex;
			destination.ParagraphRequired = false;
			return new AltChunkDestination(importer, true);
		}
		static Destination OnDeleted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateDeletedRunContentDestination();
		}
		static Destination OnInserted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateInsertedRunContentDestianation();
		}
		static Destination OnContainerMoveFromStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromStartDestination();
		}
		static Destination OnContainerMoveFromEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveFromEndDestination();
		}
		static Destination OnContainerMoveToStart(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToStartDestination();
		}
		static Destination OnContainerMoveToEnd(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateContainerMoveToEndDestination();
		}
		static Destination OnMoveFrom(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveFromDestination();
		}
		static Destination OnMoveTo(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return importer.CreateMoveToDestination();
		}
		#endregion
		readonly CYMENEX.IxriVik.Model.TableCell cell;
		/// <summary>
		/// Taken from the importer position in the constructor, so it is the index of the first
		/// paragraph the cell's content will produce.
		/// </summary>
		ParagraphIndex startParagraphIndex;
		ParagraphIndex endParagraphIndex;
		/// <summary>
		/// Kept so ApplyRevisions can set the row's format change revision info.
		/// </summary>
		readonly TableRowDestination tableRowDestination;
		public TableCellDestination(WordProcessingMLBaseImporter importer, TableRowDestination tableRowDestination)
			: base(importer) {
			this.tableRowDestination = tableRowDestination;
			this.startParagraphIndex = importer.Position.ParagraphIndex;
			this.cell = new CYMENEX.IxriVik.Model.TableCell(tableRowDestination.Row);
			// Starts true so a cell with no paragraph content still gets one inserted on close.
			ParagraphRequired = true;
		}
		#region IRevisionHolderDestination<ImportTableCellFormatChangeRevisionInfo> Members
		ImportTableCellFormatChangeRevisionInfo IRevisionHolderDestination<ImportTableCellFormatChangeRevisionInfo>.RevisionInfo { get; set; }
		ImportTableCellFormatChangeRevisionInfo TableCellFormatChangeRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableCellFormatChangeRevisionInfo>)this).RevisionInfo; } }
		#endregion
		#region IRevisionHolderDestination<ImportTableCellInsertRevisionInfo> Members
		ImportTableCellInsertRevisionInfo IRevisionHolderDestination<ImportTableCellInsertRevisionInfo>.RevisionInfo { get; set; }
		ImportTableCellInsertRevisionInfo TableCellInsertRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableCellInsertRevisionInfo>)this).RevisionInfo; } }
		#endregion
		#region IRevisionHolderDestination<ImportTableCellDeleteRevisionInfo> Members
		ImportTableCellDeleteRevisionInfo IRevisionHolderDestination<ImportTableCellDeleteRevisionInfo>.RevisionInfo { get; set; }
		ImportTableCellDeleteRevisionInfo TableCellDeleteRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableCellDeleteRevisionInfo>)this).RevisionInfo; } }
		#endregion
		#region IRevisionHolderDestination<ImportTableCellMergeRevisionInfo> Members
		ImportTableCellMergeRevisionInfo IRevisionHolderDestination<ImportTableCellMergeRevisionInfo>.RevisionInfo { get; set; }
		ImportTableCellMergeRevisionInfo TableCellMergeRevisionInfo { get { return ((IRevisionHolderDestination<ImportTableCellMergeRevisionInfo>)this).RevisionInfo; } }
		#endregion
		protected internal CYMENEX.IxriVik.Model.TableCell Cell { get { return cell; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected bool ParagraphRequired { get; set; }
		public ParagraphIndex StartParagraphIndex { get { return startParagraphIndex; } set { startParagraphIndex = value; } }
		public ParagraphIndex EndParagraphIndex { get { return endParagraphIndex; } set { endParagraphIndex = value; } }
		public TableRowDestination TableRowDestination => tableRowDestination;
		/// <summary>
		/// Adding on open keeps cells in document order within the row, which MergeWithPreviousCell
		/// relies on when it uses Row.LastCell.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Cell.Row.Cells.AddInternal(cell);
		}
		/// <summary>
		/// A cell in the Continue merging state is folded into the previous cell; its range and
		/// revisions are not processed, and the state is reset to Restart for the next cell.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			if (Importer.CurrentCellMergingState == MergingState.Continue) {
				MergeWithPreviousCell();
				Importer.CurrentCellMergingState = MergingState.Restart;
			}
			else {
				// When a paragraph must be inserted, the end index is the current position, which
				// the inserted paragraph occupies. Otherwise the last paragraph read is the end: a
				// cell starting at index 5 whose paragraphs leave the position at 7 gets the range
				// 5 to 6.
				if (ParagraphRequired) {
					EndParagraphIndex = Importer.Position.ParagraphIndex;
					Importer.Position.PieceTable.InsertParagraphCore(Importer.Position);
				}
				else
					EndParagraphIndex = Importer.Position.ParagraphIndex - 1;
				// Initialization happens before revisions so the revisions see a cell that already
				// spans its paragraphs.
				PieceTable.TableCellsManager.InitializeTableCell(Cell, StartParagraphIndex, EndParagraphIndex);
				ApplyRevisions();
			}
		}
		/// <summary>
		/// Merges this cell into the one before it by widening that cell's span and adding this
		/// cell's preferred width. Example: with this cell at preferred width 1000 and the previous
		/// cell at span 1 and width 2000, the previous cell ends with span 2 and width 3000.
		/// </summary>
		void MergeWithPreviousCell() {
			// Stays 0 when the cell has no preferred width set, so only the span grows.
			int preferredWidth = 0;
			if (cell.Properties.UsePreferredWidth)
				preferredWidth = cell.Properties.PreferredWidth.Value;
			// The width must be read before deletion; once this cell is removed, LastCell is the
			// previous cell.
			Cell.Row.Cells.DeleteInternal(cell);
			Cell.Row.LastCell.ColumnSpan += 1;
			Cell.Row.LastCell.PreferredWidth.Value += preferredWidth;
		}
		/// <summary>
		/// Creates the cell's revisions at the current position, and only when track changes
		/// compatibility is on.
		/// </summary>
		void ApplyRevisions() {
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			ImportInputPositionBase position = Importer.Position;
			if (TableCellFormatChangeRevisionInfo != null) {
				TableCellFormatChangeRevisionInfo?.CreateRevision(position);
				// A cell format change also ensures the row has a format change info with the same
				// author and date, which the row's close then turns into a revision.
				TryCreateTableRowPropertiesChangeRevision(TableCellFormatChangeRevisionInfo.Author, TableCellFormatChangeRevisionInfo.DateTime);
			}
			TableCellInsertRevisionInfo?.CreateRevision(position);
			TableCellDeleteRevisionInfo?.CreateRevision(position);
			TableCellMergeRevisionInfo?.CreateRevision(position);
		}
		/// <summary>
		/// Keeps an existing row format change info, so the first cell to report a change sets the
		/// row's author and date.
		/// </summary>
		void TryCreateTableRowPropertiesChangeRevision(string author, DateTime? dateTime) {
			if (this.TableRowDestination.TableRowFormatChangeRevisionInfo == null)
				this.TableRowDestination.TableRowFormatChangeRevisionInfo = new ImportTableRowFormatChangeRevisionInfo(PieceTable, author, dateTime);
		}
	}
	#endregion
	#region WidthUnitNonNegativeDestination
	/// <summary>
	/// Adds a non-negative check to width validation; a negative width fails IsValid, so
	/// ProcessElementOpen sets the type to Auto and leaves the value as it was.
	/// </summary>
	public class WidthUnitNonNegativeDestination : WidthUnitDestination {
		public WidthUnitNonNegativeDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.WidthUnit widthUnit) : base(importer, widthUnit) {
		}
		protected internal override bool IsValid(int value) {
			return base.IsValid(value) && value >= 0;
		}
	}
	#endregion
	#region WidthUnitDestination
	public class WidthUnitDestination : LeafElementDestination {
		#region Static Members
		/// <summary>
		/// Maps each width unit type to its attribute text for GetWpEnumValue; Lazy builds the
		/// dictionary on first use.
		/// </summary>
		static readonly Lazy<Dictionary<WidthUnitType, string>> widthUnitTypeTable = new Lazy<Dictionary<WidthUnitType, string>>(CreateWidthUnitTypeTable);
		static Dictionary<WidthUnitType, string> CreateWidthUnitTypeTable() {
			Dictionary<WidthUnitType, string> result = new Dictionary<WidthUnitType, string>();
			result.Add(WidthUnitType.Auto, "auto");
			result.Add(WidthUnitType.FiftiethsOfPercent, "pct");
			result.Add(WidthUnitType.Nil, "nil");
			result.Add(WidthUnitType.ModelUnits, "dxa");
			return result;
		}
		#endregion
		/// <summary>
		/// Owned by the caller; this destination only sets its Type and Value.
		/// </summary>
		readonly CYMENEX.IxriVik.Model.WidthUnit widthUnit;
		public WidthUnitDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.WidthUnit widthUnit)
			: base(importer) {
			Guard.ArgumentNotNull(widthUnit, "widthUnit");
			this.widthUnit = widthUnit;
		}
		/// <summary>
		/// int.MinValue is treated as no usable value.
		/// </summary>
		protected internal virtual bool IsValid(int value) {
			return value != int.MinValue;
		}
		/// <summary>
		/// Reads type with Auto as the fallback, then w; only dxa widths are converted from twips,
		/// so w="5000" with type pct is stored as 5000 unchanged.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			CYMENEX.IxriVik.Model.WidthUnitType type = Importer.GetWpEnumValue(reader, "type", widthUnitTypeTable.Value, CYMENEX.IxriVik.Model.WidthUnitType.Auto);
			int value = Importer.GetWpSTIntegerValue(reader, "w");
			if (IsValid(value)) {
				widthUnit.Type = type;
				widthUnit.Value = type == CYMENEX.IxriVik.Model.WidthUnitType.ModelUnits ? DocumentModel.UnitConverter.TwipsToModelUnits(value) : value;
			}
			else
				widthUnit.Type = CYMENEX.IxriVik.Model.WidthUnitType.Auto;
		}
	}
	#endregion
	#region HeightUnitDestination
	/// <summary>
	/// Reads a row height rule and value into a HeightUnit; the rule defaults to Minimum and is set
	/// even when no height value is given.
	/// </summary>
	public class HeightUnitDestination : LeafElementDestination {
		#region Static Members
		/// <summary>
		/// Maps each height unit type to its hRule attribute text; Lazy builds the dictionary on
		/// first use.
		/// </summary>
		static readonly Lazy<Dictionary<HeightUnitType, string>> heightUnitTypeTable = new Lazy<Dictionary<HeightUnitType, string>>(CreateHeightUnitTypeTable);
		static Dictionary<HeightUnitType, string> CreateHeightUnitTypeTable() {
			Dictionary<HeightUnitType, string> result = new Dictionary<HeightUnitType, string>();
			result.Add(HeightUnitType.Auto, "auto");
			result.Add(HeightUnitType.Exact, "exact");
			result.Add(HeightUnitType.Minimum, "atLeast");
			return result;
		}
		#endregion
		readonly CYMENEX.IxriVik.Model.HeightUnit heightUnit;
		public HeightUnitDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.HeightUnit heightUnit)
			: base(importer) {
			Guard.ArgumentNotNull(heightUnit, "heightUnit");
			this.heightUnit = heightUnit;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			CYMENEX.IxriVik.Model.HeightUnitType type = Importer.GetWpEnumValue(reader, "hRule", heightUnitTypeTable.Value, CYMENEX.IxriVik.Model.HeightUnitType.Minimum);
			heightUnit.Type = type;
			// int.MinValue is passed as the default, so a value of int.MinValue means no usable
			// val and the previous height is kept.
			int value = Importer.GetWpSTIntegerValue(reader, "val", int.MinValue);
			// The converted height is made non-negative, so val="-300" stores the same value as
			// val="300".
			if (value != int.MinValue)
				heightUnit.Value = Math.Abs(DocumentModel.UnitConverter.TwipsToModelUnits(value));
		}
	}
	#endregion
	#region TableStyleDestinationBase
	/// <summary>
	/// Resolves a style name from the val attribute to a table style index; subclasses decide what
	/// to do with the result.
	/// </summary>
	public abstract class TableStyleDestinationBase : LeafElementDestination {
		/// <summary>
		/// Stays null unless the lookup finds the style, letting subclasses tell a found style from
		/// a missing one.
		/// </summary>
		int? tableStyleIndex;
		protected TableStyleDestinationBase(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected int? TableStyleIndex { get { return tableStyleIndex; } set { tableStyleIndex = value; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string styleName = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			// A negative index means the name was not found, and TableStyleIndex then stays null.
			int styleIndex = Importer.LookupTableStyleIndex(styleName);
			if (styleIndex >= 0)
				tableStyleIndex = styleIndex;
		}
	}
	#endregion
	#region TableStyleRevisionDestination
	/// <summary>
	/// Reports the resolved table style to a table properties change destination.
	/// </summary>
	public class TableStyleRevisionDestination : TableStyleDestinationBase {
		readonly TablePropertiesChangeDestination tablePropertiesChangeDestination;
		public TableStyleRevisionDestination(WordProcessingMLBaseImporter importer, TablePropertiesChangeDestination tablePropertiesChangeDestination)
			: base(importer) {
			this.tablePropertiesChangeDestination = tablePropertiesChangeDestination;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// GetValueOrDefault stores 0 when the style name was not found.
			tablePropertiesChangeDestination.TableStyleIndex = TableStyleIndex.GetValueOrDefault();
		}
	}
	#endregion
	#region TableStyleDestination
	/// <summary>
	/// Sets a table's style from the val attribute; an unknown name leaves the table's current
	/// style unchanged.
	/// </summary>
	public class TableStyleDestination : TableStyleDestinationBase {
		readonly CYMENEX.IxriVik.Model.Table table;
		public TableStyleDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.Table table) : base(importer) {
			this.table = table;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			if (TableStyleIndex.HasValue)
				table.StyleIndex = TableStyleIndex.Value;
		}
	}
	#endregion
	#region TableCellStyleDestination
	/// <summary>
	/// Sets a cell's style from the val attribute, looking the name up among cell styles; a
	/// negative index leaves the cell unchanged.
	/// </summary>
	public class TableCellStyleDestination : LeafElementDestination {
		readonly CYMENEX.IxriVik.Model.TableCell cell;
		public TableCellStyleDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.TableCell cell)
			: base(importer) {
			this.cell = cell;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string styleName = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			int styleIndex = Importer.LookupTableCellStyleIndex(styleName);
			if (styleIndex >= 0)
				cell.SetTableCellStyleIndexCore(styleIndex);
		}
	}
	#endregion
	#region TableLookDestination
	/// <summary>
	/// Reads the table look flags into the table properties.
	/// </summary>
	public class TableLookDestination : TablePropertiesLeafElementDestination {
		public TableLookDestination(WordProcessingMLBaseImporter importer, TableProperties tableProperties)
			: base(importer, tableProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The value is parsed as hexadecimal, so val="00F0" becomes 240 before the cast to
			// TableLookTypes; int.MinValue is the fallback and leaves the existing TableLook
			// unchanged.
			int value = Importer.GetWpSTIntegerValue(reader, "val", System.Globalization.NumberStyles.HexNumber, int.MinValue);
			if (value == int.MinValue)
				return;
			TableProperties.TableLook = (TableLookTypes)value;
		}
	}
	#endregion
}
