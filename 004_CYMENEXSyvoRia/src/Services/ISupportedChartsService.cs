/*
 * Declares a service that reports whether a given chart is supported.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface ISupportedChartsService {
		bool IsChartSupported(Chart chart);
	}
}
