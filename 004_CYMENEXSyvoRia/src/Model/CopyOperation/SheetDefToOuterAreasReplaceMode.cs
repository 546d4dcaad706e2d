/*
 * Three modes numbered 0 to 2: external reference, whole formula to value, or single thing to
 * value.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public enum SheetDefToOuterAreasReplaceMode {
		ToExternalReference = 0,
		EntireFormulaToValue = 1,
		ThingToValue = 2
	}
}
