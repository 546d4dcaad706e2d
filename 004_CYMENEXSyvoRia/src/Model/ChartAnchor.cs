/*
 * Plain data holder for a chart anchor: an anchor type, from and to coordinates, and Cx and Cy
 * values.
 */
namespace CYMENEX.SyvoRia.Model {
	public class ChartAnchor {
		public AnchorType AnchorType { get; set; }
		public float FromX { get; set; }
		public float FromY { get; set; }
		public float ToX { get; set; }
		public float ToY { get; set; }
		public float Cx { get; set; }
		public float Cy { get; set; }
	}
}
