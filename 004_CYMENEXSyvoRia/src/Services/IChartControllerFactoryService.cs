/*
 * Declares a factory service that creates a model controller factory for a chart.
 */
using CYMENEX.Charts.Model;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Services {
	public interface IChartControllerFactoryService {
		ModelControllerFactoryBase CreateFactory(IChartBase chart);
	}
}
