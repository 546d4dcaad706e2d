/*
 * Offsets actually applied, per axis, when a floating object was moved.
 */
namespace CYMENEX.SyvoRia.Model {
	#region MoveFloatingObjectResult
	public struct MoveFloatingObjectResult {
		public float RealOffsetX { get; set; }
		public float RealOffsetY { get; set; }
	}
	#endregion
}
