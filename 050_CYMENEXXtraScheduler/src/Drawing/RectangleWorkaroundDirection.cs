#region Using
using CYMENEX.Utils.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Internal;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.DXPaint;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region RectangleWorkaroundDirection
	/// <summary>
	/// Turning direction used when building a rectangle outline; it has two values only, with
	/// Clockwise as the default zero value.
	/// </summary>
	public enum RectangleWorkaroundDirection {
		Clockwise,
		Counterclockwise
	}
	#endregion
}
