namespace CYMENEX.XtraTab.ViewInfo {
	/// <summary>
	/// Hit test point constants
	/// </summary>
	public enum XtraTabHitTest {
		/// <summary>
		/// None
		/// </summary>
		None,
		/// <summary>
		/// If point located on page header
		/// </summary>
		PageHeader,		
		/// <summary>
		/// If point located on page buttons
		/// </summary>
		PageHeaderButtons,
		/// <summary>
		/// located on page client
		/// </summary>
		PageClient
	}	
}
