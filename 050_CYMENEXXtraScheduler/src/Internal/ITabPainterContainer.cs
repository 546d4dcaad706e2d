/*
 * Supplies a scheduler header painter and integer settings for tab row indents near and far, the
 * down, up and horizontal growth of the selected header, the down and horizontal growth of other
 * headers, and the interval between tab area buttons.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Painters;
using CYMENEX.Utils.DXPaint;
using CYMENEX.Utils.Drawing.Painter;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	internal interface ITabPainterContainer {
		SchedulerHeaderPainter TabPainter { get; }
		int OptTabRowIndentNear { get; }
		int OptTabRowIndentFar { get; }
		int OptTabSelectedHeaderDownGrow { get; }
		int OptTabSelectedHeaderUpGrow { get; }
		int OptTabSelectedHeaderHGrow { get; }
		int OptTabHeaderDownGrow { get; }
		int OptTabHeaderHGrow { get; }
		int OptTabAreaButtonInterval { get; }
	}
} 
