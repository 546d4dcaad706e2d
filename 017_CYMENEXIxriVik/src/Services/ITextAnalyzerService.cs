/*
 * Declares text analysis of an extractor's text for a given paragraph direction flag, and shaping
 * a string with a font into glyph widths.
 */
using CYMENEX.IxriVik.Unicode.TextAnalyzer;
using CYMENEX.Office.Drawing;

namespace CYMENEX.IxriVik.Services {
	public interface ITextAnalyzerService {
		TextAnalyzerResult Analyze(TextExtractor extractor, bool rtlParagraph);
		GlyphWidths TryShape(string str, FontInfo fontInfo);
	}
}
