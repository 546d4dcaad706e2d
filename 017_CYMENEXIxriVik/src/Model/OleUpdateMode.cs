/*
 * Two OLE update modes; Always is 0, so it is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region OleUpdateMode
	public enum OleUpdateMode {
		Always,
		OnCall
	}
	#endregion
}
