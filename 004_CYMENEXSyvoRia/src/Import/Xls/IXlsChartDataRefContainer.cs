/*
 * Collects XlsChartDataRef objects through Add and takes a series text string separately.
 */
#region Using Directives

using CYMENEX.SyvoRia.Internal;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartDataRefContainer
	public interface IXlsChartDataRefContainer {
		void Add(XlsChartDataRef dataRef);
		void SetSeriesText(string value);
	}
	#endregion
}
