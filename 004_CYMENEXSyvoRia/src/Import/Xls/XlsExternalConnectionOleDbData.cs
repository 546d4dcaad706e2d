/*
 * Holds OLE DB connection data. The record holds a drillthrough row count, a 16-bit entry count,
 * validity shorts padded to four slots, a skipped 2-byte field, and then one segmented string per
 * entry. Read consumes this layout; Write and GetSize rebuild it from the lists. ApplyContent and
 * SetFromConnection map it to the model Connection, which holds a single connection string.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.Collections.Generic;
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;

	public class XlsExternalConnectionOleDbData : IXlsExternalConnectionData
	{
		int drillthroughRows;
		List<short> oleDbValid = new List<short>();
		List<string> conn = new List<string>();

		internal int DrillthroughRows
		{
			get { return drillthroughRows; }
			set { drillthroughRows = value; }
		}

		internal List<short> OleDbValid
		{
			get { return oleDbValid; }
			set { oleDbValid = value; }
		}

		internal List<string> Conn
		{
			get { return conn; }
			set { conn = value; }
		}

		public void Read(XlReader reader)
		{
			drillthroughRows = reader.ReadInt32();
			short oleDbValidCount = reader.ReadInt16();
			for (int i = 0; i < oleDbValidCount; i++)
				oleDbValid.Add(reader.ReadInt16());
			// Skips the unused slots so the fixed area is always four shorts; with one entry,
			// 2*(4-1) = 6 bytes are skipped.
			reader.Seek(2 * (4 - oleDbValidCount), System.IO.SeekOrigin.Current);
			reader.Seek(2, System.IO.SeekOrigin.Current);//ignore cb and fUpwardCompatible fields
			for (int i = 0; i < oleDbValidCount; i++)
				conn.Add(XLUnicodeStringSegmented.FromStream(reader));

		}

		public void ApplyContent(Connection connection)
		{
			if (null != connection.OlapProperties)
				connection.OlapProperties.DrillthroughRows = drillthroughRows;
			// Only the first string is applied. If there are more, the exception is thrown after
			// the first one has already been assigned. DatabaseProperties must exist.
			if (conn.Count > 0) {
				connection.DatabaseProperties.ConnectionString = conn[0];
				if (conn.Count > 1)
					throw new System.Exception("Undefined connection string");
			}
		}

		public void Write(BinaryWriter writer)
		{
			writer.Write(drillthroughRows);
			// The count comes from conn while the entries come from oleDbValid, so both lists must
			// have the same length.
			writer.Write((short)conn.Count);
			oleDbValid.ForEach(elem => writer.Write(elem));
			for (int i = 0; i < 4 - conn.Count; i++) 
				writer.Write((ushort)0);
			// A zero in place of the two bytes that Read skips.
			writer.Write((ushort)0);
			conn.ForEach(elem => XLUnicodeStringSegmented.Write(writer, elem));
		}

		public int GetSize()
		{
			int stringSize = 0;
			conn.ForEach(elem => stringSize += XLUnicodeStringSegmented.GetSize(elem));
			stringSize += 2 * (4 - conn.Count);
			// The 8 is 4 drillthrough bytes, 2 count bytes and the 2 skipped bytes. With one
			// string this gives 8 + 2 + 6 + GetSize(string).
			return 8 + oleDbValid.Count * 2 + stringSize;
		}

		public void SetFromConnection(Connection connection)
		{
			if (null != connection.OlapProperties)
				drillthroughRows = connection.OlapProperties.DrillthroughRows;
			if (null != connection.DatabaseProperties)
			{
				// One validity entry of 0 paired with one string. When DatabaseProperties is null,
				// both lists keep their earlier contents.
				oleDbValid = new List<short>() { 0 };
				conn = new List<string> { connection.DatabaseProperties.ConnectionString ?? string.Empty };
			}
		}
	}
}
