/*
 * Container receiving XlsChartDataFormat objects through Add; this interface offers no way to
 * remove them or read them back.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Common;
using CYMENEX.SyvoRia.Import.Xls.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartDataFormatContainer
	public interface IXlsChartDataFormatContainer {
		void Add(XlsChartDataFormat dataFormat);
	}
	#endregion
}
