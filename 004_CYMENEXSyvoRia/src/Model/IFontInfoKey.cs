/*
 * Key font attributes: name, size, bold, italic, strike-through, script and underline.
 */
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	#region IFontInfoKey
	public interface IFontInfoKey {
		string Name { get; }
		double Size { get; }
		bool Bold { get; }
		bool Italic { get; }
		bool StrikeThrough { get; }
		XlScriptType Script { get; }
		XlUnderlineType Underline { get; }
	}
	#endregion
}
