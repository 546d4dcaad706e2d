/*
 * Chart font reference made of an integer index and an Apply flag.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartFontX
	public interface IXlsChartFontX {
		bool Apply { get; set; }
		int Index { get; set; }
	}
	#endregion
}
