/*
 * Reads and writes a string stored as a 16-bit piece count followed by that many segmented Unicode
 * strings, using XLUnicodeStringSegmented for each piece. FromStream joins the pieces back
 * together. Write splits the string into chunks and writes the count before them. GetSize repeats
 * Write's splitting so a caller can know the byte size before writing.
 */
namespace CYMENEX.SyvoRia.Import.Xls { 
	using System;
	using System.IO;
	using System.Text;
	using CYMENEX.Office.Utils;
	using CYMENEX.XtraExport.Xls;

	public static class DConnStringSequence
	{
		public static String FromStream(XlReader reader)
		{
			// The count decides how many pieces are appended; a count of zero gives an empty
			// string.
			int continueRecordCount = reader.ReadInt16();
			StringBuilder strBuilder = new StringBuilder();
			for (int i = 0; i < continueRecordCount; i++)
			{
				strBuilder.Append(XLUnicodeStringSegmented.FromStream(reader));
			}
			return strBuilder.ToString();
		}

		public static void Write(BinaryWriter writer, string str)
		{
			// Null and empty strings are written as a zero count only, which FromStream reads back
			// as an empty string.
			if (string.IsNullOrEmpty(str))
			{
				writer.Write((ushort)0);//number of continue recods
				return;
			}
			// Strings up to 0x7FFFFFFC characters go in one piece. Longer ones get Length /
			// 0x7FFFFFFC + 1 pieces, each cut at 0x7FFFFFFC * i.
			int numOfRecods = 1;
			const int stringSize = 0x7FFFFFFC;
			if (str.Length > stringSize)
				numOfRecods = str.Length / stringSize + 1;
			writer.Write((short)numOfRecods);
			for (int i = 0; i < numOfRecods; i++)
			{
				int start =  stringSize * i;
				int length = Math.Min(stringSize, str.Length - start);
				XLUnicodeStringSegmented.Write(writer, str.Substring(start, length));
			}
		}

		public static int GetSize(String str)
		{
			if (string.IsNullOrEmpty(str))
				return sizeof(short);
			// Uses the same split rule as Write so that the computed size matches the bytes
			// written.
			int numOfRecods = 1;
			const int stringSize = 0x7FFFFFFC;
			if (str.Length > stringSize)
				numOfRecods = str.Length / stringSize + 1;
			int size = numOfRecods * 2;
			for (int i = 0; i < numOfRecods; i++)
			{
				int start = stringSize * i;
				int length = Math.Min(stringSize, str.Length - start);
				size += XLUnicodeStringSegmented.GetSize(str.Substring(start, length));
			}
			return size;
		}
	}
}
