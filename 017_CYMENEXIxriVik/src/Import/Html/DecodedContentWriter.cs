/*
 * Routes decoded HTML content to one of two sinks. The string writer appends text and special
 * symbols alike to a buffer. The piece-table writer turns a single-character symbol found in its
 * lookup table into a dedicated hyphen run at the importer's position, and appends everything else
 * as content text. Before each piece-table write, it adjusts the current character formatting.
 */
using System;
using System.Collections.Generic;
using System.Text;

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;

namespace CYMENEX.IxriVik.Import.Html {
	public abstract class DecodedContentWriterBase {
		public abstract void WriteText(string text);
		public abstract void WriteSpecialSymbol(string symbol);
	}
	public class DecodedContentStringWriter : DecodedContentWriterBase {
		readonly StringBuilder sb = new StringBuilder();
		public string Result { get { return sb.ToString(); } }
		public override void WriteText(string text) {
			sb.Append(text);
		}
		public override void WriteSpecialSymbol(string symbol) {
			sb.Append(symbol);
		}
	}
	public class DecodedContentPieceTableWriter : DecodedContentWriterBase {
		/// <summary>
		/// Maps one character to the piece-table insertion that replaces it. The table is built
		/// once per writer, in the constructor.
		/// </summary>
		readonly Dictionary<char, Action> specialSymbolsTable;
		Dictionary<char, Action> CreateSpecialSymbolsTable() {
			Dictionary<char, Action> table = new Dictionary<char, Action>();
			table.Add('‑', InsertNonBreakingHyphen);
			table.Add('\u00AD', InsertOptionalHyphen);
			return table;
		}
		public DecodedContentPieceTableWriter(HtmlImporter importer) {
			this.Importer = importer;
			this.specialSymbolsTable = CreateSpecialSymbolsTable();
		}
		HtmlImporter Importer { get; }
		public override void WriteText(string text) {
			UpdateImporterPosition(() => Importer.AppendContentText(text, Importer.UseRawContent()));
		}
		public override void WriteSpecialSymbol(string symbol) {
			Action action;
			// Only a one-character symbol can match. A longer symbol or an unmapped character
			// falls back to WriteText and is appended as ordinary content.
			if (symbol.Length == 1 && specialSymbolsTable.TryGetValue(symbol[0], out action))
				UpdateImporterPosition(action);
			else
				WriteText(symbol);
		}
		void InsertNonBreakingHyphen() {
			Importer.PieceTable.InsertNonBreakingHyphenRunCore(Importer.Position);
		}
		void InsertOptionalHyphen() {
			Importer.PieceTable.InsertOptionalHyphenRunCore(Importer.Position);
		}
		/// <summary>
		/// Every piece-table write goes through here, so the formatting is adjusted before the
		/// action inserts anything.
		/// </summary>
		void UpdateImporterPosition(Action action) {
			CharacterFormattingBase characterFormatting = Importer.Position.CharacterFormatting;
			// When the formatting uses the double font size but not its complex-script
			// counterpart, the complex-script size is copied from the regular one before the run
			// is inserted.
			if (characterFormatting.Options.UseDoubleFontSize && !characterFormatting.Options.UseDoubleFontSizeComplexScript)
				characterFormatting.DoubleFontSizeComplexScript = characterFormatting.DoubleFontSize;
			action();
		}
	}
}
