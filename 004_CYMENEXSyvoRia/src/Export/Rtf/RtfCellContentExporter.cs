/*
 * Turns one cell's text into a standalone RTF string. The constructor picks a single-byte or
 * double-byte builder from the default encoding and hands the cell to an RtfFontInfoExporter.
 * Export then has that exporter split the text into runs, and only afterwards writes the header,
 * the font table, the color table and one group per run. The tables are filled while the runs are
 * generated, and run indexes point into them, so both must come from the same exporter call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Export.Xl;
using CYMENEX.Office;
using CYMENEX.Office.Export.Rtf;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Export.Html;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Export.Rtf {
	public class RtfCellContentExporter {
		#region Static
		/// <summary>
		/// Empty and transparent colors both count as automatic: they get color index 0 and are
		/// written with no RGB values.
		/// </summary>
		public static bool IsDefaultColor(Color color) {
			return DXColor.IsEmpty(color) || DXColor.IsTransparentColor(color);
		}
		/// <summary>
		/// Index 0 is the first font name RtfFontInfoExporter registers, the cell font, so runs in
		/// that font leave out the font command and fall back to this header default.
		/// </summary>
		const int DefaultFontIndex = 0;
		/// <summary>
		/// Color index 0 is the empty first entry of the color table, that is, the automatic color.
		/// </summary>
		const int DefaultColorIndex = 0;
		const string LineFeed = @"\line ";
		#endregion
		readonly DocumentModel documentModel;
		readonly RtfFontInfoExporter fontInfoExporter;
		readonly RtfBuilder rtfBuilder;
		bool IgnoreActualFormat { get; set; }
		public RtfCellContentExporter(ICell cell, string displayText, RtfCellContentExportOptions options) {
			this.documentModel = cell.DocumentModel;
			this.IgnoreActualFormat = options.IgnoreDisplayFormat;
			this.rtfBuilder = CreateRtfBuilder();
			this.fontInfoExporter = new RtfFontInfoExporter(this.documentModel, cell, displayText);
		}
		public string Export() {
			ExportCore();
			return rtfBuilder.RtfContent.ToString();
		}
		/// <summary>
		/// GenerateContent must run first, because the font and color lists read below stay empty
		/// until it does.
		/// </summary>
		void ExportCore() {
			fontInfoExporter.GenerateContent(IgnoreActualFormat);
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSRBase.RtfSignature);
			rtfBuilder.WriteCommand(RtfExportSRBase.DefaultFontIndex, DefaultFontIndex);
			ExportFontTable();
			ExportColorTable();
			ExportRunTextContent();
			rtfBuilder.CloseGroup();
		}
		void ExportFontTable() {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSRBase.FontTable);
			List<string> fontNames = fontInfoExporter.FontNamesCollection;
			for (int i = 0; i < fontNames.Count; i++)
				ExportFontTableEntry(fontNames[i], i);
			rtfBuilder.CloseGroup();
		}
		/// <summary>
		/// The index is the name's position in FontNamesCollection, which matches
		/// RtfTextRunInfo.FontIndex.
		/// </summary>
		void ExportFontTableEntry(string fontName, int fontIndex) {
			RtfFontNameEncodingCalculator encodingCalculator = new RtfFontNameEncodingCalculator();
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfFontKeywords.FontNumber, fontIndex);
			System.Text.Encoding encoding = encodingCalculator.CalculateFontNameEncoding(fontName, fontIndex, rtfBuilder.Encoding);
			rtfBuilder.WriteFontName(fontName, encoding);
			rtfBuilder.WriteSemicolon();
			rtfBuilder.CloseGroup();
		}
		void ExportColorTable() {
			rtfBuilder.OpenGroup();
			rtfBuilder.WriteCommand(RtfExportSRBase.ColorTable);
			// The lone semicolon writes an empty entry 0, so the first listed color becomes index
			// 1, in line with GetColorIndex adding one to list positions.
			rtfBuilder.WriteSemicolon();
			List<Color> fontColors = fontInfoExporter.ColorIndexCollection;
			for (int i = 0; i < fontColors.Count; i++)
				ExportColorIndexTableEntry(fontColors[i]);
			rtfBuilder.CloseGroup();
		}
		void ExportColorIndexTableEntry(Color color) {
			ExportRgbColor(color);
		}
		void ExportRgbColor(Color color) {
			if (!IsDefaultColor(color)) {
				rtfBuilder.WriteCommand(RtfColorKeywords.ColorRed, color.R);
				rtfBuilder.WriteCommand(RtfColorKeywords.ColorGreen, color.G);
				rtfBuilder.WriteCommand(RtfColorKeywords.ColorBlue, color.B);
				rtfBuilder.WriteSemicolon();
			}
		}
		void ExportRunTextContent() {
			List<RtfTextRunInfo> textRunInfos = fontInfoExporter.RtfTextRunInfoCollection;
			for (int i = 0; i < textRunInfos.Count; i++)
				ExportRunFontInfoEntry(textRunInfos[i]);
		}
		/// <summary>
		/// Empty runs produce no group. Color and font commands are written only when they differ
		/// from index 0, so a run in the cell font and automatic color gets only its size and style
		/// flags.
		/// </summary>
		void ExportRunFontInfoEntry(RtfTextRunInfo rtfTextRunInfo) {
			if (string.IsNullOrEmpty(rtfTextRunInfo.Text))
				return;
			rtfBuilder.OpenGroup();
			if (rtfTextRunInfo.ColorIndex != DefaultColorIndex)
				rtfBuilder.WriteCommand(RtfFontKeywords.RunForegroundColor, rtfTextRunInfo.ColorIndex);
			if (rtfTextRunInfo.FontIndex != DefaultFontIndex)
				rtfBuilder.WriteCommand(RtfFontKeywords.FontNumber, rtfTextRunInfo.FontIndex);
			ExportFontProperties(rtfTextRunInfo.Font);
			WriteText(rtfTextRunInfo.Text);
			rtfBuilder.CloseGroup();
		}
		void ExportFontProperties(LayoutCellFont font) {
			// RTF font size is given in half-points, so the size is doubled and the cast
			// truncates: 11 gives 22, 10.5 gives 21 and 10.25 gives 20.
			rtfBuilder.WriteCommand(RtfFontKeywords.FontSize, (int)(font.Size * 2));
			ExportBooleanProperty(font.Bold, RtfFontKeywords.FontBold);
			ExportBooleanProperty(font.Italic, RtfFontKeywords.FontItalic);
			// Any underline style other than None is written as a single plain underline.
			ExportBooleanProperty(font.Underline != XlUnderlineStyle.None, RtfFontKeywords.FontUnderline);
			ExportBooleanProperty(font.StrikeThrough, RtfFontKeywords.FontStrikeout);
			ExportScriptStyle(font.Script);
		}
		void ExportScriptStyle(XlScriptType script) {
			switch (script) {
				case XlScriptType.Subscript:
					rtfBuilder.WriteCommand(RtfFontKeywords.RunSubScript);
					break;
				case XlScriptType.Superscript:
					rtfBuilder.WriteCommand(RtfFontKeywords.RunSuperScript);
					break;
			}
		}
		RtfBuilder CreateRtfBuilder() {
			System.Text.Encoding encoding = RtfDocumentEncodingHelper.CreateDefaultEncoding();
			// A single-byte encoding uses the plain builder; any other encoding gets
			// DBCSRtfBuilder, which escapes characters that take more than one byte.
			if (encoding.IsSingleByte)
				return new RtfBuilder(encoding);
			return new DBCSRtfBuilder(encoding);
		}
		void ExportBooleanProperty(bool value, string keyword) {
			if (value)
				rtfBuilder.WriteCommand(keyword);
		}
		/// <summary>
		/// Each '\n' becomes a line command between pieces, so "a\nb" writes "a", the line command,
		/// then "b"; control characters are removed from each piece before it is written.
		/// </summary>
		void WriteText(string text) {
			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++) {
				if (i > 0)
					rtfBuilder.WriteTextDirect(LineFeed);
				string content = LiteralControlCreator.RemoveControlChars(lines[i]);
				rtfBuilder.WriteText(content);
			}
		}
	}
	public class RtfBuilder : RtfBuilderBase {
		public RtfBuilder(System.Text.Encoding encoding)
			: base(encoding) {
		}
		public override int RowLengthBound { get { return 200; } }
		public void WriteSemicolon() {
			RtfContent.Append(RtfExportSRBase.Semicolon);
			IsPreviousWriteCommand = false;
			IncreaseRowLength(RtfExportSRBase.OpenGroup.Length);
		}
		public void WriteFontName(string fontName, System.Text.Encoding encoding) {
			fontName = EscapeSpecialCharacters(fontName);
			// An ASCII encoding writes the escaped name as it is; otherwise it goes through the
			// given encoding, or the builder's own when that is null.
			if (encoding == DXEncoding.ASCII)
				WriteTextDirect(fontName);
			else
				WriteTextWithEncoding(fontName, encoding ?? Encoding);
		}
	}
	public class DBCSRtfBuilder : RtfBuilder {
		public DBCSRtfBuilder(System.Text.Encoding encoding) :
			base(encoding) {
		}
		protected override void AppendUnicodeCompatibleCharCore(int code, char ch) {
			// A character that takes more than one byte in the builder's encoding is written as a
			// Unicode escape with '?' as the fallback character.
			if (Encoding.GetByteCount(new char[] { ch }) > 1) {
				UnicodeTextBuilder.AppendFormat(@"\u{0}?", code);
			}
			else
				base.AppendUnicodeCompatibleCharCore(code, ch);
		}
	}
	public class RtfFontNameEncodingCalculator : RtfFontNameEncodingCalculatorBase {
		public RtfFontNameEncodingCalculator() {
		}
		/// <summary>
		/// Declines to take the encoding from a font charset, so the base calculator's other rules
		/// choose it.
		/// </summary>
		protected override bool TryToUseFontCharset(string fontName, int fontIndex, out System.Text.Encoding encoding) {
			encoding = null;
			return false;
		}
	}
}
