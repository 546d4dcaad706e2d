/*
 * Pairs an imported chart axis with its id and crossing-axis id.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	public class ChartAxisImportInfo {
		public AxisBase Axis { get; set; }
		public int Id { get; set; }
		public int CrossesAxisId { get; set; }
	}
}
