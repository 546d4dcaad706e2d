/*
 * Gives header tab drawing an object painter for buttons and the OptTabMinWidth integer.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DXPaint;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal interface ISchedulerHeaderTabPainter {
		ObjectPainter ButtonPainter { get; }
		int OptTabMinWidth { get; }
	}
} 
