/*
 * Collects raw RTF bytes and decodes them into characters through a code page chosen from the
 * importer's current state, then passes the text to the importer. ProcessChar adds bytes to a
 * buffer and flushes when the buffer reaches 4096 bytes. Flush decodes the buffer, sends the
 * characters on, and clears it. Bytes still buffered reach the importer only when Flush runs.
 */
using System.Collections.Generic;
using System.Text;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region CodePageCharacterDecoder
	public class CodePageCharacterDecoder : CharacterDecoder {
		readonly List<byte> bytes;
		public CodePageCharacterDecoder(int codePage) : base(codePage) {
			this.bytes = new List<byte>(4096);
		}
		public virtual void ProcessChar(RtfImporter importer, char ch) {
			// Flushing before adding keeps the list at its first capacity, so each decode handles
			// at most 4096 bytes.
			if (bytes.Count == bytes.Capacity)
				Flush(importer);
			// The cast keeps only the low 8 bits of the char.
			bytes.Add((byte)ch);
		}
		void FlushByChar(RtfImporter importer, char[] chars) {
			int count = chars.Length;
			for (int i = 0; i < count; i++) {
				importer.ProcessChar(chars[i]);
			}
		}
		void FlushByString(RtfImporter importer, char[] chars) {
			importer.ProcessText(new string(chars));
		}
		/// <summary>
		/// Picks the encoding in order: the base encoding inside the font table, then the current
		/// state's code page, then the default font's charset, then the document's ANSI code page,
		/// then the base encoding.
		/// </summary>
		char[] EncodeCharacters(RtfImporter importer, byte[] bytes) {
			if (importer.Destination is FontTableDestination)
				return Encoding.GetChars(bytes);
			if (importer.Position.RtfFormattingInfo.CurrentStateCodePage >= 0)
				return GetActualEncoding(importer.Position.RtfFormattingInfo.CurrentStateCodePage).GetChars(bytes);
			RtfDocumentProperties properties = importer.DocumentProperties;
			RtfFontInfo fontInfo = properties.Fonts.GetRtfFontInfoById(properties.DefaultFontNumber);
			if (fontInfo != null && fontInfo.Charset >= 0)
				return GetActualEncoding(DXEncoding.CodePageFromCharset(fontInfo.Charset)).GetChars(bytes);
			if (properties.UnicodeToAnsiCodePage >= 0)
				return GetActualEncoding(properties.UnicodeToAnsiCodePage).GetChars(bytes);
			return Encoding.GetChars(bytes);
		}
		System.Text.Encoding GetActualEncoding(int codePage) {
			if (codePage < 0)
				return Encoding;
			Encoding encoding = CreateCodePageEncoding(codePage);
			// Cloning gives a writable copy whose DecoderFallback can be replaced for multi-byte
			// encodings.
			if (!DXEncoding.IsSingleByteEncoding(encoding)) {
				encoding = (Encoding)encoding.Clone();
				encoding.DecoderFallback = new RTFDecoderFallback();
			}
			return encoding;
		}
		public virtual void Flush(RtfImporter importer) {
			if (bytes.Count > 0) {
				char[] characters = EncodeCharacters(importer, bytes.ToArray());
				int charCount = characters.Length;
				// Destinations that cannot append text, or results of one or zero characters, are
				// processed character by character.
				if (!importer.Destination.CanAppendText || charCount <= 1)
					FlushByChar(importer, characters);
				else {
					FlushByString(importer, characters);
				}
				bytes.Clear();
			}
		}
	}
	#endregion
}
