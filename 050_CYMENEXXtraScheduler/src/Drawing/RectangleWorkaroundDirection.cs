/*
 * Lists the two winding directions for rectangle workaround drawing, clockwise and
 * counterclockwise.
 */
#region Using
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region RectangleWorkaroundDirection
	public enum RectangleWorkaroundDirection {
		Clockwise,
		Counterclockwise
	}
	#endregion
}
