/*
 * Reports which area of a scale-based range control a point hits, with Unknown as the default.
 */
#region Using Directives
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	public enum ScaleBasedRangeControlHitTest { 
		Unknown,
		Content,
		RulerHeader
	}
} 
