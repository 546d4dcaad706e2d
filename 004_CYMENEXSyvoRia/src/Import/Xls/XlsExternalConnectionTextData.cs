/*
 * Holds the text-file import settings of an external connection. The record holds a packed
 * parameter word, a start row, a delimiter flag byte, a custom delimiter, one-byte separators, a
 * list of field infos and a file name. Read decodes the bitfields into fields, and Write packs the
 * same bits back in the same order. GetSize predicts the bytes Write produces. ApplyContent builds
 * a new ConnectionTextImportationProperties for the Connection, and SetFromConnection copies those
 * properties back. Code pages go through CodePageIndexConverter between a code page and a 10-bit
 * index.
 */
namespace CYMENEX.SyvoRia.Import.Xls
{
	using System.Collections.Generic;
	using System.IO;
	using CYMENEX.Office.Utils;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.XtraExport.Xls;

	public class XlsExternalConnectionTextData : IXlsExternalConnectionData
	{
		bool delimited;
		TextImportationCharacterSet characterSet;
		bool promptForFile;
		/// <summary>
		/// After Read this holds a code page converted from the stored index; SetFromConnection
		/// stores an index or the character set value instead.
		/// </summary>
		short codePage; 
		int rowStartAt; 
		bool tab; 
		bool space; 
		bool comma; 
		bool semiColon; 
		bool custom; 
		bool consecutive; 
		TextImportationStringQualifier textDelimiter; 
		short customCharacter; 
		char decimalSep; 
		char thousSep; 
		List<ConnectionTextImportationFieldInfo> fields; 
		string file;

		public bool Delimited
		{
			get { return delimited; }
			set { delimited = value; }
		}

		public TextImportationCharacterSet CharacterSet
		{
			get { return characterSet; }
			set { characterSet = value; }
		}

		public bool PromptForFile
		{
			get { return promptForFile; }
			set { promptForFile = value; }
		}

		public short CodePage
		{
			get { return codePage; }
			set { codePage = value; }
		}

		public int RowStartAt
		{
			get { return rowStartAt; }
			set { rowStartAt = value; }
		}

		public bool Tab
		{
			get { return tab; }
			set { tab = value; }
		}

		public bool Space
		{
			get { return space; }
			set { space = value; }
		}

		public bool Comma
		{
			get { return comma; }
			set { comma = value; }
		}

		public bool SemiColon
		{
			get { return semiColon; }
			set { semiColon = value; }
		}

		public bool Custom
		{
			get { return custom; }
			set { custom = value; }
		}

		public bool Consecutive
		{
			get { return consecutive; }
			set { consecutive = value; }
		}

		public TextImportationStringQualifier TextDelimiter
		{
			get { return textDelimiter; }
			set { textDelimiter = value; }
		}

		public short CustomCharacter
		{
			get { return customCharacter; }
			set { customCharacter = value; }
		}

		public char DecimalSep
		{
			get { return decimalSep; }
			set { decimalSep = value; }
		}

		public char ThousSep
		{
			get { return thousSep; }
			set { thousSep = value; }
		}

		public List<ConnectionTextImportationFieldInfo> Fields
		{
			get { return fields; }
			set { fields = value; }
		}

		public string File
		{
			get { return file; }
			set { file = value; }
		}

		public void Read(XlReader reader)
		{
			// Skips the 4-byte leading value that Write emits as 0x805.
			reader.Seek(4, System.IO.SeekOrigin.Current);
			// Bit 1 is delimited, bits 2-3 the character set, bit 4 prompt-for-file, and bits 5-14
			// a 10-bit code page index. For example, 0x22 means delimited, character set 0, no
			// prompt, index 1.
			ushort wPara = reader.ReadUInt16();
			delimited = (wPara & 0x2) > 0;
			characterSet = (TextImportationCharacterSet)((wPara >> 2) & 3);
			promptForFile = (wPara & 0x10) > 0;
			codePage = (short)CodePageIndexConverter.GetCodePageByIndex((wPara >> 5) & ((1 << 10) - 1));
			// Skips the two bytes that follow the 16-bit word; Write fills them because it writes
			// wPara as a 32-bit int.
			reader.Seek(2, System.IO.SeekOrigin.Current);
			rowStartAt = reader.ReadInt32();
			ReadFlags(reader);
			customCharacter = reader.ReadInt16();
			// A reserved byte, written as 0 by Write.
			reader.Seek(1, System.IO.SeekOrigin.Current);
			int fieldInfoCount = reader.ReadInt32();
			// The separators are single bytes, so only characters up to 0xFF survive; Write
			// truncates to a byte.
			decimalSep = (char)reader.ReadByte();
			thousSep = (char)reader.ReadByte();
			fields = new List<ConnectionTextImportationFieldInfo>();
			for (int i = 0; i < fieldInfoCount; i++)
			{
				ConnectionTextImportationFieldInfo fieldInfo = new ConnectionTextImportationFieldInfo();
				// Each field info takes 8 bytes: the type first, then the start position.
				fieldInfo.FieldType = (TextImportationFieldType)reader.ReadInt32();
				fieldInfo.FieldStart = reader.ReadInt32();
				fields.Add(fieldInfo);
			}
			// The file name is a plain XLUnicodeString, not the segmented form.
			file = XLUnicodeString.FromStream(reader).Value;
		}

		void ReadFlags(XlReader reader)
		{
			// Bits 0-5 are the delimiter and consecutive flags, and bits 6-7 hold the string
			// qualifier.
			byte grbit = reader.ReadByte();
			tab = (grbit & 0x1) > 0;
			space = (grbit & 0x2) > 0;
			comma = (grbit & 0x4) > 0;
			semiColon = (grbit & 0x8) > 0;
			custom = (grbit & 0x10) > 0;
			consecutive = (grbit & 0x20) > 0;
			textDelimiter = (TextImportationStringQualifier)((grbit >> 6) & 3);
		}

		public void ApplyContent(Connection connection)
		{
			ConnectionTextImportationProperties textImportProperties = new ConnectionTextImportationProperties();
			textImportProperties.IsDelimeted = this.delimited;
			textImportProperties.CharacterSet = this.characterSet;
			textImportProperties.PromptForFile = this.promptForFile;
			textImportProperties.RowStartAt = this.rowStartAt;
			textImportProperties.TabDelimeter = this.tab;
			textImportProperties.SpaceDelimeter = this.space;
			textImportProperties.CommaDelimeter = this.comma;
			textImportProperties.SemiColon = this.semiColon;
			textImportProperties.CustomDelimeter = this.custom;
			textImportProperties.ConsecutiveDelimeters = this.consecutive;
			textImportProperties.StringQualifier = this.textDelimiter;
			// Values 0 to 2, read as unsigned, fall back to 1252. Any other value, for example
			// 1200, is kept; a negative short becomes a large ushort and is also kept.
			if ((ushort)codePage > 2)
				textImportProperties.CustomCharacterSet = (ushort)(codePage);
			else
				textImportProperties.CustomCharacterSet = 1252;
			// The custom delimiter is copied only when the custom flag is set; otherwise the new
			// properties keep their default.
			if (this.custom)
				textImportProperties.CustomDelimeterChar = this.customCharacter;
			textImportProperties.DecimalSeparator = this.decimalSep;
			textImportProperties.ThousandsSeparator = this.thousSep;
			// The same list instance is stored, so later changes through one object are seen by
			// the other.
			textImportProperties.FieldInfos = this.fields;
			textImportProperties.FileName = this.file;
			connection.TextImportationProperties = textImportProperties;
		}

		public void Write(BinaryWriter writer)
		{
			// The 4-byte leading value that Read skips.
			writer.Write((int)0x805);
			// Bit 0 is always set.
			int wPara = 1;
			if (delimited)
				wPara |= 0x2;
			wPara |= (((byte)characterSet & 0x3) << 2);;
			if (promptForFile)
				wPara |= 0x10;
			// Puts the low 10 bits of codePage at bits 5-14, with bit 15 set above 2. For example,
			// codePage 3 gives 3<<5 = 0x60 plus 0x8000, and with bit 0 the word is 0x8061.
			wPara |= ((codePage & (1 << 10) - 1) << 5);
			if (codePage > 2)
				wPara |= 1 << 15;
			// Written as an int, so 4 bytes: the low two are the word Read decodes and the high
			// two are the ones Read skips.
			writer.Write(wPara);
			writer.Write(rowStartAt);
			byte grbit = 0;
			if (tab)
				grbit |= 0x1;
			if (space)
				grbit |= 0x2;
			if (comma)
				grbit |= 4;
			if (semiColon)
				grbit |= 0x8;
			if (custom)
				grbit |= 0x10;
			if (consecutive)
				grbit |= 0x20;
			grbit |= (byte)(((byte)textDelimiter & 3) << 6);
			writer.Write(grbit);
			writer.Write(customCharacter);
			writer.Write((byte)0);//ignore reserved var
			// Null fields write a count of 0 and no entries.
			writer.Write(fields?.Count ?? 0);
			writer.Write((byte)decimalSep);
			writer.Write((byte)thousSep);
			if (fields != null)
				fields.ForEach((field) => {
					writer.Write((int)field.FieldType);
					writer.Write(field.FieldStart);
				});
			XLUnicodeString strName = new XLUnicodeString() { Value = file };
			strName.Write(writer);
		}

		public int GetSize()
		{
			XLUnicodeString strName = new XLUnicodeString() { Value = file };
			// The 22 is 4 (0x805) + 4 (wPara) + 4 (start row) + 1 (flags) + 2 (custom char) + 1
			// (reserved) + 4 (field count) + 2 separator bytes. Then 8 per field and the name's
			// XLUnicodeString length are added.
			return 22 + (fields?.Count ?? 0) * 8 + strName.Length;
		}

		public void SetFromConnection(Connection connection)
		{
			this.delimited = connection.TextImportationProperties.IsDelimeted;
			this.characterSet = connection.TextImportationProperties.CharacterSet;
			this.promptForFile = connection.TextImportationProperties.PromptForFile;
			// A code page of 1252 stores the character set's numeric value; any other code page is
			// converted to its index. TextImportationProperties must be non-null.
			if (connection.TextImportationProperties.CustomCharacterSet != 1252)
				this.codePage = (short)CodePageIndexConverter.GetIndexByCodePage(connection.TextImportationProperties.CustomCharacterSet);
			else
				this.codePage = (short)this.characterSet;
			this.rowStartAt = connection.TextImportationProperties.RowStartAt;
			this.tab = connection.TextImportationProperties.TabDelimeter;
			this.space = connection.TextImportationProperties.SpaceDelimeter;
			this.comma = connection.TextImportationProperties.CommaDelimeter;
			this.semiColon = connection.TextImportationProperties.SemiColon;
			this.custom = connection.TextImportationProperties.CustomDelimeter;
			this.consecutive = connection.TextImportationProperties.ConsecutiveDelimeters;
			this.textDelimiter = connection.TextImportationProperties.StringQualifier;
			// With custom off, customCharacter keeps whatever value it held before.
			if (this.custom)
				this.customCharacter = connection.TextImportationProperties.CustomDelimeterChar;
			this.decimalSep = connection.TextImportationProperties.DecimalSeparator;
			this.thousSep = connection.TextImportationProperties.ThousandsSeparator;
			this.fields = connection.TextImportationProperties.FieldInfos;
			this.file = connection.TextImportationProperties.FileName;
		}
	}
}
