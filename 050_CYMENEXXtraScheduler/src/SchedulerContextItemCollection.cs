/*
 * A context item collection that adds only scheduler context buttons and check buttons, through
 * AddItem to the base Add. The hidden base-typed Add adds nothing and returns 0.
 */
#region Using
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using CYMENEX.XtraScheduler.UI;
using CYMENEX.Utils;
#endregion

namespace CYMENEX.XtraScheduler {
	public class SchedulerContextItemCollection : ContextItemCollection {
		public SchedulerContextItemCollection() : this(null) { }
		public SchedulerContextItemCollection(IContextItemCollectionOwner owner) : base(owner) { }
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public new int Add(ContextItem item) { return 0; }
		int AddItem(ContextItem item) { return base.Add(item); }
		public int Add(SchedulerContextButton item) { return AddItem(item); }
		public int Add(SchedulerCheckContextButton item) { return AddItem(item); }
	}
}
