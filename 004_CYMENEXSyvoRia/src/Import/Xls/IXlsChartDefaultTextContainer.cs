/*
 * Holds a settable integer id of a chart default text.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartDefaultTextContainer
	public interface IXlsChartDefaultTextContainer {
		int DefaultTextId { get; set; }
	}
	#endregion
}
