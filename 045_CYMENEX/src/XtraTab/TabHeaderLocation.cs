namespace CYMENEX.XtraTab {
	/// <summary>
	/// Tab header location
	/// </summary>
	public enum TabHeaderLocation {
		/// <summary>
		/// Left
		/// </summary>
		Left,
		/// <summary>
		/// Right
		/// </summary>
		Right, 
		/// <summary>
		/// Top
		/// </summary>
		Top, 
		/// <summary>
		/// Bottom
		/// </summary>
		Bottom
	}
}
