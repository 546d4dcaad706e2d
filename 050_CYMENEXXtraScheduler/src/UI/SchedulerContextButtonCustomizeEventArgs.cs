/*
 * Event data for customizing a scheduler context button: it carries the context item and its
 * ObjectInfoArgs, which are set once in the constructor and exposed read-only.
 */
#region Using
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;
#endregion

namespace CYMENEX.XtraScheduler.UI {
	#region SchedulerContextButtonCustomizeEventArgs
	public class SchedulerContextButtonCustomizeEventArgs : EventArgs {
		public SchedulerContextButtonCustomizeEventArgs(ContextItem item, ObjectInfoArgs objectInfo) {
			this.item = item;
			this.objectInfo = objectInfo;
		}
		ContextItem item;
		public ContextItem Item { get { return item; } }
		ObjectInfoArgs objectInfo;
		public ObjectInfoArgs ObjectInfo { get { return objectInfo; } }
	}
	#endregion
}
