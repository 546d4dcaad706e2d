/*
 * Chart builder step that runs against the XlsContentBuilder through its single Execute method.
 */
#region Using Directives

using CYMENEX.SyvoRia.Import.Xls.Commands;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartBuilder
	public interface IXlsChartBuilder {
		void Execute(XlsContentBuilder contentBuilder);
	}
	#endregion
}
