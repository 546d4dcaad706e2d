/*
 * Turns a chart font reference into default character properties: the stored index is mapped
 * through the style sheet to a font info index, and that cached run font is copied in without
 * fill.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public class XlsChartFontX : IXlsChartFontX {
		public bool Apply { get; set; }
		public int Index { get; set; }
		protected internal void SetupParagraphDefaults(XlsContentBuilder contentBuilder, CYMENEX.Office.Drawing.DrawingTextCharacterProperties defaultProperties) {
			CYMENEX.SyvoRia.Model.DocumentModel documentModel = contentBuilder.DocumentModel;
			int fontInfoIndex = contentBuilder.StyleSheet.GetFontInfoIndex(Index);
			CYMENEX.SyvoRia.Model.RunFontInfo runFontInfo = documentModel.Cache.FontInfoCache[fontInfoIndex];
			XlsCharacterPropertiesHelper.SetupCharacterPropertiesWithoutFill(defaultProperties, runFontInfo);
		}
	}
}
