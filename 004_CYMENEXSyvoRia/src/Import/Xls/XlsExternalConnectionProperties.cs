/*
 * Four 2-byte property blocks that XlsCommandDConn.CreateProperties picks by data source type:
 * web, OLE DB, ADO and empty. Each implementation reads and writes the same bit layout.
 * ApplyContent copies the decoded values into a model Connection, and SetFromConnection copies
 * them back from one before writing. Every GetSize returns 2, matching the single 16-bit word each
 * Read consumes.
 */
using System.IO;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsExternalConnectionWebProperties
	public class XlsExternalConnectionWebProperties : IXlsExternalConnectionProperties {
		bool parsePreFormatted;
		bool consecDelim;
		bool sameSettings;
		bool xl97Format;
		bool noDateRecog;
		bool refreshedInXl9;
		#region Properties
		internal bool ParsePreFormatted { get { return parsePreFormatted; } set { parsePreFormatted = value; } }
		internal bool ConsecDelim { get { return consecDelim; } set { consecDelim = value; } }
		internal bool SameSettings { get { return sameSettings; } set { sameSettings = value; } }
		internal bool Xl97Format { get { return xl97Format; } set { xl97Format = value; } }
		internal bool NoDateRecog { get { return noDateRecog; } set { noDateRecog = value; } }
		internal bool RefreshedInXl9 { get { return refreshedInXl9; } set { refreshedInXl9 = value; } }
		#endregion
		/// <summary>
		/// Bits 1 to 32 map to the six flags; any higher bits are ignored. Example: flags 0x0011
		/// sets parsePreFormatted and noDateRecog.
		/// </summary>
		public void Read(XlReader reader) {
			short flags = reader.ReadInt16();
			parsePreFormatted = (flags & 1) != 0;
			consecDelim = (flags & 2) != 0;
			sameSettings = (flags & 4) != 0;
			xl97Format = (flags & 8) != 0;
			noDateRecog = (flags & 16) != 0;
			refreshedInXl9 = (flags & 32) != 0;
		}
		/// <summary>
		/// Replaces connection.WebProperties with a new object, so this must run before code that
		/// adds further web settings to it.
		/// </summary>
		public void ApplyContent(Connection connection) {
			ConnectionWebProperties properties = new ConnectionWebProperties();
			properties.ParsePreFormatted = parsePreFormatted;
			properties.ConsecDelim = consecDelim;
			properties.XL97Format = xl97Format;
			properties.NoDateRecog = noDateRecog;
			properties.RefreshedInXL9 = refreshedInXl9;
			properties.SameSettings = sameSettings;
			connection.WebProperties = properties;
		}
		public void Write(BinaryWriter writer) {
#pragma warning disable format // bugs in formatter
			short flags = 0;
			if (parsePreFormatted) flags |= 1;
			if (consecDelim) flags |= 2;
			if (sameSettings) flags |= 4;
			if (xl97Format) flags |= 8;
			if (noDateRecog) flags |= 16;
			if (refreshedInXl9) flags |= 32;
			writer.Write(flags);
#pragma warning restore
		}
		public int GetSize() {
			return 2;
		}
		/// <summary>
		/// Reads connection.WebProperties directly, so that object must be non-null.
		/// </summary>
		public void SetFromConnection(Connection connection) {
			parsePreFormatted = connection.WebProperties.ParsePreFormatted;
			consecDelim = connection.WebProperties.ConsecDelim;
			sameSettings = connection.WebProperties.SameSettings;
			xl97Format = connection.WebProperties.XL97Format;
			noDateRecog = connection.WebProperties.NoDateRecog;
			refreshedInXl9 = connection.WebProperties.RefreshedInXL9;
		}
	}
	#endregion
	#region XlsExternalConnectionOleDbProperties
	public class XlsExternalConnectionOleDbProperties : IXlsExternalConnectionProperties {
		DatabaseCommandType commandType;
		bool localConn;
		bool noRefreshCube;
		bool useOfficeLcid;
		bool serverNumberFormat;
		bool serverBackgroundFill;
		bool serverFontColor;
		bool serverFontFormatting;
		bool supportLangCellProp;
		bool serverSupportsClientCube;
		#region Properties
		/// <summary>
		/// There is no setter, so localConn changes only through Read or SetFromConnection.
		/// </summary>
		public bool IsLocal { get { return localConn; } }
		public DatabaseCommandType CommandType { get { return commandType; } set { commandType = value; } }
		public bool NoRefreshCube { get { return noRefreshCube; } set { noRefreshCube = value; } }
		public bool UseOfficeLcid { get { return useOfficeLcid; } set { useOfficeLcid = value; } }
		public bool ServerNumberFormat { get { return serverNumberFormat; } set { serverNumberFormat = value; } }
		public bool ServerBackgroundFill { get { return serverBackgroundFill; } set { serverBackgroundFill = value; } }
		public bool ServerFontColor { get { return serverFontColor; } set { serverFontColor = value; } }
		public bool SupportLangCellProp { get { return supportLangCellProp; } set { supportLangCellProp = value; } }
		public bool ServerFontFormatting { get { return serverFontFormatting; } set { serverFontFormatting = value; } }
		public bool ServerSupportsClientCube { get { return serverSupportsClientCube; } set { serverSupportsClientCube = value; } }
		#endregion
		public void Read(XlReader reader) {
			short flags = reader.ReadInt16();
			// The low three bits hold the command type (0 to 7), and each higher bit is one flag.
			// Example: flags 0x0109 gives command type 1 with localConn and serverFontColor set.
			commandType = (DatabaseCommandType)(flags & 7);
			localConn = (flags & 8) > 0;
			noRefreshCube = (flags & 16) > 0;
			useOfficeLcid = (flags & 32) > 0;
			serverNumberFormat = (flags & 64) > 0;
			serverBackgroundFill = (flags & 128) > 0;
			serverFontColor = (flags & 256) > 0;
			serverFontFormatting = (flags & 512) > 0;
			supportLangCellProp = (flags & 1024) > 0;
			serverSupportsClientCube = (flags & 2048) > 0;
		}
		/// <summary>
		/// OLAP settings are created only for a cube-name command. supportLangCellProp and
		/// serverSupportsClientCube are not copied into the model.
		/// </summary>
		public void ApplyContent(Connection connection) {
			ConnectionDatabaseProperties properties = new ConnectionDatabaseProperties();
			properties.CommandType = commandType;
			if (commandType == DatabaseCommandType.CubeName) {
				ConnectionOlapProperties olapProperties = new ConnectionOlapProperties();
				olapProperties.IsLocalConnection = localConn;
				olapProperties.NoRefreshCube = noRefreshCube;
				olapProperties.UseOfficeLCID = useOfficeLcid;
				olapProperties.UseOlapBackgroundColor = serverBackgroundFill;
				olapProperties.UseOlapFormatString = serverNumberFormat;
				olapProperties.UseOlapFontFaceColor = serverFontColor;
				olapProperties.UseOlapFontFamily = serverFontFormatting;
				connection.OlapProperties = olapProperties;
			}
			connection.DatabaseProperties = properties;
		}
		public void Write(BinaryWriter writer) {
			short flags = 0;
			// The command type is ORed in without masking, so it must stay within 0 to 7 to leave
			// the flag bits intact.
			flags |= (short)commandType;
			if (localConn)
				flags |= 8;
			if (noRefreshCube)
				flags |= 16;
			if (useOfficeLcid)
				flags |= 32;
			if (serverNumberFormat)
				flags |= 64;
			if (serverBackgroundFill)
				flags |= 128;
			if (serverFontColor)
				flags |= 256;
			if (serverFontFormatting)
				flags |= 512;
			if (supportLangCellProp)
				flags |= 1024;
			if (serverSupportsClientCube)
				flags |= 2048;
			writer.Write(flags);
		}
		public int GetSize() {
			return 2;
		}
		/// <summary>
		/// Requires connection.DatabaseProperties to be non-null. When OlapProperties is null, the
		/// OLAP flags keep their previous values.
		/// </summary>
		public void SetFromConnection(Connection connection) {
			commandType = connection.DatabaseProperties.CommandType;
			if (connection.OlapProperties != null) {
				localConn = connection.OlapProperties.IsLocalConnection;
				noRefreshCube = connection.OlapProperties.NoRefreshCube;
				useOfficeLcid = connection.OlapProperties.UseOfficeLCID;
				serverBackgroundFill = connection.OlapProperties.UseOlapBackgroundColor;
				serverNumberFormat = connection.OlapProperties.UseOlapFormatString;
				serverFontColor = connection.OlapProperties.UseOlapFontFaceColor;
				serverFontFormatting = connection.OlapProperties.UseOlapFontFamily;
			}
		}
	}
	#endregion
	#region XlsExternalConnectionAdoProperties
	public class XlsExternalConnectionAdoProperties : IXlsExternalConnectionProperties {
		bool adoRefreshable;
		#region Properties
		public bool AdoRefreshable { get { return adoRefreshable; } set { adoRefreshable = value; } }
		#endregion
		/// <summary>
		/// The first byte is skipped, and only bit 0 of the second byte is used.
		/// </summary>
		public void Read(XlReader reader) {
			reader.Seek(1, SeekOrigin.Current);
			adoRefreshable = (reader.ReadByte() & 1) > 0;
		}
		/// <summary>
		/// Nothing is transferred in either direction, so adoRefreshable round-trips only through
		/// Read and Write.
		/// </summary>
		public void ApplyContent(Connection connection) {
		}
		public void Write(BinaryWriter writer) {
			writer.Write((byte)0); //unused
			writer.Write((byte)(adoRefreshable ? 1 : 0));
		}
		public int GetSize() {
			return 2;
		}
		public void SetFromConnection(Connection connection) {
		}
	}
	#endregion
	#region XlsExternalConnectionEmptyProperties
	/// <summary>
	/// Placeholder for types without a properties block of their own; it still occupies 2 bytes so
	/// the enclosing record stays aligned.
	/// </summary>
	public class XlsExternalConnectionEmptyProperties : IXlsExternalConnectionProperties {
		public void ApplyContent(Connection connection) {
		}
		public void Read(XlReader reader) {
			reader.Seek(2, SeekOrigin.Current);
		}
		public void Write(BinaryWriter writer) {
			writer.Write((ushort)0);
		}
		public int GetSize() {
			return 2;
		}
		public void SetFromConnection(Connection connection) {
		}
	}
	#endregion
}
