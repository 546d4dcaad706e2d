/*
 * Extends the font key with color index, charset, family, scheme style and the condense, extend,
 * outline and shadow flags.
 */
using CYMENEX.Export.Xl;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Model {
	public interface IFontInfo : IFontInfoKey {
		int ColorIndex { get; }
		bool Condense { get; }
		bool Extend { get; }
		bool Outline { get; }
		bool Shadow { get; }
		int Charset { get; }
		int FontFamily { get; }
		XlFontSchemeStyles SchemeStyle { get; }
	}
}
