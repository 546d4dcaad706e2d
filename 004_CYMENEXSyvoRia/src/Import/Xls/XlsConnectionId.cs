/*
 * Identifies the target of a connection either by query table name or by a stream id. It is stored
 * as a tag byte (0 none, 1 name, 2 id) followed by the value. An id of -1 together with a null or
 * empty name means unset. FromStream builds an instance and reads it. Write and GetSize choose the
 * same branch, so their sizes agree. Equality and hashing use both properties.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.Utils;
	using CYMENEX.XtraExport.Xls;

	public class XlsConnectionId
	{
		public static XlsConnectionId FromStream(XlReader reader)
		{
			XlsConnectionId res = new XlsConnectionId();
			res.Read(reader);
			return res;
		}

		public XlsConnectionId() { }

		public XlsConnectionId(int sxStreamId)
		{
			SXStreamId = sxStreamId;
		}

		public XlsConnectionId(string queryTableName)
		{
			QueryTableName = queryTableName;
		}


		public string QueryTableName { get; set; }
		/// <summary>
		/// The value -1 marks "no stream id"; IsEmpty depends on it.
		/// </summary>
		public int SXStreamId { get; set; } = -1;

		public bool IsEmpty
		{
			get { return SXStreamId == -1 && string.IsNullOrEmpty(QueryTableName); }
		}

		private void Read(XlReader reader)
		{
			// A tag byte other than 1 or 2, including 0, leaves both properties unset.
			byte dataId = reader.ReadByte();
			if(dataId == 0x1)
			{
				QueryTableName = XLUnicodeStringSegmented.FromStream(reader);
			}
			else if (dataId == 0x2)
				SXStreamId = reader.ReadInt16();
		}

		public void Write(BinaryWriter writer)
		{
			// When both properties are set, the name wins and the id is not written.
			if (IsEmpty) //Both SXStreamId and QueryTableName properties are not defined
				writer.Write((byte)0x0);
			else if (!string.IsNullOrEmpty(QueryTableName))
			{
				writer.Write((byte)0x1);
				XLUnicodeStringSegmented.Write(writer, QueryTableName);
			}
			else if (SXStreamId != -1)
			{
				writer.Write((byte)0x2);
				// Narrowed to 16 bits to match the ReadInt16 in Read.
				writer.Write((short)SXStreamId);
			}
		}

		public int GetSize()
		{
			if (IsEmpty) 
				return sizeof(byte);
			else if (!string.IsNullOrEmpty(QueryTableName))
				return sizeof(byte) + XLUnicodeStringSegmented.GetSize(QueryTableName);
			// Reached only when the id is set: 1 tag byte plus 2 id bytes.
			return sizeof(byte) + sizeof(short);
		}

		public override bool Equals(object obj)
		{
			XlsConnectionId other = obj as XlsConnectionId;
			if (null == other) return false;
			return SXStreamId == other.SXStreamId && QueryTableName == other.QueryTableName;
		}

		public override int GetHashCode()
		{
			// Hashes the same two properties that Equals compares, so equal ids hash alike.
			return HashCodeHelper.CalculateGeneric(SXStreamId, QueryTableName);
		}
	}
}
