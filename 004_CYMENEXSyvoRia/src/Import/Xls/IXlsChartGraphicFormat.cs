/*
 * Chart graphic format holding settable OfficeArt properties and OfficeArt tertiary properties,
 * plus an Apply flag.
 */
#region Using Directives

using CYMENEX.Office.Utils;

#endregion

namespace CYMENEX.SyvoRia.Import.Xls {
	#region IXlsChartGraphicFormat
	public interface IXlsChartGraphicFormat {
		bool Apply { get; set; }
		OfficeArtProperties ArtProperties { get; set; }
		OfficeArtTertiaryProperties ArtTertiaryProperties { get; set; } 
	}
	#endregion
}
