namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler that carries ConvertCheckValueEventArgs.
	/// </summary>
	public delegate void ConvertCheckValueEventHandler(object sender, ConvertCheckValueEventArgs e);
}
