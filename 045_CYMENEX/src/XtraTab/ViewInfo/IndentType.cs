namespace CYMENEX.XtraTab.ViewInfo {
	/// <summary>
	/// Use Horizontal indent coordinates for Verticaly-oriented tabs
	/// or Vertical, adequately
	/// </summary>
	public enum IndentType {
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
		Bottom,
		/// <summary>
		/// BetweenImageText
		/// </summary>
		BetweenImageText,
		/// <summary>
		/// CloseButton
		/// </summary>
        CloseButton,
	}	
}
