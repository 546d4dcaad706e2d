namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for exceptions reported by a navigator.
	/// </summary>
	public delegate void NavigatorExceptionEventHandler(object sender, NavigatorExceptionEventArgs e);
}
