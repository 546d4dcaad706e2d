using System;
using CYMENEX.Utils;

namespace CYMENEX.XtraTab {
	/// <summary>
	/// TabButtons enum
	/// </summary>
	[Flags]
	public enum TabButtons {
		/// <summary>
		/// None
		/// </summary>
		None = 0,
		/// <summary>
		/// Prev
		/// </summary>
		Prev = 1,
		/// <summary>
		/// Next
		/// </summary>
		Next = 2,
        /// <summary>
        /// Close
        /// </summary>
        Close = 4,
		/// <summary>
		/// Default
		/// </summary>
        Default = 2048
	}
}
