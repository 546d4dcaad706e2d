/*
 * Encodes a string as a 32-bit character count followed by XLUnicodeString pieces, each holding at
 * most 0x200 characters behind a 3-byte header. The readers consume pieces until the count is used
 * up and reject a count that is overshot. The writers split the text into pieces. The GetSize
 * overloads compute the byte total from a character count, so size and Write stay in step. A
 * comma-joined variant stores a list of strings as one such string.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Text;
	using CYMENEX.Office.Utils;
	using CYMENEX.XtraExport.Xls;

	public static class XLUnicodeStringSegmented
	{
		public static String FromStream(XlReader reader)
		{
			int cch = reader.ReadInt32();
			XLUnicodeString res = new XLUnicodeString();
			int length = 0;
			// Keeps reading pieces until Value reaches cch characters. If it passes cch, the check
			// below raises ArgumentException.
			while (length < cch)
			{
				res.ReadData(reader);
				length = res.Value.Length;
			}
			if (cch - length != 0)
				throw new System.ArgumentException("Unacceptable string format");
			return res.Value;
		}

		public static List<String> FromStreamInList(XlReader reader)
		{
			List<string> result = new List<string>();
			int cch = reader.ReadInt32();
			XLUnicodeString res = new XLUnicodeString();
			StringBuilder strBuilder = new StringBuilder();
			// Each piece's length is taken off the remaining count. Value is cleared so the next
			// piece starts empty.
			while (cch > 0)
			{
				res.ReadData(reader);
				cch -= res.Value.Length;
				strBuilder.Append(res.Value);
				res.Value = String.Empty;
			}
			if (cch != 0) throw new System.ArgumentException("Unacceptable string format");
			// The joined text is split on commas, so "a,b" gives ["a","b"] and a zero count gives
			// one empty string.
			result.AddRange(strBuilder.ToString().Split(','));
			return result;
		}

		public static void WriteCommaSeparatedList(BinaryWriter writer, List<string> values)
		{
			StringBuilder strBuilder = new StringBuilder();
			foreach (var value in values)
			{
				strBuilder.Append(value);
				strBuilder.Append(',');
			}
			// Drops the trailing comma, so ["a","b"] is written as "a,b", which FromStreamInList
			// splits back.
			strBuilder.Remove(strBuilder.Length - 1, 1);
			Write(writer, strBuilder.ToString());
		}

		public static void Write(BinaryWriter writer, string value)
		{
			// The full character count goes first. Pieces follow in 0x200-character chunks, so
			// 1000 characters become 512 + 488.
			writer.Write(value.Length);
			XLUnicodeString strWriter = new XLUnicodeString();
			int position = 0;
			while (position < value.Length)
			{
				int length = Math.Min(0x200, value.Length - position);
				strWriter.Value = value.Substring(position, length);
				strWriter.Write(writer);
				position += length;
			}
		}

		public static int GetSize(String value)
		{
			if (string.IsNullOrEmpty(value)) 
				return sizeof(int);
			XLUnicodeString strWriter = new XLUnicodeString();
			strWriter.Value = value;
			// Takes away the one header that XLUnicodeString.Length counts, then adds back one
			// header for each 0x200 piece.
			return GetSize(strWriter.Length - 3); //-3-byte intro unicode string header.
		}

		public static int GetSize(List<string> list)
		{
			if (list == null) return 0;
			int size = 0;
			list.ForEach(elem => size += elem.Length);
			// Adds one comma for each gap between elements, matching what WriteCommaSeparatedList
			// inserts.
			size += list.Count - 1; //string delimiters
			return GetSize(size);
		}

		static int GetSize(int stringSize)
		{
			// Adds 4 bytes for the count, 3 per started 0x200 piece, and the characters: 1000
			// gives 4 + 2*3 + 1000 = 1010.
			return sizeof(int) + ((int)Math.Ceiling(stringSize / (double)0x200)) * 3 /*3-byte intro unicode string header */ + stringSize;
		}
	}
}
