/*
 * Reports whether a border setting applies, from the second flags and an outline switch.
 */
using CYMENEX.Export.Xl;
namespace CYMENEX.SyvoRia.Model {
	public interface IDifferentialFormatDisplayBorderPropertyAccessorBase {
		bool GetApply(DifferentialFormatSecondFlags info, bool isOutline);
	}
}
