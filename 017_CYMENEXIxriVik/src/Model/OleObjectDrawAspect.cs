/*
 * Two ways to draw an OLE object: its content or an icon.
 */
namespace CYMENEX.IxriVik.Model {
	#region OleObjectDrawAspect
	public enum OleObjectDrawAspect {
		Content,
		Icon
	}
	#endregion
}
