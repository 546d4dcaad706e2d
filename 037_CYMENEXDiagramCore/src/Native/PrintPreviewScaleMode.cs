/*
 * Print preview sizing: use a set scale or fit.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum PrintPreviewScaleMode {
		Scale,
		Fit
	}
}
