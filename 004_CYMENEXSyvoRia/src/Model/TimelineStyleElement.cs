/*
 * Links a timeline style element type to a differential format index.
 */
namespace CYMENEX.SyvoRia.Model {
	public class TimelineStyleElement {
		public TimelineStyleElement() { }
		public TimelineStyleElementType Type { get; set; }
		public int DifferentialFormatIndex { get; set; }
	}
}
