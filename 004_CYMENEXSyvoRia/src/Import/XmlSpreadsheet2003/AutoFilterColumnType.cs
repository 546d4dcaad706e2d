/*
 * Xml 2003 autofilter kinds; within 0 to 3, even values are top and odd values are bottom.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.XmlSpreadsheet2003 {
	public enum AutoFilterColumnType {
		Top = 0,
		Bottom = 1,
		TopPercent = 2,
		BottomPercent = 3,
		Custom = 4,
		Blanks = 5,
		All = 6,
	}
}
