/*
 * Splits a cell's text into runs and builds the font-name and color lists those runs index into.
 * At construction it checks whether the cell holds a formatted shared string whose content equals
 * the display text. Only then does GenerateContent emit one run per non-empty part; otherwise it
 * emits a single run with the whole display text. Each run's font comes from an ICellFontBuilder:
 * CellFontBuilder reads the cell's stored format, and CellActualFontBuilder reads formatting
 * precalculated for the cell's range, including per-run rich text fonts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;

namespace CYMENEX.SyvoRia.Export.Rtf {
	public class RtfFontInfoExporter {
		readonly DocumentModel documentModel;
		readonly ICell cell;
		readonly string displayText;
		readonly List<string> fontNameCollection;
		readonly List<Color> colorIndexCollection;
		/// <summary>
		/// Null until GenerateContent runs.
		/// </summary>
		List<RtfTextRunInfo> rtfTextRunInfoCollection;
		FormattedStringItem formattedString = null;
		public RtfFontInfoExporter(DocumentModel documentModel, ICell cell, string displayText) {
			this.documentModel = documentModel;
			this.cell = cell;
			this.displayText = displayText;
			this.fontNameCollection = new List<string>();
			this.colorIndexCollection = new List<Color>();
			Initialize();
		}
		public List<Color> ColorIndexCollection { get { return colorIndexCollection; } }
		public List<string> FontNamesCollection { get { return fontNameCollection; } }
		public List<RtfTextRunInfo> RtfTextRunInfoCollection { get { return rtfTextRunInfoCollection; } }
		bool HasRichTextContent { get; set; }
		public void GenerateContent(bool ignoreActualFormat) {
			ICellFontBuilder cellFontBuilder;
			if (ignoreActualFormat)
				cellFontBuilder = new CellFontBuilder(documentModel, cell);
			else
				cellFontBuilder = new CellActualFontBuilder(documentModel, cell, formattedString);
			this.rtfTextRunInfoCollection = GetRichTextRunsInfo(cellFontBuilder);
		}
		void Initialize() {
			if (cell.HasRichTextContent && cell.Value.IsSharedString) {
				this.formattedString = documentModel.SharedStringTable[cell.Value.SharedStringIndexValue] as FormattedStringItem;
				// A display text that differs from the stored string, such as one shaped by a
				// number format, makes the cell export as a single plain run.
				this.HasRichTextContent = formattedString != null && displayText == formattedString.Content;
			}
		}
		List<RtfTextRunInfo> GetRichTextRunsInfo(ICellFontBuilder cellFontBuilder) {
			List<RtfTextRunInfo> result = new List<RtfTextRunInfo>();
			Dictionary<string, int> fonts = new Dictionary<string, int>();
			if (HasRichTextContent) {
				LayoutCellFont font = cellFontBuilder.GetCellLayoutFont();
				// The cell font is registered before any part so that it gets index 0, which
				// RtfCellContentExporter treats as the default and does not write per run.
				GetFontNameIndex(fonts, font.Name);
				foreach (FormattedStringItemPart part in formattedString.Items) {
					if (string.IsNullOrEmpty(part.Content))
						continue;
					// Parts without their own font properties use the cell font.
					font = part.HasFontProperties ? cellFontBuilder.GetLayoutFontFromRunFont(part.Font) : cellFontBuilder.GetCellLayoutFont();
					AddRtfTextRunInfo(result, fonts, font, part.Content);
				}
			}
			else
				AddRtfTextRunInfo(result, fonts, cellFontBuilder.GetCellLayoutFont(), displayText);
			return result;
		}
		void AddRtfTextRunInfo(List<RtfTextRunInfo> result, Dictionary<string, int> fonts, LayoutCellFont layoutFont, string text) {
			int fontNameIndex = GetFontNameIndex(fonts, layoutFont.Name);
			int colorIndex = GetColorIndex(layoutFont.Color);
			result.Add(new RtfTextRunInfo(text, layoutFont, fontNameIndex, colorIndex));
		}
		/// <summary>
		/// Each distinct name is stored once and keeps its first position, so "Arial", "Calibri",
		/// "Arial" map to 0, 1, 0. The dictionary lasts for one GenerateContent call, while the
		/// name list stays on the exporter.
		/// </summary>
		int GetFontNameIndex(Dictionary<string, int> fonts, string fontName) {
			int result;
			if (fonts.TryGetValue(fontName, out result))
				return result;
			else {
				fonts.Add(fontName, fontNameCollection.Count);
				fontNameCollection.Add(fontName);
				return fontNameCollection.Count - 1;
			}
		}
		/// <summary>
		/// Automatic colors map to 0. Other colors get their 1-based list position, so red, blue,
		/// red give 1, 2, 1, which fits a color table whose entry 0 is empty.
		/// </summary>
		int GetColorIndex(Color fontColor) {
			if (RtfCellContentExporter.IsDefaultColor(fontColor))
				return 0;
			else {
				int result = colorIndexCollection.IndexOf(fontColor);
				if (result < 0) {
					result = colorIndexCollection.Count;
					colorIndexCollection.Add(fontColor);
				}
				return result + 1;
			}
		}
	}
	public class CellActualFontBuilder : ICellFontBuilder {
		readonly LayoutCellFont cellFont;
		/// <summary>
		/// Stays null when no formatted string is passed, and every run lookup then falls back to
		/// the cell font.
		/// </summary>
		readonly Dictionary<RunFontInfo, LayoutCellFont> richTextFonts = null;
		public CellActualFontBuilder(DocumentModel documentModel, ICell cell, FormattedStringItem formattedString) {
			PrecalculatedRangeFormatBuilder builder = new PrecalculatedRangeFormatBuilder(documentModel, cell.GetRange());
			RangePrecalculatedFormatting precalculatedFormatting = builder.Calculate();
			cellFont = precalculatedFormatting.GetCellFormat(cell.Key, cell).Font;
			if (formattedString != null)
				this.richTextFonts = precalculatedFormatting.GetRichTextFonts(cell.Key, cell, formattedString);
		}
		public LayoutCellFont GetLayoutFontFromRunFont(RunFontInfo runFont) {
			LayoutCellFont font;
			// A null run font, a missing map or a run font not in the map all give the cell font.
			if (runFont != null && this.richTextFonts != null && this.richTextFonts.TryGetValue(runFont, out font))
				return font;
			else
				return this.cellFont;
		}
		public LayoutCellFont GetCellLayoutFont() {
			return this.cellFont;
		}
	}
	public class CellFontBuilder : ICellFontBuilder {
		readonly DocumentModel documentModel;
		readonly LayoutCellFont cellFont;
		public CellFontBuilder(DocumentModel documentModel, ICell cell) {
			this.documentModel = documentModel;
			this.cellFont = GetCellFont(cell);
		}
		public LayoutCellFont GetLayoutFontFromRunFont(RunFontInfo runFont) {
			if (runFont != null)
				return GetFontFromRunFontInfo(runFont);
			else
				return cellFont;
		}
		public LayoutCellFont GetCellLayoutFont() {
			return cellFont;
		}
		LayoutCellFont GetCellFont(ICell cell) {
			// The cell's format index picks a cached format, and that format's font index picks
			// the cached font.
			CellFormat format = (CellFormat)documentModel.Cache.CellFormatCache[cell.FormatIndex];
			RunFontInfo font = documentModel.Cache.FontInfoCache[format.FontIndex];
			return GetFontFromRunFontInfo(font);
		}
		/// <summary>
		/// Each call creates a new LayoutCellFont, so equal run fonts do not share one instance.
		/// </summary>
		LayoutCellFont GetFontFromRunFontInfo(RunFontInfo runFontInfo) {
			LayoutCellFont cellFont = new LayoutCellFont();
			cellFont.Initialize(runFontInfo, documentModel);
			cellFont.Finish(documentModel);
			return cellFont;
		}
	}
	public class RtfTextRunInfo {
		public RtfTextRunInfo(string text, LayoutCellFont font, int fontIndex, int colorIndex) {
			this.Text = text;
			this.Font = font;
			this.FontIndex = fontIndex;
			this.ColorIndex = colorIndex;
		}
		public string Text;
		public LayoutCellFont Font;
		/// <summary>
		/// FontIndex is a position in FontNamesCollection; ColorIndex is 0 for the automatic color
		/// or a 1-based position in ColorIndexCollection.
		/// </summary>
		public int FontIndex;
		public int ColorIndex;
	}
}
