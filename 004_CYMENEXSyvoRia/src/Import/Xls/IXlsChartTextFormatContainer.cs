/*
 * Container that accepts XlsChartTextFormat objects, one per call to Add, with no other members
 * exposed.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Common;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartTextFormatContainer
	public interface IXlsChartTextFormatContainer {
		void Add(XlsChartTextFormat properties);
	}
	#endregion
}
