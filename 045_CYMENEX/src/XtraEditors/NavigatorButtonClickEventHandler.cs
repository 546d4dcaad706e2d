namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler invoked when a navigator button is clicked.
	/// </summary>
	public delegate void NavigatorButtonClickEventHandler(object sender, NavigatorButtonClickEventArgs e);
}
