namespace CYMENEX.UIAutomation
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Specifies the endpoint relative to the beginning or end
	/// of a degenerate (empty) text range.
	/// </summary>
	[ComVisibleAttribute(true), GuidAttribute("62242CAC-9CD0-4364-813D-4F0A36DD842D")]
	public enum TextPatternRangeEndpoint
	{
		/// <summary>
		/// Start of the text range.
		/// </summary>
		Start   = 0,

		/// <summary>
		/// End of the text range.
		/// </summary>
		End     = 1
	}
}
