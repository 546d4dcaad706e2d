/*
 * Container for the time indicator's view items. Its only addition is reporting
 * SchedulerHitTest.TimeIndicator as its hit-test type, so hit testing identifies this container as
 * the time indicator.
 */
#region Using Directives
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraScheduler;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins.Skins;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Painter;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeIndicatorViewInfo
	public class TimeIndicatorViewInfo : ViewInfoItemContainer {
		public TimeIndicatorViewInfo() {
		}
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.TimeIndicator; } }
	}
	#endregion
}
