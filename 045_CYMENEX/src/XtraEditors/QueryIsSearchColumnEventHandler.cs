using System.Windows.Forms;

namespace CYMENEX.XtraEditors {
	/// <summary>
	/// Handler asking whether a column is a search column.
	/// </summary>
	public delegate void QueryIsSearchColumnEventHandler(object sender, QueryIsSearchColumnEventArgs args);
}
