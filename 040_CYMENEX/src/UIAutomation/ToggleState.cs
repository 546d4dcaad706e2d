namespace CYMENEX.UIAutomation
{
	using System.Runtime.InteropServices;

	/// <summary>
	///	Defines values that specify the state of a Microsoft UI Automation
	/// element that implements the Toggle control pattern.
	/// </summary>
	[ComVisibleAttribute(true), GuidAttribute("ad7db4af-7166-4478-a402-ad5b77eab2fa")]
	public enum ToggleState
	{ 
		/// <summary>
		///	The UI Automation element is not checked.
		/// </summary>
		Off            = 0,

       /// <summary>
		///	The UI Automation element is checked.
		/// </summary>
		On	           = 1,

		/// <summary>
		///	The UI Automation element is in an indeterminate state.
		/// </summary>
		/// <remarks>
		///	The Indeterminate state typically does not apply to fundamental
		/// controls that support the Toggle control pattern.
		/// </remarks>
		Indeterminate  = 2
	}
}
