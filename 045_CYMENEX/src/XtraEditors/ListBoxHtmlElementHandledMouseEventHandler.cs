namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for list box HTML element mouse events with handled-state arguments.
	/// </summary>
	public delegate void ListBoxHtmlElementHandledMouseEventHandler(object sender, ListBoxHtmlElementHandledMouseEventArgs e);
}
