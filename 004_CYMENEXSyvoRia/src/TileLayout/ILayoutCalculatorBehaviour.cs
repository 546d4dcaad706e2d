/*
 * Declares layout calculation hooks: a font substitution flag, error text mapping, display indent
 * adjustment, and int and float unit conversion.
 */
namespace CYMENEX.SyvoRia.TileLayout {
	using CYMENEX.SyvoRia.Layout;

	public interface ILayoutCalculatorBehaviour {
		bool UseFontSubstitution { get; }
		string GetErrorText(string text);
		DisplayTextIndentType PrepareDisplayTextIndent(DisplayTextIndentType indentType);
		int ConvertUnit(int layoutUnit);
		float ConvertUnit(float layoutUnit);
	}
}
