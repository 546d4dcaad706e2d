namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for custom drawing of multi-column list box cells.
	/// </summary>
	public delegate void MultiColumnListBoxCustomDrawCellEventHandler(object sender, MultiColumnListBoxCustomDrawCellEventArgs ea);
}
