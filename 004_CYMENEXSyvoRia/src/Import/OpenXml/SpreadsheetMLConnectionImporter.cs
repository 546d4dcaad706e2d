/*
 * Turns the extension element of a spreadsheet connection into settings on an existing Connection
 * model object. ConnectionExt15Destination reads the connection's own attributes, then uses a
 * static table that maps child element names to handler methods. Each handler builds the next
 * destination in the tree and passes it either the same Connection or a properties object it has
 * just attached to that connection, so the values a child reads land directly in the model.
 * Handlers find their parent through importer.PeekDestination, so they only work while that parent
 * is the importer's current destination. Table names come from a dbTables element, are gathered
 * into a list, and are stored when that element closes.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Model;
using CYMENEX.DesignUtils;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionExt15Destination
	public class ConnectionExt15Destination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static members
		/// <summary>
		/// One table is built once and shared by every instance, so the child element names and
		/// their handlers are the same for each connection.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("textPr", OnTextPropertiesExt);
			table.Add("modelTextPr", OnModelTextProperties);
			table.Add("rangePr", OnRangeProperties);
			table.Add("oledbPr", OnOleDbProperties);
			table.Add("dataFeedPr", OnDataFeedProperties);
			return table;
		}
		#endregion
		Connection connection;
		public ConnectionExt15Destination(SpreadsheetMLBaseImporter importer, Connection connection)
			: base(importer) {
			this.connection = connection;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public Connection Connection { get { return connection; } }
		/// <summary>
		/// The cast depends on the importer's current destination being this type while a child
		/// handler runs; any other type throws InvalidCastException.
		/// </summary>
		static ConnectionExt15Destination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionExt15Destination)importer.PeekDestination();
		}
		/// <summary>
		/// The TextProperties15 container is created only if it is missing, because modelTextPr
		/// writes into the same object; either element can come first. Each textPr puts in a new
		/// TextImportationProperties, so a later one replaces an earlier one.
		/// </summary>
		static Destination OnTextPropertiesExt(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExt15Destination destination = GetThis(importer);
			if (destination.Connection.TextProperties15 == null)
				destination.Connection.TextProperties15 = new ConnectionTextProperties15();
			ConnectionTextImportationProperties properties = new ConnectionTextImportationProperties();
			destination.Connection.TextProperties15.TextImportationProperties = properties;
			return new ConnectionTextPropertiesDestination(importer, properties);
		}
		/// <summary>
		/// This reuses the same TextProperties15 that textPr fills, creating it only if missing, so
		/// DataHasHeaders and the text import settings end up side by side.
		/// </summary>
		static Destination OnModelTextProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExt15Destination destination = GetThis(importer);
			if (destination.Connection.TextProperties15 == null)
				destination.Connection.TextProperties15 = new ConnectionTextProperties15();
			return new ConnectionModelTextPropertiesDestination(importer, destination.Connection.TextProperties15);
		}
		/// <summary>
		/// No new object is made here; the child writes SourceCellRange straight onto the
		/// connection.
		/// </summary>
		static Destination OnRangeProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExt15Destination destination = GetThis(importer);
			return new ConnectionRangePropertiesDestination(importer, destination.Connection);
		}
		/// <summary>
		/// Each oledbPr replaces the connection's OLEDBProperties with a fresh object, so only the
		/// last one is kept.
		/// </summary>
		static Destination OnOleDbProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExt15Destination destination = GetThis(importer);
			ConnectionOLEDBProperties properties = new ConnectionOLEDBProperties();
			destination.Connection.OLEDBProperties = properties;
			return new ConnectionOleDbPropertiesDestination(importer, properties);
		}
		/// <summary>
		/// As with OLE DB, each dataFeedPr puts a new DataFeedProperties object in place of the one
		/// before it.
		/// </summary>
		static Destination OnDataFeedProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionExt15Destination destination = GetThis(importer);
			ConnectionDataFeedProperties properties = new ConnectionDataFeedProperties();
			destination.Connection.DataFeedProperties = properties;
			return new ConnectionDataFeedPropertiesDestination(importer, properties);
		}
		/// <summary>
		/// The attributes are read when the element opens, before any child handler runs. A missing
		/// on/off attribute becomes false, so an element with no attributes clears all four flags.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			this.connection.DataSourceID = Importer.GetWpSTXString(reader, "id");
			this.connection.Sandbox = Importer.GetOnOffValue(reader, "model", false);
			this.connection.ExcludeFromRefreshAll = Importer.GetOnOffValue(reader, "excludeFromRefreshAll", false);
			this.connection.AutoDelete = Importer.GetOnOffValue(reader, "autoDelete", false);
			this.connection.UsedByAddin = Importer.GetOnOffValue(reader, "usedByAddin", false);
		}
	}
	#endregion
	#region ConnectionModelTextPropertiesDestination
	/// <summary>
	/// Reads one attribute from a leaf element into the TextProperties15 object it is given.
	/// </summary>
	public class ConnectionModelTextPropertiesDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		ConnectionTextProperties15 properties;
		public ConnectionModelTextPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionTextProperties15 properties)
			: base(importer) {
			this.properties = properties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing headers attribute gives false.
			this.properties.DataHasHeaders = Importer.GetOnOffValue(reader, "headers", false);
		}
	}
	#endregion
	#region ConnectionRangePropertiesDestination
	/// <summary>
	/// Stores the source name attribute on the connection as SourceCellRange.
	/// </summary>
	public class ConnectionRangePropertiesDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		Connection connection;
		public ConnectionRangePropertiesDestination(SpreadsheetMLBaseImporter importer, Connection connection) : base(importer) {
			this.connection = connection;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.connection.SourceCellRange = Importer.GetWpSTXString(reader, "sourceName");
		}
	}
	#endregion
	#region ConnectionOleDbPropertiesDestination
	/// <summary>
	/// Reads the OLE DB connection string, then sends dbCommand and dbTables children to
	/// destinations that write into the same properties object.
	/// </summary>
	public class ConnectionOleDbPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("dbCommand", OnDbCommand);
			table.Add("dbTables", OnDbTables);
			return table;
		}
		#endregion
		ConnectionOLEDBProperties properties;
		public ConnectionOleDbPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionOLEDBProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public ConnectionOLEDBProperties Properties { get { return this.properties; } }
		static ConnectionOleDbPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionOleDbPropertiesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// The child gets the shared Properties object, so CommandText is stored beside
		/// ConnectionString.
		/// </summary>
		static Destination OnDbCommand(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionOleDbPropertiesDestination destination = GetThis(importer);
			return new ConnectionDbCommandDestination(importer, destination.Properties);
		}
		/// <summary>
		/// ConnectionOLEDBProperties is passed here as IConnectionDbTablesProperties, which means
		/// it implements that interface.
		/// </summary>
		static Destination OnDbTables(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionOleDbPropertiesDestination destination = GetThis(importer);
			return new ConnectionDbTablesDestination(importer, destination.Properties);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.properties.ConnectionString = Importer.GetWpSTXString(reader, "connection");
		}
	}
	#endregion
	#region ConnectionDbCommandDestination
	/// <summary>
	/// Copies the text attribute into CommandText; with several dbCommand elements, the last one
	/// wins.
	/// </summary>
	public class ConnectionDbCommandDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		ConnectionOLEDBProperties properties;
		public ConnectionDbCommandDestination(SpreadsheetMLBaseImporter importer, ConnectionOLEDBProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.properties.CommandText = Importer.GetWpSTXString(reader, "text");
		}
	}
	#endregion
	#region ConnectionDbTablesDestination
	/// <summary>
	/// Used under both OLE DB and data feed properties, through the shared
	/// IConnectionDbTablesProperties interface.
	/// </summary>
	public class ConnectionDbTablesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("dbTable", OnDbTable);
			return table;
		}
		#endregion
		IConnectionDbTablesProperties properties;
		/// <summary>
		/// Each instance starts with an empty list that its dbTable children fill.
		/// </summary>
		List<string> dbTables;
		public ConnectionDbTablesDestination(SpreadsheetMLBaseImporter importer, IConnectionDbTablesProperties properties)
			: base(importer) {
			this.properties = properties;
			this.dbTables = new List<string>();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public List<string> DbTables { get { return this.dbTables; } }
		static ConnectionDbTablesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionDbTablesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Every child gets the same list, so names keep their document order and duplicates are
		/// kept.
		/// </summary>
		static Destination OnDbTable(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDbTablesDestination destination = GetThis(importer);
			return new ConnectionDbTableDestination(importer, destination.DbTables);
		}
		/// <summary>
		/// The list is handed over only when the element closes. An element with no dbTable
		/// children still sets DBTables to an empty list.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			this.properties.DBTables = dbTables;
		}
	}
	#endregion
	#region ConnectionDbTableDestination
	/// <summary>
	/// Adds one table name per dbTable element to the list it shares with its parent.
	/// </summary>
	public class ConnectionDbTableDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		List<string> dbTables;
		public ConnectionDbTableDestination(SpreadsheetMLBaseImporter importer, List<string> dbTables)
			: base(importer) {
			this.dbTables = dbTables;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.dbTables.Add(Importer.GetWpSTXString(reader, "name"));
		}
	}
	#endregion
	#region ConnectionDataFeedPropertiesDestination
	/// <summary>
	/// Does the same as the OLE DB destination for data feeds: it reads the connection string and
	/// gathers table names. There is no command child.
	/// </summary>
	public class ConnectionDataFeedPropertiesDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region Static members
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> table = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			table.Add("dbTables", OnDbTables);
			return table;
		}
		#endregion
		ConnectionDataFeedProperties properties;
		public ConnectionDataFeedPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionDataFeedProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		public ConnectionDataFeedProperties Properties { get { return this.properties; } }
		static ConnectionDataFeedPropertiesDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionDataFeedPropertiesDestination)importer.PeekDestination();
		}
		/// <summary>
		/// ConnectionDataFeedProperties is passed as IConnectionDbTablesProperties, so the table
		/// list lands on the data feed object.
		/// </summary>
		static Destination OnDbTables(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDataFeedPropertiesDestination destination = GetThis(importer);
			return new ConnectionDbTablesDestination(importer, destination.Properties);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.properties.ConnectionString = Importer.GetWpSTXString(reader, "connection");
		}
	}
	#endregion
}
