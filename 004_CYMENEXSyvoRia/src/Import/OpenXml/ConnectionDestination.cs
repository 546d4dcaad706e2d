/*
 * Reads connection definitions from a SpreadsheetML package into the document model's connection
 * collection. ConnectionsDestination turns each connection element into a ConnectionDestination.
 * That destination builds a Connection from the element's attributes, registers it, and hands
 * child elements to nested destinations. Those nested destinations fill database, OLAP, parameter,
 * text, web and extension settings on that same Connection. Static handler tables route element
 * names to static callbacks, and each callback finds its owning destination by casting
 * importer.PeekDestination(). A child handler therefore depends on the parent's ProcessElementOpen
 * having already created the object it fills. Query parameters are gathered into a list and
 * assigned to the connection only when the parameters element closes.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Import.OpenXml {
	#region ConnectionsDestination
	/// <summary>
	/// Handles the container element whose only recognised child is connection, holding the
	/// document model's connection collection so that each child destination adds into it.
	/// </summary>
	public class ConnectionsDestination : ElementDestination<RelationBasedImporter> {
		#region StaticMembers
		static readonly ElementHandlerTable<RelationBasedImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<RelationBasedImporter> CreateElementHandlerTable() {
			ElementHandlerTable<RelationBasedImporter> ownTable = new ElementHandlerTable<RelationBasedImporter>();
			ownTable.Add("connection", OnConnection);
			return ownTable;
		}
		/// <summary>
		/// Static handlers have no instance, so they recover it by casting the importer's current
		/// destination; this cast holds only while this destination is the one PeekDestination
		/// returns.
		/// </summary>
		static ConnectionsDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionsDestination) importer.PeekDestination();
		}
		#endregion
		#region Fields
		readonly ConnectionsCollection connections;
		#endregion
		public ConnectionsDestination(RelationBasedImporter importer)
			: base(importer) {
			// Captured once at construction; every ConnectionDestination created by OnConnection
			// receives this same collection.
			this.connections = Importer.DocumentModel.Connections;
		}
		protected override ElementHandlerTable<RelationBasedImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		static Destination OnConnection(RelationBasedImporter importer, XmlReader reader) {
			ConnectionsDestination thisDest = GetThis(importer);
			return new ConnectionDestination(importer, thisDest.connections);
		}
	}
	#endregion
	#region ConnectionDestination
	public class ConnectionDestination : ElementDestination<RelationBasedImporter> {
		/// <summary>
		/// Pairs authentication methods with the text used in the credentials attribute;
		/// GetWpEnumValue uses it to turn attribute text back into an enum value, and the table is
		/// built on first use.
		/// </summary>
		internal static LazyDictionary<ConnectionAuthenticationMethod, string> DatabaseTypeTable = new LazyDictionary<ConnectionAuthenticationMethod, string>(CreateDatabaseTypeTable);

		static Dictionary<ConnectionAuthenticationMethod, string> CreateDatabaseTypeTable() {
			return new Dictionary<ConnectionAuthenticationMethod, string>() {
				{ ConnectionAuthenticationMethod.Integrated,"integrated" },
				{ConnectionAuthenticationMethod.NoCredentials,"none" },
				{ ConnectionAuthenticationMethod.SingleSignOn, "stored" },
			};
		}
		static readonly ElementHandlerTable<RelationBasedImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<RelationBasedImporter> CreateElementHandlerTable() {
			// Child elements with no entry here have no handler in this table.
			ElementHandlerTable<RelationBasedImporter> handlerTable = new ElementHandlerTable<RelationBasedImporter> {
				{ "dbPr", OnDatabaseProps },
				{ "olapPr", OnOlapProps },
				{ "parameters", OnQueryParameters },
				{ "textPr", OnTextProperties },
				{ "webPr", OnWebProperties },
				{ "extLst", OnExtList },
			};
			return handlerTable;
		}
		readonly ConnectionsCollection connections;
		public ConnectionDestination(RelationBasedImporter importer, ConnectionsCollection connections)
			: base(importer) {
			this.connections = connections;
		}
		protected override ElementHandlerTable<RelationBasedImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		/// <summary>
		/// Set only by ProcessElementOpen; the child handlers below read it, so they rely on the
		/// element's open having been processed before any child element.
		/// </summary>
		protected Connection Connection { get; private set; }
		public override void ProcessElementOpen(XmlReader reader) {
			Connection = new Connection();
			Connection.DataFile = Importer.GetWpSTXStringDecodeXmlChars(reader, "sourceFile");
			Connection.ConnectionFile = Importer.GetWpSTXStringDecodeXmlChars(reader, "odcFile");
			Connection.Maintained = Importer.GetWpSTOnOffValue(reader, "keepAlive", false);
			// The cast narrows without a check, so in an unchecked context an interval above 32767
			// keeps only its low 16 bits.
			Connection.RefreshInterval = (short)Importer.GetWpSTIntegerValue(reader, "interval", 0);
			Connection.Name = Importer.GetWpSTXStringDecodeXmlChars(reader, "name");
			Connection.ConnectionDescription = Importer.GetWpSTXStringDecodeXmlChars(reader, "description");
			// Read as nullable so that DatabaseType keeps whatever Connection initialises it to
			// when type is missing, instead of being forced to a cast 0.
			int? connectionTypeNullable = Importer.GetIntegerNullableValue(reader, "type");
			if (connectionTypeNullable.HasValue)
				Connection.DatabaseType = (ConnectionDatabaseType)connectionTypeNullable.Value;
			Connection.ReconType = (RetrievingExternalInfoType)Importer.GetWpSTIntegerValue(reader, "reconnectionMethod", 1);
			// The byte casts keep only the low 8 bits in an unchecked context, so a
			// refreshedVersion of 300 becomes 44.
			Connection.LastRefreshedLevel = (byte)Importer.GetIntegerValue(reader, "refreshedVersion");
			Connection.MinRefreshableLevel = (byte)Importer.GetIntegerValue(reader, "minRefreshableVersion", 0);
			Connection.PasswordSaved = Importer.GetOnOffValue(reader, "savePassword", false);
			Connection.NewQuery = Importer.GetOnOffValue(reader, "new", false);
			Connection.Deleted = Importer.GetOnOffValue(reader, "deleted", false);
			Connection.AlwaysUseConnectionFile = Importer.GetOnOffValue(reader, "onlyUseConnectionFile", false);
			Connection.BackgroundQuery = Importer.GetOnOffValue(reader, "background", false);
			Connection.RefreshOnLoad = Importer.GetOnOffValue(reader, "refreshOnLoad", false);
			Connection.SaveData = Importer.GetOnOffValue(reader, "saveData", false);
			// Attribute text is looked up in DatabaseTypeTable, so "stored" gives SingleSignOn;
			// the last argument, Integrated, is the fallback value.
			Connection.AuthenticationMethod = Importer.GetWpEnumValue<ConnectionAuthenticationMethod>(reader, "credentials", DatabaseTypeTable.Value, ConnectionAuthenticationMethod.Integrated);
			Connection.SingleSignOn = Importer.GetWpSTXStringDecodeXmlChars(reader, "singleSignOnId");
			// The connection is registered under its numeric id on the importer and also added to
			// the shared collection, so both the importer and the document model hold it.
			Importer.Connections.Add(Importer.GetIntegerValue(reader, "id"), Connection);
			connections.AddCore(Connection);
		}
		static ConnectionDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (ConnectionDestination)importer.PeekDestination();
		}
		/// <summary>
		/// Each property handler creates a fresh settings object and attaches it to the current
		/// connection first. It then passes that object to the destination that reads the element's
		/// attributes into it.
		/// </summary>
		static Destination OnDatabaseProps(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDestination thisDest = GetThis(importer);
			ConnectionDatabaseProperties dbProps = new ConnectionDatabaseProperties();
			thisDest.Connection.DatabaseProperties = dbProps;
			return new DatabasePropertiesDestination(importer, dbProps);
		}
		static Destination OnOlapProps(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDestination thisDest = GetThis(importer);
			ConnectionOlapProperties olapProps = new ConnectionOlapProperties();
			thisDest.Connection.OlapProperties = olapProps;
			return new OlapPropertiesDestination(importer, olapProps);
		}
		/// <summary>
		/// Parameters and extension data get the Connection itself rather than a sub-object,
		/// because their destinations write onto it directly.
		/// </summary>
		static Destination OnQueryParameters(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDestination thisDest = GetThis(importer);
			return new QueryParametersDestination(importer, thisDest.Connection);
		}
		static Destination OnTextProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionTextImportationProperties textProps = new ConnectionTextImportationProperties();
			ConnectionDestination thisDest = GetThis(importer);
			thisDest.Connection.TextImportationProperties = textProps;
			return new ConnectionTextPropertiesDestination(importer, textProps);
		}
		static Destination OnWebProperties(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionWebProperties webProps = new ConnectionWebProperties();
			ConnectionDestination thisDest = GetThis(importer);
			thisDest.Connection.WebProperties = webProps;
			return new ConnectionWebPropertiesDestination(importer, webProps);
		}
		static Destination OnExtList(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			ConnectionDestination thisDest = GetThis(importer);
			return new ConnectionExtListDestination(importer, thisDest.Connection);
		}
	}
	#endregion
	#region DatabasePropertiesDestination
	/// <summary>
	/// Leaf destination that only copies the database element's attributes into the supplied
	/// properties object.
	/// </summary>
	public class DatabasePropertiesDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ConnectionDatabaseProperties properties;
		public DatabasePropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionDatabaseProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			properties.ConnectionString = Importer.GetWpSTXStringDecodeXmlChars(reader, "connection");
			properties.Command = Importer.GetWpSTXStringDecodeXmlChars(reader, "command");
			properties.ServerCommand = Importer.GetWpSTXStringDecodeXmlChars(reader, "serverCommand");
			// commandType falls back to 2 when absent, and the number is cast straight to
			// DatabaseCommandType.
			properties.CommandType = (DatabaseCommandType)Importer.GetIntegerValue(reader, "commandType", 2);
		}
	}
	#endregion
	#region OlapPropertiesDestination
	public class OlapPropertiesDestination : LeafElementDestination<SpreadsheetMLBaseImporter> {
		readonly ConnectionOlapProperties properties;
		public OlapPropertiesDestination(SpreadsheetMLBaseImporter importer, ConnectionOlapProperties properties)
			: base(importer) {
			this.properties = properties;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			properties.IsLocalConnection = Importer.GetOnOffValue(reader, "local", false);
			properties.LocalConnection = Importer.GetWpSTXStringDecodeXmlChars(reader, "localConnection");
			// The file states whether local refresh is allowed, while the model stores the
			// opposite. With the attribute absent, localRefresh is true and NoRefreshCube is
			// false; localRefresh="0" makes NoRefreshCube true.
			properties.NoRefreshCube = !Importer.GetOnOffValue(reader, "localRefresh", true);
			properties.UseOfficeLCID = Importer.GetOnOffValue(reader, "sendLocale", false);
			properties.DrillthroughRows = Importer.GetIntegerValue(reader, "rowDrillCount", 0);
			// The four server formatting flags default to true, unlike the other flags read here.
			properties.UseOlapBackgroundColor = Importer.GetOnOffValue(reader, "serverFill", true);
			properties.UseOlapFormatString = Importer.GetOnOffValue(reader, "serverNumberFormat", true);
			properties.UseOlapFontFamily = Importer.GetOnOffValue(reader, "serverFont", true);
			properties.UseOlapFontFaceColor = Importer.GetOnOffValue(reader, "serverFontColor", true);
		}
	}
	#endregion
	#region QueryParametersDestination
	/// <summary>
	/// Collects parameter children into a list that reaches the connection only on close, so
	/// Parameters is replaced as a whole rather than appended to.
	/// </summary>
	public class QueryParametersDestination : ElementDestination<SpreadsheetMLBaseImporter> {
		#region StaticMembers
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> ownTable = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			ownTable.Add("parameter", OnParameter);
			return ownTable;
		}
		#endregion
		readonly Connection connection;
		List<ConnectionParameterBase> queryParameters;
		public QueryParametersDestination(SpreadsheetMLBaseImporter importer, Connection connection)
			: base(importer) {
			this.connection = connection;
			this.queryParameters = new List<ConnectionParameterBase>();
		}
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable {
			get { return handlerTable; }
		}
		static QueryParametersDestination GetThis(SpreadsheetMLBaseImporter importer) {
			return (QueryParametersDestination)importer.PeekDestination();
		}
		static Destination OnParameter(SpreadsheetMLBaseImporter importer, XmlReader reader) {
			QueryParametersDestination dest = GetThis(importer);
			// Each child receives the list that is current when it opens, which is the one created
			// in ProcessElementOpen.
			return new QueryParameterDestination(importer, dest.queryParameters);
		}
		public override void ProcessElementOpen(XmlReader reader) {
			queryParameters = new List<ConnectionParameterBase>();
		}
		public override void ProcessElementClose(XmlReader reader) {
			// When the element has no parameter children, the connection still receives an empty
			// list.
			connection.Parameters = queryParameters;
		}
	}
	#endregion
	#region QueryParameterDestination
	/// <summary>
	/// Builds one query parameter per element and acts as its visitor to read the attributes that
	/// depend on the parameter's concrete type.
	/// </summary>
	public class QueryParameterDestination : LeafElementDestination<SpreadsheetMLBaseImporter>, IConnectionParameterVisitor {
		#region Static Members
		/// <summary>
		/// Pairs parameter kinds with the text of the parameterType attribute for GetWpEnumValue.
		/// </summary>
		internal static LazyDictionary<ConnectionParameterType, string> ParameterTypeTable = new LazyDictionary<ConnectionParameterType, string>(CreateParameterTypeTable);

		static Dictionary<ConnectionParameterType, string> CreateParameterTypeTable() {
			return new Dictionary<ConnectionParameterType, string>() {
				{ ConnectionParameterType.Cell,"cell" },
				{ ConnectionParameterType.Prompt, "prompt" },
				{ ConnectionParameterType.Value, "value"},
			};
		}
		#endregion
		readonly List<ConnectionParameterBase> queryParameters;
		XmlReader reader;
		public QueryParameterDestination(SpreadsheetMLBaseImporter importer, List<ConnectionParameterBase> queryParameters)
			: base(importer) {
			this.queryParameters = queryParameters;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// parameterType falls back to Prompt, so a parameter element without that attribute
			// becomes a prompt parameter.
			ConnectionParameterType type = Importer.GetWpEnumValue<ConnectionParameterType>(reader, "parameterType", ParameterTypeTable.Value, ConnectionParameterType.Prompt);
			ConnectionParameterBase queryParameter = GetParameterByType(type, reader);
			// The visitor methods take only the parameter, so the reader is kept in a field; it
			// must be set before Visit, since the Prompt and Formula visits read from it.
			this.reader = reader;
			// Double dispatch fills the type-specific fields; name, refresh flag and SQL type are
			// then set the same way for every kind.
			queryParameter.Visit(this);
			queryParameter.AutoRefresh = Importer.GetOnOffValue(reader, "refreshOnChange", false);
			queryParameter.Name = Importer.GetWpSTXStringDecodeXmlChars(reader, "name");
			queryParameter.SQLDataType = (SqlDataType)Importer.GetIntegerValue(reader, "sqlType", 0);
			queryParameters.Add(queryParameter);
		}
		/// <summary>
		/// Value parameters are fully built from their attributes here, while Prompt and Formula
		/// instances are returned empty for the visitor to fill.
		/// </summary>
		ConnectionParameterBase GetParameterByType(ConnectionParameterType type, XmlReader reader) {
			switch (type) {
				case ConnectionParameterType.Prompt:
					return new ConnectionParameterPrompt();
				case ConnectionParameterType.Value:
					return ReadValue(reader);
				case ConnectionParameterType.Cell:
					return new ConnectionParameterFormula();
			}
			// Reached only for an enum value outside the three handled cases.
			Importer.ThrowInvalidFile("Invalid query parameter type!");
			return null;
		}
		/// <summary>
		/// Attributes are tried in the order boolean, double, integer, string, and the first one
		/// present decides the type. For example, double="2.5" together with integer="3" yields a
		/// ConnectionParameterDouble holding 2.5. When none of the first three is present, the
		/// result is a string parameter holding whatever the string attribute yields.
		/// </summary>
		ConnectionParameterValue ReadValue(XmlReader reader) {
			ConnectionParameterValue result;
			bool? boolParam = Importer.GetOnOffNullValue(reader, "boolean");
			if (boolParam.HasValue)
				result = new ConnectionParameterBoolean() { Value = boolParam.Value };
			else {
				double? doubleParam = Importer.GetDoubleNullableValue(reader, "double");
				if (doubleParam.HasValue)
					result = new ConnectionParameterDouble() { Value = doubleParam.Value };
				else {
					int? intParam = Importer.GetIntegerNullableValue(reader, "integer");
					if (intParam.HasValue)
						result = new ConnectionParameterInteger() { Value = intParam.Value };
					else {
						string stringParam = Importer.GetWpSTXStringDecodeXmlChars(reader, "string");
						result = new ConnectionParameterString() { Value = stringParam };
					}
				}
			}
			return result;
		}
		#region IConnectionParameterVisitor Members
		public void Visit(ConnectionParameterPrompt prompt) {
			prompt.Prompt = Importer.GetWpSTXStringDecodeXmlChars(reader, "prompt");
		}
		/// <summary>
		/// The value kinds need nothing here because ReadValue already stored their value.
		/// </summary>
		public void Visit(ConnectionParameterBoolean booleanParameter) {
		}
		public void Visit(ConnectionParameterInteger integerParameter) {
		}
		public void Visit(ConnectionParameterDouble doubleParameter) {
		}
		public void Visit(ConnectionParameterString stringParameter) {
		}
		public void Visit(ConnectionParameterFormula formula) {
			string formulaStr = Importer.GetWpSTXStringDecodeXmlChars(reader, "cell");
			// The cell text is parsed through the document's data context, so formula parameters
			// hold a parsed expression rather than the raw string.
			formula.FormulaExpression = Importer.DocumentModel.DataContext.ParseExpression(formulaStr, OperandDataType.Default, true);
		}
		#endregion
	}
	#endregion
}
