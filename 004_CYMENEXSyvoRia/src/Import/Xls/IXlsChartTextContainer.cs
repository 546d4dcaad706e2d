/*
 * Container that accepts XlsChartTextBuilder items, one per call to Add.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Common;
using CYMENEX.SyvoRia.Internal;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartTextContainer
	public interface IXlsChartTextContainer {
		void Add(XlsChartTextBuilder item);
	}
	#endregion
}
