/*
 * Reads a query table part of a spreadsheet package into the model, using one destination class
 * per XML element. Each destination has a static handler table that maps child element names to
 * static handlers. A handler gets the open destination from the importer's PeekDestination, takes
 * the object that destination holds, and returns a new destination for the child. The QueryTable
 * built from the root attributes is then filled with its refresh properties, fields, deleted field
 * names, sort state and extensions. Because child handlers read the parent's held object, that
 * object must exist before any child element is dispatched.
 */
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region QueryTableDestination
	/// <summary>
	/// Handles the root query table element: builds the QueryTable from its attributes, registers
	/// it on the current worksheet, and hands child elements to the refresh and extension list
	/// destinations.
	/// </summary>
	public class QueryTableDestination : ElementDestination<RelationBasedImporter> {
		#region Static Members
		/// <summary>
		/// Shared by all instances; only queryTableRefresh and extLst children get a handler here.
		/// </summary>
		static readonly ElementHandlerTable<RelationBasedImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Maps the attribute text to the enum; the reverse table below holds the same three pairs
		/// the other way round, so a new enum member must be added to both for the two directions
		/// to match.
		/// </summary>
		static readonly LazyDictionary<string, QueryTableGrowShrinkType> growShrinkTypeTable = new LazyDictionary<string, QueryTableGrowShrinkType>(CreateGrowShrinkTypeTable);
		internal static LazyDictionary<QueryTableGrowShrinkType, string> ReverseGrowShrinkTypeTable = new LazyDictionary<QueryTableGrowShrinkType, string>(CreateReversedGrowShrinkTypeTable);

		static ElementHandlerTable<RelationBasedImporter> CreateElementHandlerTable() {
			ElementHandlerTable<RelationBasedImporter>  result = new ElementHandlerTable<RelationBasedImporter>();
			result.Add("queryTableRefresh", OnQueryTableRefresh);
			result.Add("extLst", OnExtLst);
			return result;
		}
		/// <summary>
		/// The importer's top destination is the one whose element is open, so the cast holds while
		/// one of this class's handlers is running.
		/// </summary>
		static QueryTableDestination GetThis(RelationBasedImporter importer) {
			return (QueryTableDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Each queryTableRefresh element replaces RefreshProperties with a fresh object before its
		/// child destination fills it. It reads queryTable, which ProcessElementOpen must already
		/// have set.
		/// </summary>
		static Destination OnQueryTableRefresh(RelationBasedImporter importer, System.Xml.XmlReader reader) {
			QueryTable queryTable = GetThis(importer).queryTable;
			queryTable.RefreshProperties = new QueryTableRefreshProperties();
			return new QueryTableRefreshPropertiesDestination(importer, queryTable.RefreshProperties);
		}
		static Destination OnExtLst(RelationBasedImporter importer, System.Xml.XmlReader reader) {
			// Passes the same QueryTable down, so extension data lands on the object built from
			// the root attributes.
			return new QueryTableExtensionListDestination(importer, GetThis(importer).queryTable);
		}
		static Dictionary<string, QueryTableGrowShrinkType> CreateGrowShrinkTypeTable() {
			Dictionary<string, QueryTableGrowShrinkType> result = new Dictionary<string, QueryTableGrowShrinkType>() {
				{"insertClear", QueryTableGrowShrinkType.InsertClear},
				{"insertDelete", QueryTableGrowShrinkType.InsertDelete},
				{"overwriteClear", QueryTableGrowShrinkType.OverwriteClear},
			};
			return result;
		}
		static Dictionary<QueryTableGrowShrinkType, string> CreateReversedGrowShrinkTypeTable() {
			Dictionary<QueryTableGrowShrinkType, string> result = new Dictionary<QueryTableGrowShrinkType, string>() {
				{ QueryTableGrowShrinkType.InsertClear, "insertClear" },
				{ QueryTableGrowShrinkType.InsertDelete, "insertDelete" },
				{ QueryTableGrowShrinkType.OverwriteClear, "overwriteClear" },
			};
			return result;
		}
		#endregion
		/// <summary>
		/// Stays null until ProcessElementOpen runs; both child handlers depend on it being set by
		/// then.
		/// </summary>
		QueryTable queryTable;
		/// <summary>
		/// Null when the query table belongs to the worksheet rather than to a table.
		/// </summary>
		readonly Table table;

		public QueryTableDestination(RelationBasedImporter importer, Table table)
			: base(importer) {
			this.table = table;
		}
		protected override ElementHandlerTable<RelationBasedImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// The decoded name and the connection looked up by its id are the constructor inputs,
			// so they are read before any flag.
			string name = Importer.GetWpSTXStringDecodeXmlChars(reader, "name");
			int connectionId = Importer.GetIntegerValue(reader, "connectionId");
			Connection newConnection = Importer.Connections[connectionId];
			// With a table the query table is bound to that table; otherwise it is bound to the
			// current worksheet.
			if (this.table != null)
				queryTable = new QueryTable(table, name, newConnection);
			else
				queryTable = new QueryTable(Importer.CurrentWorksheet, name, newConnection);
			queryTable.TitlesExist = Importer.GetOnOffValue(reader, "headers", true);
			queryTable.RowNumbersDisplay = Importer.GetOnOffValue(reader, "rowNumbers", false);
			queryTable.DisableRefresh = Importer.GetOnOffValue(reader, "disableRefresh", false);
			queryTable.BackgroundRefresh = Importer.GetOnOffValue(reader, "backgroundRefresh", true);
			queryTable.FirstBackgroundRefresh = Importer.GetOnOffValue(reader, "firstBackgroundRefresh", false);
			queryTable.RefreshOnLoad = Importer.GetOnOffValue(reader, "refreshOnLoad", false);
			// The text goes through growShrinkTypeTable, and InsertDelete is passed as the default
			// value. For example, growShrinkType="overwriteClear" gives OverwriteClear.
			queryTable.GrowShrinkType = Importer.GetWpEnumValue(reader, "growShrinkType", growShrinkTypeTable.Value, QueryTableGrowShrinkType.InsertDelete);
			queryTable.FillFormulas = Importer.GetOnOffValue(reader, "fillFormulas", false);
			// The model stores the opposite of the attribute: removeDataOnSave="1" gives SaveData
			// = false, and a missing attribute with its false default gives SaveData = true.
			queryTable.SaveData = !Importer.GetOnOffValue(reader, "removeDataOnSave", false);
			queryTable.DisableEdit = Importer.GetOnOffValue(reader, "disableEdit", false);
			queryTable.PreserveFormatting = Importer.GetOnOffValue(reader, "preserveFormatting", true);
			queryTable.AdjustColumnWidthOnRefresh = Importer.GetOnOffValue(reader, "adjustColumnWidth", true);
			queryTable.IntermediateState = Importer.GetOnOffValue(reader, "intermediate", false);
			queryTable.AdjustColumnWidthOnRefresh = Importer.GetOnOffValue(reader, "adjustColumnWidth", true);
			queryTable.AdjustColumnWidthOnRefresh = Importer.GetOnOffValue(reader, "adjustColumnWidth", true);
			PivotTableDefinitionDestination.ApplyFormats(Importer, reader, queryTable);
			// The query table joins the current worksheet's QueryTables even when it was bound to
			// a table.
			Importer.CurrentWorksheet.QueryTables.AddCore(queryTable);
		}
	}
	#endregion
	#region QueryTableRefreshPropertiesDestination
	/// <summary>
	/// Reads the queryTableRefresh attributes into the QueryTableRefreshProperties created by the
	/// parent handler and routes field lists, deleted field lists and sort state to their own
	/// destinations.
	/// </summary>
	public class QueryTableRefreshPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter>  result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("queryTableDeletedFields", OnDeletedFields);
			result.Add("queryTableFields", OnFields);
			result.Add("sortState", OnSortState);
			return result;
		}
		static QueryTableRefreshPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryTableRefreshPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnFields(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new QueryTableFieldsDestination(importer, GetThis(importer).refreshProperties);
		}
		static Destination OnDeletedFields(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			QueryTableRefreshProperties queryTableRefreshProperties = GetThis(importer).refreshProperties;
			// A new list is assigned before the child destination is made, so deletedField entries
			// always have a list to append to. A second queryTableDeletedFields element would
			// start the list over.
			queryTableRefreshProperties.DeletedNames = new List<string>();
			return new QueryTableDeletedFieldsDestination(importer, queryTableRefreshProperties);
		}
		static Destination OnSortState(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			QueryTableRefreshProperties queryTableRefreshProperties = GetThis(importer).refreshProperties;
			// The sort state destination receives both the SortState object and the sheet that
			// SortState reports.
			return new SortStateDestination(importer, queryTableRefreshProperties.SortState, queryTableRefreshProperties.SortState.Sheet);
		}
		#endregion
		readonly QueryTableRefreshProperties refreshProperties;

		public QueryTableRefreshPropertiesDestination(SpreadsheetMLBaseImporter importer, QueryTableRefreshProperties refreshProperties)
			: base(importer) {
			this.refreshProperties = refreshProperties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			refreshProperties.PreserveSortFilterLayout = Importer.GetOnOffValue(reader, "preserveSortFilterLayout", true);
			refreshProperties.FieldIdWrapped = Importer.GetOnOffValue(reader, "fieldIdWrapped", false);
			refreshProperties.HeadersInLastRefresh = Importer.GetOnOffValue(reader, "headersInLastRefresh", true);
			// The integer is narrowed to a byte. In an unchecked context only the low 8 bits are
			// kept, so 300 would become 44.
			refreshProperties.MinimumVersion = (byte)Importer.GetIntegerValue(reader, "minimumVersion", 0);
			// nextId is passed a default of 1, while the other numeric attributes here default to
			// 0.
			refreshProperties.NextId = Importer.GetIntegerValue(reader, "nextId", 1);
			// The narrowing to short keeps only the low 16 bits in an unchecked context, so 40000
			// would become -25536. The same holds for the right count below.
			refreshProperties.UnboundColumnsLeftCount = (short)Importer.GetIntegerValue(reader, "unboundColumnsLeft", 0);
			refreshProperties.UnboundColumnsRightCount = (short)Importer.GetIntegerValue(reader, "unboundColumnsRight", 0);
		}
	}
	#endregion
	#region QueryTableFieldsDestination
	/// <summary>
	/// Container for the queryTableField list; it adds no data of its own and only routes each
	/// child to a field destination.
	/// </summary>
	public class QueryTableFieldsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter>  result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("queryTableField", OnField);
			return result;
		}
		static QueryTableFieldsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryTableFieldsDestination)importer.PeekDestination();
		}
		static Destination OnField(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			// Every field destination appends to the same Columns list, so fields keep their
			// document order.
			return new QueryTableFieldDestination(importer, GetThis(importer).refreshProperties.Columns);
		}
		#endregion
		readonly Model.QueryTableRefreshProperties refreshProperties;

		public QueryTableFieldsDestination(SpreadsheetMLBaseImporter importer, Model.QueryTableRefreshProperties refreshProperties)
			: base(importer) {
			this.refreshProperties = refreshProperties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region QueryTableFieldDestination
	/// <summary>
	/// Leaf destination that turns one queryTableField element into a QueryTableField and appends
	/// it to the list it was given.
	/// </summary>
	public class QueryTableFieldDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly List<QueryTableField> columns;
		public QueryTableFieldDestination(SpreadsheetMLBaseImporter importer, List<QueryTableField> columns)
			: base(importer) {
			this.columns = columns;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			int columnId = Importer.GetIntegerValue(reader, "id");
			string autoFilterColumnName = Importer.GetWpSTXStringDecodeXmlChars(reader, "name");
			// The id and decoded name are constructor arguments. The flags that follow are set on
			// the new object before it is added.
			QueryTableField filterColumn = new QueryTableField(autoFilterColumnName, columnId);
			filterColumn.DataBound = Importer.GetOnOffValue(reader, "dataBound", true);
			filterColumn.ContainsRowNumbers = Importer.GetOnOffValue(reader, "rowNumbers", false);
			filterColumn.FillFormulas = Importer.GetOnOffValue(reader, "fillFormulas", false);
			filterColumn.Clipped = Importer.GetOnOffValue(reader, "clipped", false);
			// A tableColumnId of 0, the default passed when the attribute is absent, stands for no
			// table column id given.
			filterColumn.TableColumnId = Importer.GetIntegerValue(reader, "tableColumnId", 0);
			columns.Add(filterColumn);
		}
	}
	#endregion
	#region QueryTableDeletedFieldsDestination
	/// <summary>
	/// Container for deletedField children; it relies on its parent having assigned DeletedNames
	/// before it was created.
	/// </summary>
	public class QueryTableDeletedFieldsDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	  
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter>  result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("deletedField", OnDeletedField);
			return result;
		}
		static QueryTableDeletedFieldsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryTableDeletedFieldsDestination)importer.PeekDestination();
		}
		static Destination OnDeletedField(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			// Reads DeletedNames at dispatch time, so each deleted field destination shares the
			// list made by OnDeletedFields.
			return new QueryTableDeletedFieldDestination(importer, GetThis(importer).refreshProperties.DeletedNames);
		}
		#endregion
		
		readonly QueryTableRefreshProperties refreshProperties;

		public QueryTableDeletedFieldsDestination(SpreadsheetMLBaseImporter importer, QueryTableRefreshProperties refreshProperties)
			: base(importer) {
			this.refreshProperties = refreshProperties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region QueryTableDeletedFieldDestination
	/// <summary>
	/// Leaf destination that adds one deleted field name to the shared list.
	/// </summary>
	public class QueryTableDeletedFieldDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly List<string> deletedNames;

		public QueryTableDeletedFieldDestination(SpreadsheetMLBaseImporter importer, List<string> deletedNames)
			: base(importer) {
			this.deletedNames = deletedNames;
		}
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			// The base processing runs first; then the decoded name is appended, so names keep
			// their document order.
			base.ProcessElementOpen(reader);
			deletedNames.Add(Importer.GetWpSTXStringDecodeXmlChars(reader, "name"));
		}
	}
	#endregion
	#region QueryTableExtensionListDestination
	/// <summary>
	/// Routes each ext child of the extension list to its own extension destination while passing
	/// the same QueryTable along.
	/// </summary>
	public class QueryTableExtensionListDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();

		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter>  result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("ext", OnExt);
			return result;
		}
		static QueryTableExtensionListDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryTableExtensionListDestination)importer.PeekDestination();
		}
		#endregion

		readonly QueryTable queryTable;
		public QueryTableExtensionListDestination(SpreadsheetMLBaseImporter importer, QueryTable queryTable)
			: base(importer) {
			this.queryTable = queryTable;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Each ext element gets its own destination, but all of them write to one QueryTable.
		/// </summary>
		static Destination OnExt(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			return new QueryTableExtensionDestination(importer, GetThis(importer).queryTable);
		}
	}
	#endregion
	#region QueryTableExtensionDestination
	/// <summary>
	/// Handles a single ext element; only a nested queryTable child is dispatched, to
	/// ExtensionQueryTableDestination, and no other child element has a handler here.
	/// </summary>
	public class QueryTableExtensionDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static Members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
	  
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter>  result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("queryTable", OnQueryTable);
			return result;
		}
		static QueryTableExtensionDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryTableExtensionDestination)importer.PeekDestination();
		}
		static Destination OnQueryTable(SpreadsheetMLBaseImporter importer, System.Xml.XmlReader reader) {
			// The extension's query table content is read into the QueryTable created by the root
			// destination, not into a new object.
			return new ExtensionQueryTableDestination(importer, GetThis(importer).queryTable);
		}
		#endregion

		readonly QueryTable queryTable;

		public QueryTableExtensionDestination(SpreadsheetMLBaseImporter importer, QueryTable queryTable)
			: base(importer) {
			this.queryTable = queryTable;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
}
