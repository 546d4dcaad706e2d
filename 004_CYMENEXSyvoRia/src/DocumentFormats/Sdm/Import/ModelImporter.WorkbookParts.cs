/*
 * Fills the in-memory workbook model from a sequential binary stream, one section at a time. The
 * sections are external and DDE workbook links, defined names, comment authors and persons,
 * document properties, the VBA project, connections, query tables, custom XML and UI, custom data,
 * the data model, the copied range, and the per-sheet dispatch. Every method reads its fields from
 * the shared `reader` in a fixed order with no tags or skipping. Reading one field too many or too
 * few therefore shifts every later field. Several objects are registered under a history id, and
 * ReadQueryTable looks up its connection by such an id, so connections need to be read before the
 * query tables that refer to them. Optional blocks begin with a presence boolean and yield null
 * when it is false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.External;
using CYMENEX.SyvoRia.Model.History;
using CellValue = CYMENEX.Spreadsheet.CellValue;
using CellValueType = CYMENEX.Spreadsheet.CellValueType;
using ErrorType = CYMENEX.Spreadsheet.ErrorType;

namespace CYMENEX.SyvoRia.DocumentFormats.Sdm.Import {
	public partial class ModelImporter : IHistoryReader {
		#region External Workbooks
		/// <summary>
		/// Reads a count, then that many entries of caption, name text and Int32 index, binding
		/// each entry to the given workbook. For example, a count of 2 consumes two (string,
		/// string, Int32) triples.
		/// </summary>
		void ReadExternalDefinedNames(ExternalWorkbook workbook, ExternalDefinedNameCollection collection) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				string caption = ReadUnicodeString();
				string definedName = ReadUnicodeString();
				int index = reader.ReadInt32();
				collection.Add(new ExternalDefinedName(caption, workbook, definedName, index));
			}
		}
		/// <summary>
		/// The RefreshFailed flag comes before the data. The count read next is the number of row
		/// blocks, and each block is handed to ReadExternalRow.
		/// </summary>
		void ReadExternalSheetData(ExternalWorksheet sheet) {
			sheet.RefreshFailed = reader.ReadBoolean();
			int rowCount = reader.ReadInt32();
			for(int i = 0; i < rowCount; i++)
				ReadExternalRow(sheet);
		}
		/// <summary>
		/// Each block carries its own cell count, and every cell stores absolute row and column
		/// indices. A block can therefore place values in any row, not only one.
		/// </summary>
		void ReadExternalRow(ExternalWorksheet sheet) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				int rowIndex = reader.ReadInt32();
				int columnIndex = reader.ReadInt32();
				sheet.Rows[rowIndex].Cells[columnIndex].Value = ReadVariantValue();
			}
		}
		#endregion
		#region External Workbooks DDE
		/// <summary>
		/// The service name and topic come first, then a count of sheets. Each sheet is id, name
		/// and four flags in this order. The sheet is added to the workbook before its values are
		/// read.
		/// </summary>
		void ReadDdeExternalWorkbook(DdeExternalWorkbook workbook) {
			workbook.DdeServiceName = ReadUnicodeString();
			workbook.DdeServerTopic = ReadUnicodeString();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				int id = reader.ReadInt32();
				string name = ReadUnicodeString();
				DdeExternalWorksheet sheet = new DdeExternalWorksheet(workbook, id, name);
				sheet.IsUsesOLE = reader.ReadBoolean();
				sheet.Advise = reader.ReadBoolean();
				sheet.IsDataImage = reader.ReadBoolean();
				sheet.IsOleLink = reader.ReadBoolean();
				workbook.Sheets.Add(sheet);
				ReadDdeLinkValues(sheet);
			}
		}
		/// <summary>
		/// The grid is stored densely, with the column count before the row count, followed by
		/// rowCount × columnCount values in row-major order. For example, 3 columns and 2 rows give
		/// 6 values, and the fifth value lands at row 1, column 1.
		/// </summary>
		void ReadDdeLinkValues(DdeExternalWorksheet sheet) {
			int columnCount = reader.ReadInt32();
			int rowCount = reader.ReadInt32();
			sheet.ColumnCount = columnCount;
			sheet.RowCount = rowCount;
			for (int row = 0; row < rowCount; row++) {
				for (int column = 0; column < columnCount; column++) {
					VariantValue value = ReadVariantValue();
					// Every value is consumed to keep the stream position, but empty values are
					// not assigned, so those cells are left untouched.
					if (value != VariantValue.Empty) {
						ExternalCell cell = sheet.Rows[row].Cells[column];
						cell.Value = value;
					}
				}
			}
		}
		#endregion
		#region DefinedNames
		void ReadDefinedNames() {
			// The collection's history id precedes its entries, so history records can refer to
			// the collection itself.
			RegisterHistoryTarget(reader.ReadInt32(), model.DefinedNames);
			ReadDefinedNames(model.DefinedNames);
		}
		void ReadDefinedNames(DefinedNameCollection collection) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DefinedName definedName = ReadDefinedName();
				collection.AddCore(definedName);
			}
		}
		DefinedName ReadDefinedName() {
			// Automatic creation of defined names is switched off while the entry is built. The
			// finally block switches it back on even if a read throws.
			model.DataContext.CreateDefinedNames = false;
			try {
				string name = ReadUnicodeString();
				string definedName = ReadUnicodeString();
				int index = reader.ReadInt32();
				var definedNameObject = new DefinedName(model, name, definedName, index);
				// The flags arrive in this order: hidden, inner, macro, VBA macro, XLM macro. The
				// function group id and then the comment follow them.
				definedNameObject.SetIsHiddenCore(reader.ReadBoolean());
				definedNameObject.IsInner = reader.ReadBoolean();
				definedNameObject.IsMacro = reader.ReadBoolean();
				definedNameObject.IsVbaMacro = reader.ReadBoolean();
				definedNameObject.IsXlmMacro = reader.ReadBoolean();
				definedNameObject.FunctionGroupId = reader.ReadInt32();
				definedNameObject.SetCommentCore(ReadUnicodeString());

				// Lists the cells that use this name. Each CellKey is resolved by sheet id, and
				// the cell is fetched or created with the column index passed before the row
				// index.
				int subordinatedCellsCount = reader.ReadInt32();
				for (int i = 0; i < subordinatedCellsCount; i++) {
					CellKey cell = ReadCellKey();
					definedNameObject.CellsUsingThis.Add(model.Sheets.GetById(cell.SheetId).GetCellOrCreate(cell.ColumnIndex, cell.RowIndex));
				}
				// The history id is the last field of each defined-name entry.
				RegisterHistoryTarget(reader.ReadInt32(), definedNameObject);
				return definedNameObject;
			} finally {
				model.DataContext.CreateDefinedNames = true;
			}
		}
		#endregion
		#region CommentAuthors
		/// <summary>
		/// Each author is stored as a single string.
		/// </summary>
		void ReadCommentAuthors() {
			CommentAuthorCollection collection = model.CommentAuthors;
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				collection.AddCore(ReadUnicodeString());
		}
		#endregion
		#region SupplementalContent
		/// <summary>
		/// Three fields in a fixed order: metadata XML text, metadata binary bytes, then XML maps
		/// text.
		/// </summary>
		void ReadSupplementalContent() {
			model.MetadataXMLContent = ReadUnicodeString();
			model.MetadataBinaryContent = ReadByteArray();
			model.XmlMapsContent = ReadUnicodeString();
		}
		#endregion
		#region ThreadedCommentPersons
		void ReadThreadedCommentPersons() {
			CommentPersonCollection collection = model.CommentPersons;
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				CommentPerson person = ReadThreadedCommentPerson();
				collection.Add(person);
			}
		}
		CommentPerson ReadThreadedCommentPerson() {
			string displayName = ReadUnicodeString();
			// The id is stored as text and parsed by the Guid constructor, which throws a
			// FormatException if the text is not a valid GUID.
			Guid id = new Guid(ReadUnicodeString());
			var person = new CommentPerson(displayName, id);
			person.UserId = ReadUnicodeString();
			person.ProviderId = ReadUnicodeString();
			return person;
		}
		#endregion
		#region DocumentProperties
		void ImportDocumentProperties() {
			// After a header named with version 1, the core, application and custom groups follow
			// in this order.
			ReadPartHeader("DocumentProperties", 1);
			ReadCoreProperties();
			ReadApplicationProperties();
			ReadCustomProperties();
		}
		void ReadCoreProperties() {
			ModelDocumentCoreProperties coreProperties = model.DocumentCoreProperties;
			coreProperties.Title = ReadUnicodeString();
			coreProperties.Subject = ReadUnicodeString();
			coreProperties.Creator = ReadUnicodeString();
			coreProperties.Keywords = ReadUnicodeString();
			coreProperties.Description = ReadUnicodeString();
			coreProperties.LastModifiedBy = ReadUnicodeString();
			coreProperties.Category = ReadUnicodeString();
			// Dates are stored as Int64 values produced by DateTime.ToBinary. FromBinary restores
			// both the ticks and the DateTimeKind.
			coreProperties.Created = DateTime.FromBinary(reader.ReadInt64());
			coreProperties.Modified = DateTime.FromBinary(reader.ReadInt64());
			coreProperties.LastPrinted = DateTime.FromBinary(reader.ReadInt64());
			coreProperties.ContentStatus = ReadUnicodeString();
			coreProperties.Revision = ReadUnicodeString();
			coreProperties.Version = ReadUnicodeString();
		}
		void ReadApplicationProperties() {
			ModelDocumentApplicationProperties appProperties = model.DocumentApplicationProperties;
			appProperties.Application = ReadUnicodeString();
			appProperties.Company = ReadUnicodeString();
			appProperties.Manager = ReadUnicodeString();
			appProperties.Version = ReadUnicodeString();
			// Security is stored as a 16-bit value and cast to the enum.
			appProperties.Security = (ModelDocumentSecurity)reader.ReadInt16();
			appProperties.CustomApplicationAndVersion = reader.ReadBoolean();
		}
		void ReadCustomProperties() {
			ModelDocumentCustomProperties customProperties = model.DocumentCustomProperties;
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				string name = ReadUnicodeString();
				string linkName = ReadUnicodeString();
				CellValue value = ReadCellValue();
				// The stream order is name, link name, then value, while AddCore takes name,
				// value, link name.
				customProperties.AddCore(name, value, linkName);
			}
		}
		CellValue ReadCellValue() {
			// An Int32 type tag comes first, and its payload follows. Numeric is an 8-byte double,
			// Boolean one byte, DateTime an Int64 from ToBinary, Text a Unicode string and Error
			// an Int16. Any other tag has no payload and yields CellValue.Empty.
			CellValueType type = (CellValueType)reader.ReadInt32();
			switch (type) {
				case CellValueType.Numeric:
					return reader.ReadDouble();
				case CellValueType.Boolean:
					return reader.ReadBoolean();
				case CellValueType.DateTime:
					return DateTime.FromBinary(reader.ReadInt64());
				case CellValueType.Text:
					return ReadUnicodeString();
				case CellValueType.Error:
					return (ErrorType)reader.ReadInt16();
			}
			return CellValue.Empty;
		}
		#endregion
		#region VbaProject
		void ImportVbaProject() {
			ReadPartHeader("VbaProject", 1);
			// Existing content is cleared first, so a zero item count leaves the project empty. In
			// that case the GUID, flag and signature count are never read.
			model.VbaProjectContent.Clear();
			int count1 = reader.ReadInt32();
			if (count1 == 0)
				return;
			// The type library GUID is read as 16 raw bytes, followed by the HasNoMacros flag,
			// then the items.
			model.VbaProjectContent.GuidTypeLib = new Guid(reader.ReadBytes(16));
			model.VbaProjectContent.HasNoMacros = reader.ReadBoolean();
			for (int i = 0; i < count1; i++) {
				string name = ReadUnicodeString();
				int length = reader.ReadInt32();
				// A length of zero or less consumes no bytes and stores null data.
				byte[] data = (length > 0) ? reader.ReadBytes(length) : null;
				model.VbaProjectContent.Items.Add(new CYMENEX.Office.Model.VbaProjectItem(name, data));
			}
			// The second count is the number of signature parts. They use the same name, length
			// and bytes layout as the items.
			count1 = reader.ReadInt32();
			if (count1 == 0)
				return;
			for (int i = 0; i < count1; i++) {
				string name = ReadUnicodeString();
				int length = reader.ReadInt32();
				byte[] data = (length > 0) ? reader.ReadBytes(length) : null;
				model.VbaProjectContent.SignParts.Add(new CYMENEX.Office.Model.VbaProjectItem(name, data));
			}
		}
		#endregion
		#region Connections
		void ImportConnections() {
			// A count-prefixed list of connections, each read by ReadConnection.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				model.Connections.AddCore(ReadConnection());
			}
		}
		Connection ReadConnection() {
			// The field order is: flags byte, two level bytes, an Int16 interval, three enum
			// bytes, five optional strings, three optional property blocks, the parameter list,
			// text properties, version 14 and 15 extensions, and finally the history id.
			byte flags = reader.ReadByte();
			Connection connection = new Connection();
			connection.Flags = flags;
			connection.LastRefreshedLevel = reader.ReadByte();
			connection.MinRefreshableLevel = reader.ReadByte();
			connection.RefreshInterval = reader.ReadInt16();
			connection.DatabaseType = (ConnectionDatabaseType)reader.ReadByte();
			connection.ReconType = (RetrievingExternalInfoType)reader.ReadByte();
			connection.AuthenticationMethod = (ConnectionAuthenticationMethod)reader.ReadByte();
			connection.DataFile = ReadOptionalString();
			connection.ConnectionFile = ReadOptionalString();
			connection.ConnectionDescription = ReadOptionalString();
			connection.Name = ReadOptionalString();
			connection.SingleSignOn = ReadOptionalString();
			connection.DatabaseProperties = ReadDatabaseProperties();
			connection.OlapProperties = ReadOlapProperties();
			connection.WebProperties = ReadWebProperties();
			int count = reader.ReadInt32();
			// The Parameters list is created only for a positive count, so a zero count leaves the
			// property as the constructor set it.
			if (count > 0)
				connection.Parameters = new List<ConnectionParameterBase>();
			for (int i = 0; i < count; i++) {
				connection.Parameters.Add(ReadConnectionParameter());
			}
			connection.TextImportationProperties = ReadTextImportationProperties();
			ImportConnectionProperties14(connection);
			ImportConnectionProperties15(connection);
			RegisterHistoryTarget(reader.ReadInt32(), connection);
			return connection;
		}
		string ReadOptionalString() {
			// A presence boolean, then a length-prefixed string as BinaryReader.ReadString reads
			// it. When the flag is false, only the flag byte is consumed and the result is null.
			return reader.ReadBoolean() ? reader.ReadString() : null;
		}
		ConnectionDatabaseProperties ReadDatabaseProperties() {
			// When the presence flag is false, only that one byte is consumed and the method
			// returns null. The OLAP, web, text, OLE DB and data feed readers follow the same
			// pattern.
			if (reader.ReadBoolean()) {
				ConnectionDatabaseProperties dbProperties = new ConnectionDatabaseProperties();
				dbProperties.CommandType = (DatabaseCommandType)reader.ReadByte();
				dbProperties.ConnectionString = ReadOptionalString();
				dbProperties.Command = ReadOptionalString();
				dbProperties.ServerCommand = ReadOptionalString();
				return dbProperties;
			}
			return null;
		}
		ConnectionOlapProperties ReadOlapProperties() {
			if (reader.ReadBoolean()) {
				ConnectionOlapProperties olapProperties = new ConnectionOlapProperties();
				olapProperties.Flags = reader.ReadByte();
				olapProperties.DrillthroughRows = reader.ReadInt32();
				olapProperties.LocalConnection = ReadOptionalString();
				return olapProperties;
			}
			return null;
		}
		ConnectionWebProperties ReadWebProperties() {
			if (reader.ReadBoolean()) {
				ConnectionWebProperties webProperties = new ConnectionWebProperties();
				webProperties.Formatting = (HTMLFormatting)reader.ReadByte();
				// Web properties keep their flags in an Int16, whereas the other blocks use a
				// single byte.
				webProperties.Flags = reader.ReadInt16();
				webProperties.URL = ReadOptionalString();
				webProperties.WebPost = ReadOptionalString();
				webProperties.EditWebPage = ReadOptionalString();
				int count = reader.ReadInt32();
				if (count > 0) {
					webProperties.WebTables = new List<IWebTable>();
					for (int i = 0; i < count; i++) {
						// Each web table is tagged with one byte. Index is followed by an Int32
						// and ID by a string. Any other tag maps to the shared missing instance
						// and reads no payload.
						WebTableReferenceType webTableRefType = (WebTableReferenceType)reader.ReadByte();
						IWebTable table;
						switch (webTableRefType) {
							case WebTableReferenceType.Index:
								table = new WebTableIndex(reader.ReadInt32());
								break;
							case WebTableReferenceType.ID:
								table = new WebTableID(reader.ReadString());
								break;
							default:
								table = WebTableMissing.Instance;
								break;
						}
						webProperties.WebTables.Add(table);
					}
				}
				return webProperties;
			}
			return null;
		}
		ConnectionParameterBase ReadConnectionParameter() {
			ConnectionParameterBase parameter = null;
			// A common header comes first: type byte, SQL type Int16, refresh-on-change flag, then
			// name. A Value parameter adds an Int16 data type. For the Date data type, or for an
			// unlisted parameter type, no object is created, nothing more is read and null is
			// returned.
			ConnectionParameterType parameterType = (ConnectionParameterType)reader.ReadByte();
			SqlDataType sqlType = (SqlDataType)reader.ReadInt16();
			bool refreshOnChange = reader.ReadBoolean();
			string name = reader.ReadString();
			switch (parameterType) {
				case ConnectionParameterType.Cell:
					parameter = new ConnectionParameterFormula();
					break;
				case ConnectionParameterType.Prompt:
					parameter = new ConnectionParameterPrompt();
					break;
				case ConnectionParameterType.Value:
					ConnectionParameterDataType parameterDataType = (ConnectionParameterDataType)reader.ReadInt16();
					switch (parameterDataType) {
						case ConnectionParameterDataType.Boolean:
							parameter = new ConnectionParameterBoolean();
							break;
						case ConnectionParameterDataType.String:
							parameter = new ConnectionParameterString();
							break;
						case ConnectionParameterDataType.Double:
							parameter = new ConnectionParameterDouble();
							break;
						case ConnectionParameterDataType.Integer:
							parameter = new ConnectionParameterInteger();
							break;
						case ConnectionParameterDataType.Date:
							break;
					}
					break;
			}
			if (parameter != null) {
				// The visitor reads the type-specific payload from the same reader, right after
				// the common header. The common header values are assigned only once that payload
				// has been read.
				SdmConnectionParameterReader valueSetter = new SdmConnectionParameterReader(this.reader, model.DataContext.RPNContext);
				IConnectionParameterVisitor visitor = valueSetter;
				parameter.Visit(visitor);
				parameter.SQLDataType = sqlType;
				parameter.Name = name;
				parameter.AutoRefresh = refreshOnChange;
			}
			return parameter;
		}
		ConnectionTextImportationProperties ReadTextImportationProperties() {
			if (reader.ReadBoolean()) {
				ConnectionTextImportationProperties textProps = new ConnectionTextImportationProperties();
				// The fields follow in a fixed order. FieldInfos is created only for a positive
				// count, and each field info is a type byte followed by an Int32 start position.
				textProps.Flags = reader.ReadByte();
				textProps.FileName = ReadOptionalString();
				textProps.CharacterSet = (TextImportationCharacterSet)reader.ReadByte();
				textProps.StringQualifier = (TextImportationStringQualifier)reader.ReadByte();
				textProps.CustomCharacterSet = reader.ReadInt32();
				textProps.CustomDelimeterChar = reader.ReadInt16();
				textProps.RowStartAt = reader.ReadInt32();
				// ReadChar consumes as many bytes as the reader's encoding needs for one
				// character.
				textProps.DecimalSeparator = reader.ReadChar();
				textProps.ThousandsSeparator = reader.ReadChar();
				int count = reader.ReadInt32();
				if (count > 0) {
					textProps.FieldInfos = new List<ConnectionTextImportationFieldInfo>();
					for (int i = 0; i < count; i++) {
						ConnectionTextImportationFieldInfo fieldInfo = new ConnectionTextImportationFieldInfo();
						fieldInfo.FieldType = (TextImportationFieldType)reader.ReadByte();
						fieldInfo.FieldStart = reader.ReadInt32();
						textProps.FieldInfos.Add(fieldInfo);
					}
				}
				return textProps;
			}
			return null;
		}
		void ImportConnectionProperties14(Connection connection) {
			// The version 14 extension fields are culture, client cube URN, then a count-prefixed
			// list of calculated members.
			connection.Culture = ReadOptionalString();
			connection.ClientCubeUrn = ReadOptionalString();
			int count = reader.ReadInt32();
			if (count > 0) {
				connection.CalculatedMembers = new List<OlapCalculatedMemberExt>();
				for (int i = 0; i < count; i++)
					connection.CalculatedMembers.Add(ReadOlapCalculatedMemberExt());
			}
		}
		OlapCalculatedMemberExt ReadOlapCalculatedMemberExt() {
			OlapCalculatedMemberExt member = new OlapCalculatedMemberExt();
			// The embedded calculated member is read by the shared pivot cache reader first, and
			// the extension fields follow.
			member.CalculatedMember = ReadPivotCacheCalculatedMember();
			member.Measure = reader.ReadBoolean();
			member.NumberFormat = (OlapCalculatedMemberNumberFormat)reader.ReadByte();
			member.MeasureGroup = ReadOptionalString();
			return member;
		}
		void ImportConnectionProperties15(Connection connection) {
			// The version 15 extensions are three optional blocks followed by an optional source
			// cell range string.
			connection.OLEDBProperties = ReadOLEDBProperties();
			connection.DataFeedProperties = ReadDataFeedProperties();
			connection.TextProperties15 = ReadTextProperties15();
			connection.SourceCellRange = ReadOptionalString();
		}
		ConnectionOLEDBProperties ReadOLEDBProperties() {
			if (reader.ReadBoolean()) {
				ConnectionOLEDBProperties oledbProperties = new ConnectionOLEDBProperties();
				oledbProperties.ConnectionString = ReadOptionalString();
				oledbProperties.CommandText = ReadOptionalString();
				int count = reader.ReadInt32();
				if (count > 0) {
					oledbProperties.DBTables = new List<string>();
					for (int i = 0; i < count; i++)
						oledbProperties.DBTables.Add(reader.ReadString());
				}
				return oledbProperties;
			}
			return null;
		}
		ConnectionDataFeedProperties ReadDataFeedProperties() {
			if (reader.ReadBoolean()) {
				ConnectionDataFeedProperties dataFeedProperties = new ConnectionDataFeedProperties();
				dataFeedProperties.ConnectionString = ReadOptionalString();
				int count = reader.ReadInt32();
				if (count > 0) {
					dataFeedProperties.DBTables = new List<string>();
					for (int i = 0; i < count; i++)
						dataFeedProperties.DBTables.Add(reader.ReadString());
				}
				return dataFeedProperties;
			}
			return null;
		}
		ConnectionTextProperties15 ReadTextProperties15() {
			if (reader.ReadBoolean()) {
				ConnectionTextProperties15 textProperties = new ConnectionTextProperties15();
				// The nested text importation block has its own presence flag, so this block can
				// be present while its inner properties are null.
				textProperties.TextImportationProperties = ReadTextImportationProperties();
				textProperties.DataHasHeaders = reader.ReadBoolean();
				return textProperties;
			}
			return null;
		}
		#endregion
		#region QueryTables
		void ImportQueryTables(Worksheet worksheet) {
			// A count-prefixed list of query tables for the given worksheet.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				worksheet.QueryTables.AddCore(ReadQueryTable());
		}
		QueryTable ReadQueryTable() {
			string name = reader.ReadString();
			// The connection is fetched from the history objects by id and cast with `as`, so an
			// object of another type gives a null connection.
			Connection connection = HistoryReader.GetObject(reader.ReadInt32()) as Connection;
			bool isTable = reader.ReadBoolean();
			int referenceSheetId = reader.ReadInt32();
			// When isTable is true, referenceSheetId is treated as a table id; otherwise it is
			// treated as a sheet id.
			QueryTable queryTable = (isTable) ? new QueryTable(model.GetTableById(referenceSheetId), name, connection)
				: new QueryTable(model.Sheets.GetById(referenceSheetId), name, connection);
			queryTable.Clipped = ReadNullableBool();
			queryTable.DrillThrough = ReadNullableBool();
			// SourceDataName is present only when its flag is set; otherwise the property keeps
			// its constructor value.
			bool isSourceDataName = reader.ReadBoolean();
			if (isSourceDataName)
				queryTable.SourceDataName = reader.ReadString();
			queryTable.TitlesExist = reader.ReadBoolean();
			queryTable.RowNumbersDisplay = reader.ReadBoolean();
			queryTable.DisableRefresh = reader.ReadBoolean();
			queryTable.BackgroundRefresh = reader.ReadBoolean();
			queryTable.FirstBackgroundRefresh = reader.ReadBoolean();
			queryTable.RefreshOnLoad = reader.ReadBoolean();
			queryTable.GrowShrinkType = (QueryTableGrowShrinkType)reader.ReadInt32();
			queryTable.FillFormulas = reader.ReadBoolean();
			queryTable.SaveData = reader.ReadBoolean();
			queryTable.DisableEdit = reader.ReadBoolean();
			queryTable.PreserveFormatting = reader.ReadBoolean();
			queryTable.AdjustColumnWidthOnRefresh = reader.ReadBoolean();
			queryTable.IntermediateState = reader.ReadBoolean();
			// The auto-format id is followed by seven flags read in ReadQueryTableAutoFormatFlags.
			queryTable.AutoFormatId = reader.ReadInt32();
			ReadQueryTableAutoFormatFlags(queryTable);
			queryTable.RefreshProperties = ReadQueryTableRefreshProperties();
			return queryTable;
		}
		void ReadQueryTableAutoFormatFlags(QueryTable queryTable) {
			queryTable.ApplyNumberFormats = reader.ReadBoolean();
			queryTable.ApplyFontFormats = reader.ReadBoolean();
			queryTable.ApplyAlignmentFormats = reader.ReadBoolean();
			queryTable.ApplyBorderFormats = reader.ReadBoolean();
			queryTable.ApplyPatternFormats = reader.ReadBoolean();
			queryTable.ApplyWidthHeightFormats = reader.ReadBoolean();
			queryTable.CellIsProtected = reader.ReadBoolean();
		}
		QueryTableRefreshProperties ReadQueryTableRefreshProperties() {
			// A false leading flag returns null without reading anything more.
			bool actual = reader.ReadBoolean();
			if (!actual)
				return null;
			QueryTableRefreshProperties properties = new QueryTableRefreshProperties();
			properties.PreserveSortFilterLayout = reader.ReadBoolean();
			properties.FieldIdWrapped = reader.ReadBoolean();
			properties.HeadersInLastRefresh = reader.ReadBoolean();
			properties.MinimumVersion = reader.ReadByte();
			properties.NextId = reader.ReadInt32();
			properties.UnboundColumnsLeftCount = reader.ReadInt16();
			properties.UnboundColumnsRightCount = reader.ReadInt16();
			// Columns are appended to the existing collection, while DeletedNames is created only
			// for a positive count.
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				properties.Columns.Add(ReadQueryTableColumn());
			count = reader.ReadInt32();
			if (count > 0) {
				properties.DeletedNames = new List<string>();
				for (int i = 0; i < count; i++)
					properties.DeletedNames.Add(reader.ReadString());
			}
			return properties;
		}
		QueryTableField ReadQueryTableColumn() {
			// The column name is optional and uses the same flag-then-string encoding as
			// ReadOptionalString.
			string name = reader.ReadBoolean() ? reader.ReadString() : null;
			int dataId = reader.ReadInt32();
			QueryTableField column = new QueryTableField(name, dataId);
			column.DataBound = reader.ReadBoolean();
			column.FillFormulas = reader.ReadBoolean();
			column.ContainsRowNumbers = reader.ReadBoolean();
			column.Clipped = reader.ReadBoolean();
			column.TableColumnId = reader.ReadInt32();
			return column;
		}
		#endregion
		#region CustomXmlParts
		void ImportCustomXmlParts() {
			ReadPartHeader("CustomXmlParts", 1);
			CustomXmlPartCollection customXmlParts = model.CustomXmlParts;
			// The collection is cleared first. Each part is a GUID string followed by a
			// length-prefixed block of XML bytes.
			customXmlParts.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				CustomXmlPart item = new CustomXmlPart();
				item.CustomXmlGuid = ReadUnicodeString();
				ReadCustomXml(item);
				customXmlParts.Add(item);
			}
		}
		void ReadCustomXml(CustomXmlPart item) {
			int customXmlBinaryContentLength = reader.ReadInt32();
			// A zero length leaves the part without a document and reads nothing more.
			if (customXmlBinaryContentLength == 0)
				return;
			byte[] customXmlbinaryContent = reader.ReadBytes(customXmlBinaryContentLength);
			// The bytes are parsed through a memory stream, which is disposed after the document
			// is created.
			using (MemoryStream customXmlContentStream = new MemoryStream(customXmlbinaryContent)) {
				item.CustomXmlPartDocument = CYMENEX.Utils.SafeXml.CreateDocument(customXmlContentStream);
			}
		}
		#endregion
		#region CustomUI
		void ImportCustomUI() {
			ReadPartHeader("CustomUI", 1);
			CustomUIXmlContent content = model.CustomUIXmlContent;
			// After clearing, three byte arrays are read, then two string-to-string maps and an
			// image map, each prefixed by a count.
			content.Clear();
			content.RibbonContent2007 = ReadByteArray();
			content.RibbonContent2010 = ReadByteArray();
			content.QuickAccessToolbarContent = ReadByteArray();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				content.ImageId2007Table.Add(ReadUnicodeString(), ReadUnicodeString());
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				content.ImageId2010Table.Add(ReadUnicodeString(), ReadUnicodeString());
			count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
				content.Images.Add(ReadUnicodeString(), ReadOfficeImage());
		}
		#endregion
		#region CustomData
		void ImportCustomData() {
			ReadPartHeader("CustomData", 1);
			model.CustomData.Clear();
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				// Each item is a name string followed by a byte array, read left to right in
				// argument order.
				CustomData item = new CustomData(ReadUnicodeString(), ReadByteArray());
				model.CustomData.Add(item);
			}
		}
		#endregion
		#region DataModel
		void ImportDataModel() {
			ReadPartHeader("DataModel", 1);
			DataModel dataModel = model.DataModel;
			// After clearing, the tables and relationships are read, then two byte arrays.
			dataModel.Clear();
			ReadDataModelTables(dataModel.Tables);
			ReadDataModelRelationships(dataModel.Relationships);
			dataModel.Data = ReadByteArray();
			dataModel.DataModelBinaryContent = ReadByteArray();
		}
		void ReadDataModelTables(DataModelTableCollection tables) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				// Each table is three strings and each relationship four, read in constructor
				// parameter order.
				DataModelTable table = new DataModelTable(reader.ReadString(), reader.ReadString(), reader.ReadString());
				tables.Add(table);
			}
		}
		void ReadDataModelRelationships(DataModelRelationshipsCollection relationships) {
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				DataModelRelationship relationship = new DataModelRelationship(reader.ReadString(), reader.ReadString(), reader.ReadString(), reader.ReadString());
				relationships.Add(relationship);
			}
		}
		#endregion
		#region CopiedRange
		void ImportCopiedRange() {
			ReadPartHeader("CopiedRange", 1);
			// When the inactive flag is read, nothing more follows and the range is cleared with
			// null, false and -1.
			bool isActive = reader.ReadBoolean();
			if (isActive) {
				// The range with its sheet is read before the boolean because arguments are
				// evaluated left to right.
				model.CopiedRangeProvider.SetRange(ReadCellRangeWithSheet(), reader.ReadBoolean(), 1);
			}
			else {
				model.CopiedRangeProvider.SetRange(null, false, -1);
			}
		}
		#endregion
		#region Worksheets
		void ImportWorksheets() {
			// No count is read from the stream here. The model's existing sheet order drives the
			// loop: regular worksheets and chart sheets are imported in that order, and any other
			// sheet type is skipped without reading anything.
			SheetOrderCollection worksheets = model.SheetOrderCollection;
			int count = worksheets.Count;
			for (int i = 0; i < count; i++) {
				InternalSheetBase item = worksheets[i];
				if (item.SheetType == SheetType.RegularWorksheet)
					ImportWorksheet(item as Worksheet);
				else if (item.SheetType == SheetType.ChartSheet)
					ImportChartsheet(item as Chartsheet);
			}
		}
		#endregion
	}
}
