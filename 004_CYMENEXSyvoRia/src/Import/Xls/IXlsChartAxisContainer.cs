/*
 * Container that accepts XlsChartAxisBuilder items, one per call to Add.
 */
#region Using Directives

using CYMENEX.SyvoRia.Internal;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartAxisContainer
	public interface IXlsChartAxisContainer {
		void Add(XlsChartAxisBuilder item);
	}
	#endregion
}
