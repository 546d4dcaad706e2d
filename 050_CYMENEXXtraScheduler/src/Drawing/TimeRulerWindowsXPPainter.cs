/*
 * Draws Windows XP-style time ruler cells. For each cell it first paints the normal part through a
 * shared core routine, then paints a selection over it: the horizontal or the vertical selection,
 * depending on which entry point is called.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.XtraScheduler.Services;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.VisualEffects;
namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeRulerWindowsXPPainter
	public class TimeRulerWindowsXPPainter : TimeRulerPainter {
		public TimeRulerWindowsXPPainter(bool isRightToLeft) : base(isRightToLeft) {}
		/// <summary>
		/// The selection is drawn second, so whatever it paints sits on top of the normal cell
		/// part.
		/// </summary>
		protected internal override void DrawTimeRulerCell(TimeRulerCellObjectInfo objInfo) {
			DrawTimeRulerCellNormalPartCore(objInfo);
			DrawTimeRulerCellSelection(objInfo);
		}
		/// <summary>
		/// This matches the horizontal version except that it uses the vertical selection routine.
		/// </summary>
		protected internal override void DrawTimeRulerVerticalCell(TimeRulerCellObjectInfo objInfo) {
			DrawTimeRulerCellNormalPartCore(objInfo);
			DrawTimeRulerCellVerticalSelection(objInfo);
		}
	}
	#endregion
}
