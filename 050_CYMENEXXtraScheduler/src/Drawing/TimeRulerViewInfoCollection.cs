/*
 * A plain List of TimeRulerViewInfo items under its own type name. It adds no members, and its
 * constructor only creates an empty list. Ordering, duplicates and null entries therefore behave
 * exactly as List allows.
 */
#region Using Directives

using System.Collections.Generic;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Internal;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.UtilsUI;
using CYMENEX.XtraScheduler.Entity;
using CYMENEX.XtraScheduler.Entity.Internal;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.Utils.Serializing;
#endregion
namespace CYMENEX.XtraScheduler.Drawing {
	#region TimeRulerViewInfoCollection
	public class TimeRulerViewInfoCollection : List<TimeRulerViewInfo> {
		public TimeRulerViewInfoCollection() {
		}
	}
	#endregion
} // namespace CYMENEX.XtraScheduler.Drawing
