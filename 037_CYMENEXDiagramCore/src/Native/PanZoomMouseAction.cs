/*
 * Mouse action on the pan-zoom client area: none, create, move or resize.
 */
namespace CYMENEX.Diagram.Core.Native {
	public enum PanZoomMouseAction {
		None,
		CreateClientArea,
		MoveClientArea,
		ResizeClientArea
	}
}
