/*
 * A typed color schema collection: GetSchema accepts a Color and looks it up by its ARGB integer,
 * and the untyped Add is hidden from designers and browsing.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;

using System.ComponentModel;
using System.Drawing;

namespace CYMENEX.XtraScheduler {
	#region SchedulerColorSchemaCollection
	public class SchedulerColorSchemaCollection : SchedulerColorSchemaCollectionBase<SchedulerColorSchema> {
		public SchedulerColorSchema GetSchema(Color color, int index) {
			return base.GetSchema(color.ToArgb(), index);
		}
		[
		DXBrowsable(false),
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public override int Add(object value) { return base.Add(value); }
	}
	#endregion
}
