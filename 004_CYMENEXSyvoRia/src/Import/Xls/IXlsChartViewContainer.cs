/*
 * Container that accepts XlsChartViewBuilder items, one per call to Add.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Commands;
using CYMENEX.SyvoRia.Internal;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartViewContainer
	public interface IXlsChartViewContainer {
		void Add(XlsChartViewBuilder item);
	}
	#endregion
}
