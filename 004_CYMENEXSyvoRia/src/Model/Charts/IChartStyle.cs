/*
 * Declares style entry groups for chart axes, data points and markers, and the data point group
 * nests a marker group. All members are read-only except Symbol and Size on the marker.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartStyleAxis {
		ChartExStyleEntry Value { get; }
		ChartExStyleEntry Category { get; }
		ChartExStyleEntry Series { get; }
	}
	public interface IChartStyleDataPoint {
		ChartExStyleEntry Point { get; }
		ChartExStyleEntry Point3D { get; }
		ChartExStyleEntry Line { get; }
		IChartStyleMarker Marker { get; }
		ChartExStyleEntry Wireframe { get; }
	}
	public interface IChartStyleMarker {
		ChartExStyleEntry Style { get; }
		MarkerStyle Symbol { get; set; }
		public int Size { get; set; }
	}
}
