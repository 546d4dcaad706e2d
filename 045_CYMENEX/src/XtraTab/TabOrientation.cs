namespace CYMENEX.XtraTab {
	/// <summary>
	/// TabOrientation
	/// </summary>
	public enum TabOrientation {
		/// <summary>
		/// Default
		/// </summary>
		Default,
		/// <summary>
		/// Horizontal
		/// </summary>
		Horizontal,
		/// <summary>
		/// Vertical
		/// </summary>
		Vertical
	}
}
