/*
 * Destinations that read table, row and cell property elements, plus destinations for inserted
 * runs, paragraph marks and table rows. Each property class keeps a static table that maps child
 * element names to static handlers. A handler peeks at the importer's destination stack to find
 * the current destination, casts it, and returns a new child destination bound to the properties
 * object that destination holds. A derived class builds its table by calling the base builder and
 * adding names, so it keeps every base handler. ProcessElementOpen calls BeginInit and
 * ProcessElementClose calls EndInit, so all child writes fall between the two calls.
 */
using System;
using System.Xml;
using System.Diagnostics;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region TableCellPropertiesDestinationBase
	/// <summary>
	/// Fills a TableCellProperties from a tcPr-style element; the subclass for a cell's own tcPr
	/// adds more element names and resets the merging state.
	/// </summary>
	public abstract class TableCellPropertiesDestinationBase : TablePropertiesBaseDestination<TableCellProperties> {
		#region Fields
		/// <summary>
		/// Per instance, so each tcPr has its own flag. The
		/// constructor clears it, the hMerge handler sets it, and ProcessElementClose reads it.
		/// </summary>
		bool hMergePresent;
		/// <summary>
		/// Holds the same object passed to the base constructor, so the static handlers can reach
		/// it through GetThis without going through the generic base.
		/// </summary>
		readonly TableCellProperties cellProperties;
		#endregion
		/// <summary>
		/// Returns a fresh table on every call, so a derived class can add entries to its copy
		/// without changing this class's table.
		/// </summary>
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tcW", new ElementHandler(OnTableCellWidth));
			result.Add("tcBorders", new ElementHandler(OnTableCellBorders));
			result.Add("vMerge", new ElementHandler(OnTableCellVerticalMerge));
			result.Add("gridSpan", new ElementHandler(OnTableCellColumnSpan));
			result.Add("hMerge", new ElementHandler(OnTableCellHorizontalMerge));
			result.Add("shd", new ElementHandler(OnShading));
			result.Add("tcMar", new ElementHandler(OnTableCellMargins));
			result.Add("tcFitText", new ElementHandler(OnTableCellFitText));
			result.Add("noWrap", new ElementHandler(OnTableCellNoWrap));
			result.Add("hideMark", new ElementHandler(OnTableCellHideMark));
			result.Add("textDirection", new ElementHandler(OnTableCellTextDirection));
			result.Add("vAlign", new ElementHandler(OnTableCellVerticalAlignment));
			result.Add("cnfStyle", new ElementHandler(OnTableCellConditionalFormatting));
			return result;
		}
		/// <summary>
		/// Handlers are static, so they recover the instance from the top of the destination stack;
		/// this works only while this destination is on top. The Debug.Assert checks that only in
		/// debug builds, and in other builds a wrong type makes the cast throw
		/// InvalidCastException.
		/// </summary>
		static TableCellPropertiesDestinationBase GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TableCellPropertiesDestinationBase);
			return (TableCellPropertiesDestinationBase)importer.PeekDestination();
		}
		static TableCellProperties GetProperties(WordProcessingMLBaseImporter importer) {
			TableCellPropertiesDestinationBase destination = GetThis(importer);
			return destination.cellProperties;
		}
		protected static Destination OnTableCellWidth(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// tcW writes into the PreferredWidth sub-object rather than the whole properties,
			// through the width destination variant that takes non-negative values.
			return new WidthUnitNonNegativeDestination(importer, GetProperties(importer).PreferredWidth);
		}
		protected static Destination OnTableCellBorders(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellBordersDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellVerticalMerge(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellVerticalMergingStateDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellColumnSpan(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellColumnSpanDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellHorizontalMerge(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The flag is set on the tcPr destination found on the stack before the child is
			// returned, so ProcessElementClose of that same instance sees that hMerge was present.
			GetThis(importer).hMergePresent = true;
			return new TableCellHorizontalMergingStateDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellFitText(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellFitTextDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellNoWrap(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellNoWrapDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellMargins(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Cell margins get the CellMargins sub-object; the tblCellMar handler in the table
			// base fills the table's CellMargins the same way.
			return new TableCellMarginsDestination(importer, GetProperties(importer).CellMargins);
		}
		protected static Destination OnTableCellHideMark(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellHideMarkDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellTextDirection(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellTextDirectionDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellVerticalAlignment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellVerticalAlignmentDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellConditionalFormatting(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellConditionalFormattingDestination(importer, GetProperties(importer));
		}
		protected static Destination OnShading(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ShadingDestination(importer, GetProperties(importer));
		}
		/// <summary>
		/// Built once per class when the type is initialised; the override of ElementHandlerTable
		/// returns it for every instance.
		/// </summary>
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public TableCellPropertiesDestinationBase(WordProcessingMLBaseImporter importer, TableCellProperties cellProperties)
			: base(importer, cellProperties) {
			this.cellProperties = cellProperties;
			// Each new tcPr starts with the flag clear, so an earlier cell's hMerge does not count
			// for this one.
			hMergePresent = false;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Opens a batch of changes on the properties; it pairs with EndInit in
		/// ProcessElementClose.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Properties.BeginInit();
		}
		public override void ProcessElementClose(XmlReader reader) {
			// Without hMerge, the importer's current merging state is cleared so that a horizontal
			// merge from an earlier cell does not carry over to this cell. A tcPr nested in a
			// tracked change leaves the state of its cell alone.
			if(!hMergePresent && ResetsCellMergingState)
			Importer.CurrentCellMergingState = MergingState.None;
			// EndInit runs after the merging state is settled and after every child destination
			// has written.
			Properties.EndInit();
		}
		/// <summary>
		/// Only a cell's own tcPr clears the importer's merging state; see
		/// TableCellPropertiesDestination.
		/// </summary>
		protected virtual bool ResetsCellMergingState { get { return false; } }
	}
	#endregion
	#region TableCellPropertiesDestination
	/// <summary>
	/// The destination for a cell's own tcPr. It adds a cell style, tracked property changes, and
	/// cell insert, delete and merge marks. It also turns on the merging-state reset.
	/// </summary>
	public class TableCellPropertiesDestination : TableCellPropertiesDestinationBase {
		#region Fields
		/// <summary>
		/// The owning cell destination; the insert, delete and merge handlers pass it on instead of
		/// the properties.
		/// </summary>
		readonly TableCellDestination tableCellDestination;
		#endregion
		/// <summary>
		/// Hides the base builder with new; it calls the base version explicitly first so that all
		/// 13 base names stay, then it adds five.
		/// </summary>
		static new ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = TableCellPropertiesDestinationBase.CreateElementHandlerTable();
			result.Add("tblCStyle", new ElementHandler(OnTableCellStyle));
			result.Add("tcPrChange", new ElementHandler(OnTableCellFormatChange));
			result.Add("cellIns", new ElementHandler(OnTableCellIns));
			result.Add("cellDel", new ElementHandler(OnTableCellDel));
			result.Add("cellMerge", new ElementHandler(OnTableCellMerged));
			return result;
		}
		/// <summary>
		/// Hides the base GetThis for this class's own handlers; the inherited handlers still use
		/// the base version, which also accepts this type because it derives from the base.
		/// </summary>
		static TableCellPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TableCellPropertiesDestination);
			return (TableCellPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnTableCellStyle(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The style destination is bound to the cell itself, not to its properties object.
			return new TableCellStyleDestination(importer, GetThis(importer).Cell);
		}
		static Destination OnTableCellFormatChange(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// tcPrChange receives this destination itself, so the change destination can reach
			// both the cell destination and its properties.
			return new TableCellPropertiesChangeDestination(importer, GetThis(importer));
		}
		static Destination OnTableCellIns(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new InsertedTableCellDestination(importer, GetThis(importer).TableCellDestination);
		}
		static Destination OnTableCellDel(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DeletedTableCellDestination(importer, GetThis(importer).TableCellDestination);
		}
		static Destination OnTableCellMerged(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new MergedTableCellDestination(importer, GetThis(importer).TableCellDestination);
		}
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The base gets the cell's own Properties, so every inherited handler writes straight into
		/// the cell.
		/// </summary>
		public TableCellPropertiesDestination(WordProcessingMLBaseImporter importer, TableCellDestination tableCellDestination)
			: base(importer, tableCellDestination.Cell.Properties) {
			this.tableCellDestination = tableCellDestination;
		}
		#region Properties
		public TableCellDestination TableCellDestination { get { return tableCellDestination; } }
		protected TableCell Cell { get { return TableCellDestination.Cell; } }
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Only this class returns true, so only a cell's own tcPr clears the importer's merging
		/// state on close.
		/// </summary>
		protected override bool ResetsCellMergingState { get { return true; } }
	}
	#endregion
	#region TablePropertiesDestinationBase
	/// <summary>
	/// Fills a TableProperties from tblPr-style children. The class is concrete, so it can be used
	/// directly for a properties block that has no tblStyle.
	/// </summary>
	public class TablePropertiesDestinationBase : TablePropertiesBaseDestination<IxriVik.Model.TableProperties> {
	    #region Fields
		readonly TableProperties tableProperties;
		#endregion
		/// <summary>
		/// Registers 15 names. jc and shd are also registered by the row and cell tables, but here
		/// they write to table properties.
		/// </summary>
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tblW", new ElementHandler(OnTableWidth));
			result.Add("tblInd", new ElementHandler(OnTableIndent));
			result.Add("tblLook", new ElementHandler(OnTableLook));
			result.Add("tblBorders", new ElementHandler(OnTableBorders));
			result.Add("tblCellMar", new ElementHandler(OnTableCellMarginBorders));
			result.Add("tblCellSpacing", new ElementHandler(OnTableCellCellSpacing));
			result.Add("tblLayout", new ElementHandler(OnTableLayout));
			result.Add("tblOverlap", new ElementHandler(OnTableOverlap));
			result.Add("tblpPr", new ElementHandler(OnTableFloatingPosition));
			result.Add("tblStyleColBandSize", new ElementHandler(OnTableStyleColBandSize));
			result.Add("tblStyleRowBandSize", new ElementHandler(OnTableStyleRowBandSize));
			result.Add("shd", new ElementHandler(OnShading));
			result.Add("jc", new ElementHandler(OnTableAlignment));
			result.Add("adb", new ElementHandler(OnTableAvoidDoubleBorders));
			result.Add("bidiVisual", new ElementHandler(OnTableRightToLeft));			
			return result;
		}
		/// <summary>
		/// Same stack-peek pattern as the cell base: it is valid only while this destination is on
		/// top, and the assert is checked only in debug builds.
		/// </summary>
		static TablePropertiesDestinationBase GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TablePropertiesDestinationBase);
			return (TablePropertiesDestinationBase)importer.PeekDestination();
		}
		static TableProperties GetProperties(WordProcessingMLBaseImporter importer) {
			TablePropertiesDestinationBase destination = GetThis(importer);
			return destination.tableProperties;
		}
		protected static Destination OnTableRightToLeft(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRightToLeftDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableWidth(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Table width accepts only non-negative values, while tblInd and tblCellSpacing below
			// use the plain width destination.
			return new WidthUnitNonNegativeDestination(importer, GetProperties(importer).PreferredWidth);
		}
		protected static Destination OnTableIndent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidthUnitDestination(importer, GetProperties(importer).TableIndent);
		}
		protected static Destination OnTableLook(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableLookDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableBorders(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableBordersDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableCellMarginBorders(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellMarginsDestination(importer, GetProperties(importer).CellMargins);
		}
		protected static Destination OnTableCellCellSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidthUnitDestination(importer, GetProperties(importer).CellSpacing);
		}
		protected static Destination OnTableLayout(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableLayoutDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableAlignment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableAlignmentDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableOverlap(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableOverlapDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableFloatingPosition(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Floating position has its own sub-object, so its destination receives
			// FloatingPosition rather than the whole properties.
			return new TableFloatingPositionDestination(importer, GetProperties(importer).FloatingPosition);
		}
		protected static Destination OnTableStyleColBandSize(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableStyleColBandSizeDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableStyleRowBandSize(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableStyleRowBandSizeDestination(importer, GetProperties(importer));
		}
		protected static Destination OnTableAvoidDoubleBorders(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableAvoidDoubleBordersDestination(importer, GetProperties(importer));
		}
		protected static Destination OnShading(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ShadingDestination(importer, GetProperties(importer));
		}
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public TablePropertiesDestinationBase(WordProcessingMLBaseImporter importer, TableProperties tableProperties)
			: base(importer, tableProperties) {
			this.tableProperties = tableProperties;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Opens a batch of changes on the table properties; it pairs with EndInit in
		/// ProcessElementClose.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Properties.BeginInit();
		}
		public override void ProcessElementClose(XmlReader reader) {
			Properties.EndInit();
		}
	}
	#endregion
	#region TablePropertiesWithStyleDestinationBase
	/// <summary>
	/// Adds tblStyle to the table-properties names and leaves the choice of style destination to
	/// each subclass.
	/// </summary>
	public abstract class TablePropertiesWithStyleDestinationBase : TablePropertiesDestinationBase {
	    protected static new ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = TablePropertiesDestinationBase.CreateElementHandlerTable();
			result.Add("tblStyle", new ElementHandler(OnTableStyle));
			return result;
		}
		static Destination OnTableStyle(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The handler is static and cannot dispatch virtually by itself, so it first fetches
			// the instance from the stack and then calls the abstract factory on it.
			return InternalGetThis(importer).CreateTableStyleDestination();
		}
		static TablePropertiesWithStyleDestinationBase InternalGetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TablePropertiesWithStyleDestinationBase);
			return (TablePropertiesWithStyleDestinationBase)importer.PeekDestination();
		}
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected TablePropertiesWithStyleDestinationBase(WordProcessingMLBaseImporter importer, TableProperties tableProperties)
			: base(importer, tableProperties) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Each subclass returns the destination that applies a tblStyle element to its own target.
		/// </summary>
		protected abstract Destination CreateTableStyleDestination();
	}
	#endregion
	#region TablePropertiesDestination
	/// <summary>
	/// The destination for a table's own tblPr. It adds tracked property changes, caption and
	/// description, and binds tblStyle to the table.
	/// </summary>
	public class TablePropertiesDestination : TablePropertiesWithStyleDestinationBase {
		#region Fields
		readonly TableDestination tableDestination;
		#endregion
		/// <summary>
		/// Builds on the style base's table, so it holds the 15 base names, tblStyle and the three
		/// added here.
		/// </summary>
		static new ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = TablePropertiesWithStyleDestinationBase.CreateElementHandlerTable();
			result.Add("tblPrChange", new ElementHandler(OnTablePropertiesChange));
			result.Add("tblCaption", new ElementHandler(OnTableCaption));
			result.Add("tblDescription", new ElementHandler(OnTableDescription));
			return result;
		}
		static TablePropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TablePropertiesDestination);
			return (TablePropertiesDestination)importer.PeekDestination();
		}
		static Destination OnTablePropertiesChange(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// tblPrChange receives the table destination rather than the properties object.
			return new TablePropertiesChangeDestination(importer, GetThis(importer).TableDestination);
		}
		static Destination OnTableCaption(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			// The caption string is written to Table.TableProperties, which is the same object
			// that the inherited handlers fill.
			return new PropertyDestination<string>(importer, delegate(string value) { GetThis(importer).Table.TableProperties.Caption = value; });
		}
		static Destination OnTableDescription(WordProcessingMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new PropertyDestination<string>(importer, delegate(string value) { GetThis(importer).Table.TableProperties.Description = value; });
		}
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		public TablePropertiesDestination(WordProcessingMLBaseImporter importer, TableDestination tableDestination)
			: base(importer, tableDestination.Table.TableProperties) {
			this.tableDestination = tableDestination;
		}
		#region Properties
		public IxriVik.Model.Table Table { get { return TableDestination.Table; } }
		protected TableDestination TableDestination { get { return tableDestination; } }
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override Destination CreateTableStyleDestination() {
			// The style destination is bound to the table being imported.
			return new TableStyleDestination(Importer, Table);
		}
	}
	#endregion
	#region TableRowPropertiesDestinationBase
	/// <summary>
	/// Fills a TableRowProperties from trPr-style children; the subclass for a row's own trPr adds
	/// revision elements.
	/// </summary>
	public abstract class TableRowPropertiesDestinationBase : TablePropertiesBaseDestination<TableRowProperties> {
		#region Element handlers
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cantSplit", new ElementHandler(OnTableRowCantSplit));
			result.Add("gridAfter", new ElementHandler(OnTableRowGridAfter));
			result.Add("gridBefore", new ElementHandler(OnTableRowGridBefore));
			result.Add("hidden", new ElementHandler(OnTableRowHideCellMark));
			result.Add("jc", new ElementHandler(OnTableRowAlignment));
			result.Add("tblCellSpacing", new ElementHandler(OnTableRowCellSpacing));
			result.Add("tblHeader", new ElementHandler(OnTableRowHeader));
			result.Add("trHeight", new ElementHandler(OnTableRowHeight));
			result.Add("wAfter", new ElementHandler(OnTableRowWidthAfter));
			result.Add("wBefore", new ElementHandler(OnTableRowWidthBefore));
			result.Add("cnfStyle", new ElementHandler(OnTableRowConditionalFormatting));
			result.Add("divId", new ElementHandler(OnDivId));
			return result;
		}
		static TableRowPropertiesDestinationBase GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TableRowPropertiesDestinationBase);
			return (TableRowPropertiesDestinationBase)importer.PeekDestination();
		}
		/// <summary>
		/// Unlike the cell and table bases, this reads the inherited Properties instead of a
		/// separate field.
		/// </summary>
		static TableRowProperties GetProperties(WordProcessingMLBaseImporter importer) {
			TableRowPropertiesDestinationBase destination = GetThis(importer);
			TableRowProperties result = destination.Properties;
			return result;
		}
		static Destination OnTableRowCantSplit(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowCantSplitDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowGridAfter(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowGridAfterDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowGridBefore(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowGridBeforeDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowHideCellMark(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowHideCellMarkDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowAlignment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowAlignmentDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowCellSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidthUnitDestination(importer, GetProperties(importer).CellSpacing);
		}
		static Destination OnTableRowHeader(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowHeaderDestination(importer, GetProperties(importer));
		}
		static Destination OnTableRowHeight(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new HeightUnitDestination(importer, GetProperties(importer).Height);
		}
		static Destination OnTableRowWidthAfter(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidthUnitDestination(importer, GetProperties(importer).WidthAfter);
		}
		static Destination OnTableRowWidthBefore(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidthUnitDestination(importer, GetProperties(importer).WidthBefore);
		}
		static Destination OnTableRowConditionalFormatting(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowConditionalFormattingDestination(importer, GetProperties(importer));
		}
		static Destination OnDivId(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// divId is applied only when it equals the document's web settings Id and body margins
			// are set. For example, with Id 5 and margins set, divId 5 sets DivId to 5, while
			// divId 7 leaves DivId unchanged.
			return new PropertyDestination<int>(importer, delegate(int value) {
							   WebSettings webSettings = importer.DocumentModel.WebSettings;
							   if(webSettings.Id == value && webSettings.IsBodyMarginsSet()) {
								   TableRowProperties rowProperties = GetProperties(importer);
								   rowProperties.DivId = value;
							   }
						   });
		}
			/// <summary>
			/// Built once per class and returned for every instance by the ElementHandlerTable
			/// override.
			/// </summary>
			readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#endregion
		protected TableRowPropertiesDestinationBase (WordProcessingMLBaseImporter importer, TableRowProperties rowProperties)
			: base(importer, rowProperties) {
		}
		#region Properties
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#endregion
		/// <summary>
		/// Opens a batch of changes on the row properties; it pairs with EndInit in
		/// ProcessElementClose.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Properties.BeginInit();		  
		}
		public override void ProcessElementClose(XmlReader reader) {
			Properties.EndInit();
		}
	}
	#endregion
	#region TableRowPropertiesDestination
	/// <summary>
	/// The destination for a row's own trPr. It adds tracked property changes and row insert and
	/// delete marks, each bound to the row destination.
	/// </summary>
	public class TableRowPropertiesDestination : TableRowPropertiesDestinationBase {
		#region Fields		
		readonly TableRowDestination rowDestination;
		#endregion
		#region Element handlers
		/// <summary>
		/// Hides the base builder with new; it keeps the 12 base names and adds three.
		/// </summary>
		static new ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = TableRowPropertiesDestinationBase.CreateElementHandlerTable();
			result.Add("trPrChange", new ElementHandler(OnTableRowPropertiesChange));
			result.Add("del", new ElementHandler(OnDeleted));
			result.Add("ins", new ElementHandler(OnInserted));
			return result;
		}
		static TableRowPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			Debug.Assert(importer.PeekDestination() is TableRowPropertiesDestination);
			return (TableRowPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnTableRowPropertiesChange(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableRowPropertiesChangeDestination(importer, GetThis(importer).RowDestination);
		}
		static Destination OnDeleted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DeletedTableRowContentDestination(importer, GetThis(importer).RowDestination);
		}
		static Destination OnInserted(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new InsertedTableRowContentDestination(importer, GetThis(importer).RowDestination);
		}
		readonly static ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#endregion
		public TableRowPropertiesDestination(WordProcessingMLBaseImporter importer, TableRowDestination rowDestination) 			
			: base(importer, rowDestination.Row.Properties) {
			this.rowDestination = rowDestination;			
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		#region Properties
		protected TableRowDestination RowDestination { get { return rowDestination; } }
		#endregion
	    
	}
	#endregion
	#region InsertedRunContentDestination
	/// <summary>
	/// Builds an insert revision for run content and stores it in, or clears it to null from,
	/// RunRevisions.InsertRevision at the importer's position.
	/// </summary>
	public class InsertedRunContentDestination : InsertDeleteRunContentDestinationBase<InsertRevision> {
		public InsertedRunContentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The revision belongs to the current piece table; the date may be null.
		/// </summary>
		protected override InsertRevision CreateRevision(string author, DateTime? dateTime) {
			return new InsertRevision(PieceTable, author, dateTime);
		}
		protected override void SetInputPositionRevision(InsertRevision revision) {
			Importer.Position.RunRevisions.InsertRevision = revision;
		}
		protected override void ResetInputPositionRevision() {
			Importer.Position.RunRevisions.InsertRevision = null;
		}
	}
	#endregion
	#region InsertedParagraphRunContentDestination
	/// <summary>
	/// Builds an insert revision for a paragraph mark and stores it in
	/// ParagraphMarkRevisions.InsertRevision. This class overrides no reset step.
	/// </summary>
	public class InsertedParagraphRunContentDestination : RunRevisionDestinationBase<InsertRevision> {
		public InsertedParagraphRunContentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The empty table means no child element of this element gets a handler here.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return IxriVik.Import.OpenXml.ElementHandlerTable.Empty; } }
		protected override InsertRevision CreateRevision(string author, DateTime? dateTime) {
			return new InsertRevision(PieceTable, author, dateTime);
		}
		protected override void SetInputPositionRevision(InsertRevision revision) {
			Importer.Position.ParagraphMarkRevisions.InsertRevision = revision;
		}
	}
	#endregion
	#region InsertedTableRowContentDestination
	/// <summary>
	/// Creates insert revision info for a table row and passes it to the holder destination, which
	/// is the row destination when it comes from trPr.
	/// </summary>
	public class InsertedTableRowContentDestination : LeafInsertDeleteRevisionDestinationBase<IxriVik.Internal.ImportTableRowInsertRevisionInfo> {
		public InsertedTableRowContentDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<IxriVik.Internal.ImportTableRowInsertRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		/// <summary>
		/// The info is built from the piece table, the author and a date that may be null.
		/// </summary>
		protected override IxriVik.Internal.ImportTableRowInsertRevisionInfo CreateRevisionInfo(IxriVik.Model.PieceTable pieceTable, string author, DateTime? dateTime) {
			return new IxriVik.Internal.ImportTableRowInsertRevisionInfo(pieceTable, author, dateTime);
		}
	}
	#endregion
}
