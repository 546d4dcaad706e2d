/*
 * Declares one setter that assigns a data reference to a series.
 */
namespace CYMENEX.SyvoRia.Model.Charts {
	public interface IChartSeriesReferenceAccessor {
		void SetReference(ISeries series, IDataReference value);
	}
}
