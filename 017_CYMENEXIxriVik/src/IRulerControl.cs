/*
 * Contract for a ruler that reports visibility, pixel size and its owning rich edit control.
 */
namespace CYMENEX.IxriVik {
	#region IRulerControl
	public interface IRulerControl {
		bool IsVisible { get; }
		int GetRulerSizeInPixels();
		IRichEditControl RichEditControl { get; }
	}
	#endregion
}
