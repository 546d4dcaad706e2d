/*
 * One node of sunburst data, with an optional value and color and its own list of child nodes.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public class SunburstDataItem {
		public string Argument { get; set; }
		public double? Value { get; set; }
		public int PointIndex { get; set; }
		public int? Color { get; set; }
		public List<SunburstDataItem> Children { get; set; }
	}
}
