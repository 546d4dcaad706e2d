/*
 * A named timeline style. Its element list starts empty and is filled by callers.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	public class TimelineStyle {
		public TimelineStyle(string name) {
			Name = name;
			Elements = new List<TimelineStyleElement>();
		}
		public string Name { get; }
		public List<TimelineStyleElement> Elements { get; }
	}
}
