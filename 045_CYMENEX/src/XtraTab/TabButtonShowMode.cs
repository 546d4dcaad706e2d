using CYMENEX.Utils;

namespace CYMENEX.XtraTab {
	/// <summary>
	/// TabButtonShowMode
	/// </summary>
	public enum TabButtonShowMode {
		/// <summary>
		/// Default mode
		/// </summary>
		Default,
		/// <summary>
		/// Always shown
		/// </summary>
		Always,
		/// <summary>
		/// Never shown
		/// </summary>
		Never,
		/// <summary>
		/// Whe needed
		/// </summary>
        WhenNeeded
	}
}
