namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler for label events that carry LabelTextEventArgs.
	/// </summary>
	public delegate void LabelTextEventHandler(object sender, LabelTextEventArgs e);
}
