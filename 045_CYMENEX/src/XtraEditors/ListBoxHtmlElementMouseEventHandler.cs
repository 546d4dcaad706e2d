namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for mouse events on HTML elements inside a list box.
	/// </summary>
	public delegate void ListBoxHtmlElementMouseEventHandler(object sender, ListBoxHtmlElementMouseEventArgs e);
}
