namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for custom drawing of list box items.
	/// </summary>
	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);
}
