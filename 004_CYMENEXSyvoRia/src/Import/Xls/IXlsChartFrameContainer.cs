/*
 * Container that accepts XlsChartFrame objects, one per call to Add, with no other members.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartFrameContainer
	public interface IXlsChartFrameContainer {
		void Add(XlsChartFrame frame);
	}
	#endregion
}
