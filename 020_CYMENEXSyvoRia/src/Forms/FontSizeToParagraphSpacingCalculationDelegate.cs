/*
 * Declares an internal callback that maps a float font size to a float result.
 */
namespace CYMENEX.SyvoRia.Forms {
	#region FontSizeToParagraphSpacingCalculationDelegate
	internal delegate float FontSizeToParagraphSpacingCalculationDelegate(float fontSize);
	#endregion
}
