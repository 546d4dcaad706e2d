/*
 * Reads, applies and writes the main external connection record. ReadCore decodes fixed fields,
 * two flag words, a properties block chosen by DataSourceType, segmented strings, optional table
 * names and query parameters, a type-specific data block, three string sequences and a connection
 * id. ReadCore must see DataSourceType before it builds the properties and data objects. Execute
 * turns the decoded values into a model Connection and either adds it to the document or hands it
 * to a connection builder keyed by ConnectionId. WriteCore and GetSize mirror the read layout, so
 * field order and size counts must change together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.XtraExport.Xls;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsCommandDConn
	public class XlsCommandDConn : XlsCommandBase {
		#region Properties
		public ConnectionDatabaseType DataSourceType { get; set; }
		public bool SavePassword { get; set; }
		public bool TablesOnlyHtml { get; set; }
		public bool TableNamesExist { get; set; }
		public bool Deleted { get; set; }
		public bool StandAlone { get; set; }
		public bool AlwaysUseConnectionFile { get; set; }
		public bool BackgroundQuery { get; set; }
		public bool RefreshOnLoad { get; set; }
		public bool SaveData { get; set; }
		public bool Maintain { get; set; }
		public bool NewQuery { get; set; }
		public bool ImportXmlSource { get; set; }
		public bool SPListSrc { get; set; }
		public bool SPListReinitCache { get; set; }
		public bool IsXml { get; set; }
		public IXlsExternalConnectionProperties Properties { get; set; }
		public byte LastEditQueryLevel { get; set; }
		public byte LastRefreshedQueryLevel { get; set; }
		public byte MinRefreshableQueryLevel { get; set; }
		public short RefreshInterval { get; set; }
		public HTMLFormatting HtmlFormatting { get; set; }
		public RetrievingExternalInfoType ReconType { get; set; }
		public ConnectionAuthenticationMethod AuthenticationMethod { get; set; }
		public string SourceDataFile { get; set; }
		public string SourceConnectionFile { get; set; }
		public string ConnectionName { get; set; }
		public string ConnectionDescription { get; set; }
		public string SingleSignOnId { get; set; }
		public List<string> TableNames { get; set; }
		public XlsExternalConnectionQueryParameters QueryParams { get; set; }
		public IXlsExternalConnectionData Data { get; set; }
		public string ServerCommand { get; set; }
		public string SqlSav { get; set; }
		public string EditWebPage { get; set; }
		public XlsConnectionId ConnectionId { get; set; }
		#endregion
		/// <summary>
		/// Unlike the segment and OLE DB count commands, this returns a fresh instance, so each
		/// record gets its own set of values.
		/// </summary>
		public override IXlsCommand GetInstance() {
			return new XlsCommandDConn();
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// These 4 skipped bytes are part of the 27 fixed bytes that GetSize counts.
			reader.Seek(4, SeekOrigin.Current);
			DataSourceType = (ConnectionDatabaseType)reader.ReadInt16();
			ParseFlags(reader);
			// This count is kept only to size the query parameter read below; WriteCore
			// regenerates it from QueryParams.Count, or 0 when QueryParams is null.
			int numberOfPromptingCells = reader.ReadUInt16();
			reader.Seek(2, SeekOrigin.Current);
			ParseFlags2(reader);
			// The properties block is always present: the switch falls back to an empty-properties
			// object that consumes 2 bytes. So an ODBC or TEXT source still advances the reader
			// correctly here.
			Properties = CreateProperties();
			Properties.Read(reader);
			LastEditQueryLevel = reader.ReadByte();
			LastRefreshedQueryLevel = reader.ReadByte();
			MinRefreshableQueryLevel = reader.ReadByte();
			RefreshInterval = reader.ReadInt16();
			// The stored value is one higher than the enum value, and WriteCore adds the 1 back.
			// Example: a stored 1 becomes HTMLFormatting 0.
			HtmlFormatting = (HTMLFormatting)(reader.ReadInt16() - 1);
			// The stored value is one lower than the enum value; WriteCore subtracts 1 again.
			// Example: a stored 0 becomes RetrievingExternalInfoType 1.
			ReconType = (RetrievingExternalInfoType)(reader.ReadInt32() + 1);
			AuthenticationMethod = (ConnectionAuthenticationMethod)reader.ReadByte();
			// A record with this method aborts the whole read with an exception instead of being
			// imported.
			if (AuthenticationMethod == ConnectionAuthenticationMethod.SQLForNT)
				throw new Exception("Not existing authenication method");
			reader.Seek(1, SeekOrigin.Current); //Unused
			SourceDataFile = XLUnicodeStringSegmented.FromStream(reader);
			SourceConnectionFile = XLUnicodeStringSegmented.FromStream(reader);
			ConnectionName = XLUnicodeStringSegmented.FromStream(reader);
			ConnectionDescription = XLUnicodeStringSegmented.FromStream(reader);
			SingleSignOnId = XLUnicodeStringSegmented.FromStream(reader);
			// The list is read only when flag bit 4 was set by ParseFlags. Otherwise TableNames
			// stays null, which later makes CombineFirstFlags leave that bit clear.
			if (TableNamesExist)
				TableNames = XLUnicodeStringSegmented.FromStreamInList(reader);
			// Query parameters are read only for stand-alone connections, and the count comes from
			// the prompting-cell field read earlier.
			if (StandAlone) {
				QueryParams = new XlsExternalConnectionQueryParameters();
				QueryParams.Read(reader, numberOfPromptingCells);
			}
			// ODBC, HTML, OLEDB and TEXT sources carry a data block. Any other type, ADO included,
			// leaves Data null and reads nothing here.
			ReadData(reader);
			ServerCommand = DConnStringSequence.FromStream(reader);
			SqlSav = DConnStringSequence.FromStream(reader);
			EditWebPage = DConnStringSequence.FromStream(reader);
			ConnectionId = XlsConnectionId.FromStream(reader);
		}
		void ParseFlags2(XlReader reader) {
			short flags2 = reader.ReadInt16();
			Maintain = (flags2 & 1) != 0;
			NewQuery = (flags2 & 2) != 0;
			ImportXmlSource = (flags2 & 4) != 0;
			SPListSrc = (flags2 & 8) != 0;
			SPListReinitCache = (flags2 & 16) != 0;
			IsXml = (flags2 & 128) != 0;
		}
		void ParseFlags(XlReader reader) {
			short flags = reader.ReadInt16();
			SavePassword = (flags & 1) != 0;
			TablesOnlyHtml = (flags & 2) != 0;
			TableNamesExist = (flags & 4) != 0;
			Deleted = (flags & 8) != 0;
			StandAlone = (flags & 16) != 0;
			AlwaysUseConnectionFile = (flags & 32) != 0;
			BackgroundQuery = (flags & 64) != 0;
			RefreshOnLoad = (flags & 128) != 0;
			SaveData = (flags & 256) != 0;
		}
		/// <summary>
		/// Both this method and ReadData switch on DataSourceType, so it must already be read. An
		/// unlisted type gets the 2-byte empty properties, so the record layout stays aligned.
		/// </summary>
		IXlsExternalConnectionProperties CreateProperties() {
			switch (DataSourceType) {
				case ConnectionDatabaseType.HTML:
					return new XlsExternalConnectionWebProperties();
				case ConnectionDatabaseType.OLEDB:
					return new XlsExternalConnectionOleDbProperties();
				case ConnectionDatabaseType.ADO:
					return new XlsExternalConnectionAdoProperties();
				default:
					return new XlsExternalConnectionEmptyProperties();
			}
		}
		void ReadData(XlReader reader) {
			switch (DataSourceType) {
				case ConnectionDatabaseType.ODBC:
					Data = new XlsExternalConnectionODBCData();
					break;
				case ConnectionDatabaseType.HTML:
					Data = new XlsExternalConnectionWebData();
					break;
				case ConnectionDatabaseType.OLEDB:
					Data = new XlsExternalConnectionOleDbData();
					break;
				case ConnectionDatabaseType.TEXT:
					Data = new XlsExternalConnectionTextData();
					break;
			}
			if (Data != null)
				Data.Read(reader);
		}
		/// <summary>
		/// Empty strings become null through GetNullableString. The order matters:
		/// Properties.ApplyContent assigns WebProperties for HTML and DatabaseProperties for OLEDB
		/// before the type-specific step below fills them further.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			Connection connection = new Connection();
			connection.Deleted = Deleted;
			connection.DatabaseType = DataSourceType;
			connection.BackgroundQuery = BackgroundQuery;
			connection.RefreshOnLoad = RefreshOnLoad;
			connection.SaveData = SaveData;
			connection.Maintained = Maintain;
			connection.NewQuery = NewQuery;
			connection.LastRefreshedLevel = LastRefreshedQueryLevel;
			connection.MinRefreshableLevel = MinRefreshableQueryLevel;
			connection.RefreshInterval = RefreshInterval;
			connection.ReconType = ReconType;
			connection.AuthenticationMethod = AuthenticationMethod;
			connection.ConnectionFile = GetNullableString(SourceConnectionFile);
			connection.Name = GetNullableString(ConnectionName);
			connection.ConnectionDescription = GetNullableString(ConnectionDescription);
			if (QueryParams != null)
				QueryParams.ApplyContent(connection);
			// For OLEDB this replaces connection.DatabaseProperties with a new object carrying the
			// command type. ApplyDbProperties then reuses that object rather than creating one.
			Properties.ApplyContent(connection);
			if (Data != null)
				Data.ApplyContent(connection);
			// ADO, TEXT and other types get no extra step; their flags such as SavePassword and
			// TablesOnlyHtml are not copied to the model.
			switch (DataSourceType) {
				case ConnectionDatabaseType.ODBC:
				case ConnectionDatabaseType.OLEDB:
					ApplyDbProperties(connection);
					break;
				case ConnectionDatabaseType.HTML:
					ApplyWebProperties(connection);
					break;
			}
			// The content builder gets the connection here for naming, before the connection is
			// stored below.
			contentBuilder.SetConnectionName(connection);
			// Stand-alone connections go straight into the document's connection collection.
			// Others are kept in ConnectionsTable under ConnectionId: a builder already stored
			// under that id is reused and its connection replaced, so a repeated id keeps the last
			// record's connection.
			if (StandAlone)
				contentBuilder.DocumentModel.Connections.AddCore(connection);
			else {
				XlsConnectionBuilder connectionBuilder;
				if (!contentBuilder.ConnectionsTable.TryGetValue(ConnectionId, out connectionBuilder)) {
					connectionBuilder = new XlsConnectionBuilder();
					connectionBuilder.SetConnection(connection);
					contentBuilder.ConnectionsTable.Add(ConnectionId, connectionBuilder);
				}
				else
					connectionBuilder.SetConnection(connection);
			}
		}
		/// <summary>
		/// Reached only for ODBC and OLEDB. SourceDataFile is used only for OLEDB. ServerCommand
		/// goes to DatabaseProperties.Command, while SqlSav goes to
		/// DatabaseProperties.ServerCommand and only for ODBC.
		/// </summary>
		void ApplyDbProperties(Connection connection) {
			connection.PasswordSaved = SavePassword;
			connection.AlwaysUseConnectionFile = AlwaysUseConnectionFile;
			connection.SingleSignOn = GetNullableString(SingleSignOnId);
			if (DataSourceType == ConnectionDatabaseType.OLEDB)
				connection.DataFile = GetNullableString(SourceDataFile);
			// For ODBC, Properties is the empty kind and sets nothing, so the database properties
			// object is created here unless the data block already assigned one.
			if (connection.DatabaseProperties == null)
				connection.DatabaseProperties = new ConnectionDatabaseProperties();
			connection.DatabaseProperties.Command = GetNullableString(ServerCommand);
			if (DataSourceType == ConnectionDatabaseType.ODBC)
				connection.DatabaseProperties.ServerCommand = GetNullableString(SqlSav);
		}
		/// <summary>
		/// Relies on connection.WebProperties being non-null. For HTML it was set by
		/// XlsExternalConnectionWebProperties.ApplyContent, provided Properties is that type, as
		/// ReadCore arranges.
		/// </summary>
		void ApplyWebProperties(Connection connection) {
			connection.WebProperties.TablesOnlyHTML = TablesOnlyHtml;
			connection.WebProperties.ImportSourceData = ImportXmlSource;
			connection.WebProperties.IsXML = IsXml;
			connection.WebProperties.Formatting = HtmlFormatting;
			connection.WebProperties.EditWebPage = GetNullableString(EditWebPage);
		}
		/// <summary>
		/// Maps both null and "" to null, so an empty string from the record leaves the model
		/// property unset.
		/// </summary>
		string GetNullableString(string value) {
			return string.IsNullOrEmpty(value) ? null : value;
		}
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(this.GetType());
			header.Write(writer);
			writer.Write((short)DataSourceType);
			writer.Write(CombineFirstFlags());
			// The count goes into the slot ReadCore uses for the prompting-cell count, followed by
			// the 2 reserved bytes.
			writer.Write(QueryParams?.Count ?? (short)0);
			writer.Write((ushort)0);
			writer.Write(CombineSecondFlags());
			Properties.Write(writer);
			writer.Write(LastEditQueryLevel);
			writer.Write(LastRefreshedQueryLevel);
			writer.Write(MinRefreshableQueryLevel);
			writer.Write(RefreshInterval);
			// The same offsets as in ReadCore are reversed here: HTMLFormatting is written plus 1
			// and ReconType minus 1.
			writer.Write((short)(HtmlFormatting + 1));
			writer.Write((int)ReconType - 1);
			writer.Write((byte)AuthenticationMethod);
			writer.Write((byte)0);
			XLUnicodeStringSegmented.Write(writer, SourceDataFile ?? string.Empty);
			XLUnicodeStringSegmented.Write(writer, SourceConnectionFile ?? string.Empty);
			XLUnicodeStringSegmented.Write(writer, ConnectionName ?? string.Empty);
			XLUnicodeStringSegmented.Write(writer, ConnectionDescription ?? string.Empty);
			XLUnicodeStringSegmented.Write(writer, SingleSignOnId ?? string.Empty);
			// Table names are written under the same condition that sets flag bit 2, including
			// an empty list when TablesOnlyHtml is true, which is written as an empty string.
			if (TableNames != null && (TableNames.Count > 0 || TablesOnlyHtml)) {
				if (TableNames.Count > 0)
					XLUnicodeStringSegmented.WriteCommaSeparatedList(writer, TableNames);
				else
					XLUnicodeStringSegmented.Write(writer, string.Empty);
			}
			// QueryParams is written whenever it is non-null, whereas ReadCore reads it only when
			// StandAlone is set. A caller building a record should keep the two consistent.
			if (QueryParams != null)
				QueryParams.Write(writer);
			// Data is written whenever it is non-null, so its presence must match what ReadCore
			// expects for DataSourceType.
			if (Data != null)
				Data.Write(writer);
			DConnStringSequence.Write(writer, ServerCommand);
			DConnStringSequence.Write(writer, SqlSav);
			DConnStringSequence.Write(writer, EditWebPage);
			ConnectionId.Write(writer);
		}
#pragma warning disable format // bugs in formatter
		short CombineFirstFlags() {
			short flags = 0;
			// Bit 4 is derived from TableNames instead of the TableNamesExist property. Example:
			// an empty TableNames list with TablesOnlyHtml true gives 2 | 4 = 6.
			if (SavePassword) flags |= 1;
			if (TablesOnlyHtml) flags |= 2;
			if (TableNames != null && (TableNames.Count > 0 || TablesOnlyHtml))
				flags |= 4;
			if (Deleted) flags |= 8;
			if (StandAlone) flags |= 16;
			if (AlwaysUseConnectionFile) flags |= 32;
			if (BackgroundQuery) flags |= 64;
			if (RefreshOnLoad) flags |= 128;
			if (SaveData) flags |= 256;
			return flags;
		}
#pragma warning restore
		/// <summary>
		/// Bits 32 and 64 are never set; each set bit mirrors the bit tested in ParseFlags2.
		/// </summary>
		short CombineSecondFlags() {
			short flags = 0;
			if (Maintain) flags |= 1;
			if (NewQuery) flags |= 2;
			if (ImportXmlSource) flags |= 4;
			if (SPListSrc) flags |= 8;
			if (SPListReinitCache) flags |= 16;
			if (IsXml) flags |= 128;
			return flags;
		}
		protected override short GetSize() {
			// The table-name term matches the branch in WriteCore: an empty list written because
			// TablesOnlyHtml is true counts 4 bytes for its empty string; otherwise the list's own
			// size is used.
			int sizeStrings =
				XLUnicodeStringSegmented.GetSize(SourceDataFile) +
				XLUnicodeStringSegmented.GetSize(SourceConnectionFile) +
				XLUnicodeStringSegmented.GetSize(ConnectionName) +
				XLUnicodeStringSegmented.GetSize(ConnectionDescription) +
				XLUnicodeStringSegmented.GetSize(SingleSignOnId) +
				DConnStringSequence.GetSize(ServerCommand) +
				DConnStringSequence.GetSize(SqlSav) +
				DConnStringSequence.GetSize(EditWebPage) +
				(TableNames != null && TableNames.Count == 0 && TablesOnlyHtml ? sizeof(int) : XLUnicodeStringSegmented.GetSize(TableNames));
			int sizeProperty = Properties.GetSize();
			int sizeQueryParams = QueryParams?.GetSize() ?? 0;
			int sizeData = Data?.GetSize() ?? 0;
			// 27 covers the 4 leading bytes skipped on read plus 23 bytes of fixed fields: five
			// 16-bit values, three level bytes, the interval, the formatting value, the 4-byte
			// recon type, the authentication byte and one padding byte.
			return (short)(27 + sizeProperty + sizeStrings + sizeQueryParams + sizeData + ConnectionId.GetSize());
		}
	}
	#endregion
}
