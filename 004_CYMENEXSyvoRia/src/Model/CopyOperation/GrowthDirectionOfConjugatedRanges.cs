/*
 * Directions in which conjugated ranges continue: down, up, right or left, with None as 0.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public enum GrowthDirectionOfConjugatedRanges {
		None = 0,
		VerticalContinueBottom = 1,
		VerticalContinueTop = 2,
		HorizontalContinueRight = 3,
		HorizontalContinueLeft = 4
	}
}
