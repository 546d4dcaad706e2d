/*
 * Result of moving an anchor point: the point and its X/Y offsets.
 */
namespace CYMENEX.SyvoRia.Model {
	#region MoveAnchorPointResult
	struct MoveAnchorPointResult {
		public AnchorPoint Point { get; set; }
		public float OffsetX { get; set; }
		public float OffsetY { get; set; }
	}
	#endregion
}
