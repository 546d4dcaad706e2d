/*
 * A list of timeline styles with a default style name, which is TimeSlicerStyleLight1 at first and
 * can be changed.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class TimelineStyleCollection : List<TimelineStyle> {
		public TimelineStyleCollection() {
			DefaultTimelineStyleName = "TimeSlicerStyleLight1";
		}
		public string DefaultTimelineStyleName { get; set; }
		public void AddDefaultStyle() {
			// Adds an empty style under the default name only if no style with exactly that name
			// exists, so repeated calls add nothing more.
			if(!Exists(x => x.Name == DefaultTimelineStyleName))
				Add(new TimelineStyle(DefaultTimelineStyleName));
		}
	}
}
