/*
 * Orders the shadow image parts from 0 to 4, from bottom-left to top-right.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	public enum ShadowImageIndexes {
		BottomLeftCorner,
		BottomSide,
		BottomRightCorner,
		RightSide,
		TopRightCorner
	}
}
