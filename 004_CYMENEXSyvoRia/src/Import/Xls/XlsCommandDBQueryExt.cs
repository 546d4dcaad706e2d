/*
 * Parses a binary record of query settings for an external data connection, applies them to the
 * connection currently being built, and can write the same fields back. ReadCore fills the
 * properties in stream order and chooses a connection-properties reader from the database type it
 * reads first. Execute then copies the values onto
 * contentBuilder.CurrentConnectionBuilder.Connection and hands the parameter list and follow-up
 * flags to that builder. WriteCore and GetSize follow the same field layout for output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.SyvoRia.Model;
using CYMENEX.XtraExport.Xls;
using System.Diagnostics;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsCommandDBQueryExt : XlsCommandBase {
		public ConnectionDatabaseType Type { get; set; }
		public bool Maintain { get; set; }
		public bool NewQuery { get; set; }
		public bool ImportXmlSource { get; set; }
		public bool SPListSrc { get; set; }
		public bool SPListReinitCache { get; set; }
		public bool IsXml { get; set; }
		public IXlsExternalConnectionProperties Properties { get; set; }
		public bool TextQuery { get; set; }
		public bool TableNames { get; set; }
		public byte EditVersion { get; set; }
		public byte RefreshVersion { get; set; }
		public byte MinRefreshVersion { get; set; }
		public short OleDbCount { get; set; }
		public short RefreshInterval { get; set; }
		public HTMLFormatting Formatting { get; set; }
		public List<XlsQueryParameterInformation> QueryParametersInformation { get; set; } 
		/// <summary>
		/// Returns a fresh instance so each record read gets its own state.
		/// </summary>
		public override IXlsCommand GetInstance() {
			return new XlsCommandDBQueryExt();
		}
		protected override void ReadCore(XlReader reader, XlsContentBuilder contentBuilder) {
			// The first four bytes are skipped; on write, a FutureRecordHeaderOld is placed at
			// this position.
			reader.Seek(4, SeekOrigin.Current);
			Type = (ConnectionDatabaseType)reader.ReadInt16();
			short flags = reader.ReadInt16();
			// Bits 0 to 4 and bit 7 of the first flag word become six flags. For example, flags
			// 0x0081 set Maintain and IsXml.
			Maintain = (flags & (1 << 0)) != 0;
			NewQuery = (flags & (1 << 1)) != 0;
			ImportXmlSource = (flags & (1 << 2)) != 0;
			SPListSrc = (flags & (1 << 3)) != 0;
			SPListReinitCache = (flags & (1 << 4)) != 0;
			IsXml = (flags & (1 << 7)) != 0;
			// Created only after Type is read because CreateProperties switches on it; the
			// properties then read their own block right after the flag word.
			Properties = CreateProperties();
			Properties.Read(reader);
			flags = reader.ReadInt16();
			TextQuery = (flags & (1 << 0)) != 0;
			TableNames = (flags & (1 << 1)) != 0;
			EditVersion = reader.ReadByte();
			RefreshVersion = reader.ReadByte();
			MinRefreshVersion = reader.ReadByte();
			reader.Seek(3, SeekOrigin.Current);
			OleDbCount = reader.ReadInt16();
			// textDataLength is not stored; it is used only to skip that many bytes after the
			// parameter list.
			int textDataLength = reader.ReadInt16();
			RefreshInterval = reader.ReadInt16();
			Formatting = (HTMLFormatting)(reader.ReadInt16() - 1); // converts 1-based index to 0-based 
			short queryParametersCount = reader.ReadInt16();
			// With a zero or negative count, the list stays null rather than empty.
			if (queryParametersCount > 0) {
				QueryParametersInformation = new List<XlsQueryParameterInformation>();
				for (int i = 0; i < queryParametersCount; i++)
					QueryParametersInformation.Add(XlsQueryParameterInformation.FromStream(reader));
			}
			reader.Seek(textDataLength, SeekOrigin.Current);
		}

		/// <summary>
		/// Any unlisted type, including DSN, gets empty properties.
		/// </summary>
		private IXlsExternalConnectionProperties CreateProperties() {
			switch (Type) {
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

		/// <summary>
		/// A connection still typed DSN takes its type from this record; for any other type, a
		/// match is checked only by a debug assertion.
		/// </summary>
		public override void Execute(XlsContentBuilder contentBuilder) {
			Connection connection = contentBuilder.CurrentConnectionBuilder.Connection;
			if(connection.DatabaseType == ConnectionDatabaseType.DSN)
				connection.DatabaseType = Type;
			Debug.Assert(connection.DatabaseType == Type);
			connection.Maintained = Maintain;
			connection.NewQuery = NewQuery;
			Properties.ApplyContent(connection);
			// The XML and formatting settings are applied only to HTML connections; for other
			// types they are read but not applied.
			if(Type == ConnectionDatabaseType.HTML) {
				connection.WebProperties.IsXML = IsXml;
				connection.WebProperties.ImportSourceData = ImportXmlSource;
				connection.WebProperties.Formatting = Formatting;
			}
			connection.LastRefreshedLevel = RefreshVersion;
			connection.MinRefreshableLevel = MinRefreshVersion;
			connection.RefreshInterval = RefreshInterval;
			// Passes the parameter list, which may be null, and the flags and count describing the
			// records that follow, to the connection builder.
			contentBuilder.CurrentConnectionBuilder.SetQueryParametersInfo(QueryParametersInformation);
			contentBuilder.CurrentConnectionBuilder.SetInformationAboutNextRecords(TextQuery, TableNames, OleDbCount);
		}

		/// <summary>
		/// Writes fields in the order ReadCore reads them: a header in place of the four skipped
		/// bytes, and zeros for the reserved bytes and the text data length.
		/// </summary>
		protected override void WriteCore(BinaryWriter writer) {
			FutureRecordHeaderOld header = new FutureRecordHeaderOld();
			header.RecordTypeId = XlsCommandFactory.GetTypeCodeByType(GetType());
			header.Write(writer);
			writer.Write((short)Type);
			short flags = 0;
			if (Maintain)
				flags |= (1 << 0);
			if (NewQuery)
				flags |= (1 << 1);
			if (ImportXmlSource)
				flags |= (1 << 2);
			if (SPListSrc)
				flags |= (1 << 3);
			if (SPListReinitCache)
				flags |= (1 << 4);
			if (IsXml)
				flags |= (1 << 7);
			writer.Write(flags);
			Properties.Write(writer);
			flags = 0;
			if (TextQuery)
				flags |= (1 << 0);
			if (TableNames)
				flags |= (1 << 1);
			writer.Write(flags);
			writer.Write(EditVersion);
			writer.Write(RefreshVersion);
			writer.Write(MinRefreshVersion);
			writer.Write((byte)0);//reserved2
			writer.Write((ushort)0);//reserved3
			writer.Write(OleDbCount);
			writer.Write((ushort)0);
			writer.Write(RefreshInterval);
			// Reverses the conversion in ReadCore, so HTMLFormatting value 0 is written as 1.
			writer.Write((short)((int)Formatting+1));
			short queryParametersCount = (short)(QueryParametersInformation?.Count ?? 0);
			writer.Write(queryParametersCount);
			if(queryParametersCount>0) {
				foreach (XlsQueryParameterInformation paramInfo in QueryParametersInformation)
					paramInfo.Write(writer);
			}
		}

		/// <summary>
		/// 26 bytes of fixed fields, plus the properties block, plus 2 per query parameter. For
		/// example, a properties size of 10 with three parameters gives 42.
		/// </summary>
		protected override short GetSize() {
			int queryParam = 0;
			if (QueryParametersInformation != null)
				queryParam = QueryParametersInformation.Count * 2;
			return (short)(26 + Properties.GetSize() + queryParam);
		}
	}
}
