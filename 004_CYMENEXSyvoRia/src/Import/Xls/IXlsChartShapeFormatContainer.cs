/*
 * Container that accepts XlsChartShapeFormat objects, one per call to Add, with no other members
 * exposed.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Common;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartShapeFormatContainer
	public interface IXlsChartShapeFormatContainer {
		void Add(XlsChartShapeFormat properties);
	}
	#endregion
}
