namespace CYMENEX.XtraTab {
	/// <summary>
	/// Middle click firing mode
	/// </summary>
	public enum TabMiddleClickFiringMode {
		/// <summary>
		/// Default
		/// </summary>
		Default,
		/// <summary>
		/// MouseDown
		/// </summary>
		MouseDown,
		/// <summary>
		/// MouseUp
		/// </summary>
		MouseUp,
		/// <summary>
		/// None
		/// </summary>
		None
	}
}
