/*
 * Reads a symbol element's font and hex char code, and appends that character with the given font
 * applied only while it is appended.
 */
using System;
using System.Globalization;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region SymbolDestination
	public class SymbolDestination : ElementDestination {
		public SymbolDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string fontName = reader.GetAttribute("font", Importer.WordProcessingNamespaceConst);
			string charCode = reader.GetAttribute("char", Importer.WordProcessingNamespaceConst);
			if (string.IsNullOrEmpty(fontName) || string.IsNullOrEmpty(charCode))
				return;
			int intResult;
			// Parsed as bare hex, so "F0A7" gives 61607; a "0x" prefix fails parsing, and
			// "FFFFFFFF" parses to -1, which the range check below rejects.
			if (!int.TryParse(charCode, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out intResult))
				return;
			if (intResult < 0 || intResult > char.MaxValue)
				return;
			char symbol = (char)intResult;
			CharacterFormattingBase formatting = Importer.Position.CharacterFormatting;
			// The current formatting is edited in place, so a clone is saved and copied back in
			// finally, even if appending throws.
			CharacterFormattingBase formattingClone = formatting.Clone();
			formatting.SetFontNameAll(fontName);
			try {
				Importer.AppendText(new String(symbol, 1));
			}
			finally {
				formatting.CopyFrom(formattingClone);
			}
		}
	}
	#endregion
}
