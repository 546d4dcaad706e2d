namespace CYMENEX.UIAutomation
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Indicates the direction and amount to scroll.
	/// </summary>
    [ComVisibleAttribute(true), GuidAttribute("bd52d3c7-f990-4c52-9ae3-5c377e9eb772")]
	public enum ScrollAmount
	{ 
		/// <summary>
		/// Scroll content by large decrement.
		/// </summary>
		LargeDecrement =  0,

		/// <summary>
		/// Scroll content by small decrement.
		/// </summary>
		SmallDecrement =  1,

		/// <summary>
		/// No scrolling.
		/// </summary>
		NoAmount       =  2,

		/// <summary>
		/// Scroll content by large increment.
		/// </summary>
		LargeIncrement =  3,

		/// <summary>
		/// Scroll content by small increment.
		/// </summary>
		SmallIncrement =  4
	}
}
