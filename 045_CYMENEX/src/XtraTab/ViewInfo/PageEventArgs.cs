using CYMENEX.XtraTab.ViewInfo;

namespace CYMENEX.XtraTab.ViewInfo {
	/// <summary>
	/// Page event delegate
	/// </summary>
	public delegate void PageEventHandler(object sender, PageEventArgs e);

	/// <summary>
	/// Page change delegate
	/// </summary>
	public delegate void ViewInfoTabPageChangedEventHandler(object sender, ViewInfoTabPageChangedEventArgs e);

	/// <summary>
	/// Changing delegate
	/// </summary>
	public delegate void ViewInfoTabPageChangingEventHandler(object sender, ViewInfoTabPageChangingEventArgs e);
}
