/*
 * A resize preview is drawn as full content or as a wire frame.
 */
namespace CYMENEX.IxriVik.Model {
	#region ResizingShadowDisplayMode
	public enum ResizingShadowDisplayMode {
		Content,
		WireFrame,
	}
	#endregion
}
