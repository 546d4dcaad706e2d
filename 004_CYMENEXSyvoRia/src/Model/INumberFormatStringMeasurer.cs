
/*
 * Measures text width as an int and exposes a maximum digit width as a float.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface INumberFormatStringMeasurer {
		int MeasureStringWidth(string text);
		float MaxDigitWidth { get; }
	}
}
