/*
 * Works out the font for a chart text element during XLS import. It starts from a default font
 * picked by chart element: 18-point bold for chart titles, 10-point bold for axis titles, and
 * 10-point regular otherwise. It then lays any explicit DrawingML character properties over that
 * default. Each static entry point builds a new helper and passes to instance methods that use the
 * base class for the merging. The first-paragraph path reads only the first run of the first
 * paragraph. If that is missing, it falls back to paragraph-level defaults and then to the element
 * default.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.Office.DrawingML;
using CYMENEX.SyvoRia.Import.Xls;
using CYMENEX.Office.Drawing.DML;
using CYMENEX.Export.Xl;

namespace CYMENEX.SyvoRia.Import.Xls {
	#region XlsChartCharacterPropertiesHelper
	public class XlsChartCharacterPropertiesHelper : XlsCharacterPropertiesHelperBase {
		#region Fields
		/// <summary>
		/// Each property runs its factory on every access, so a caller gets a new RunFontInfo it
		/// can change without affecting the defaults other callers see.
		/// </summary>
		public static RunFontInfo DefaultChartFont { get { return CreateDefaultChartFont(); } }
		public static RunFontInfo DefaultAxisTitleFont { get { return CreateDefaultAxisTitleFont(); } }
		public static RunFontInfo DefaultChartTitleFont { get { return CreateDefaultChartTitleFont(); } }
		#endregion
		static RunFontInfo CreateDefaultChartFont() {
			RunFontInfo result = new RunFontInfo();
			result.Name = "Calibri";
			result.Size = 10;
			result.SchemeStyle = XlFontSchemeStyles.Minor;
			result.FontFamily = 2;
			return result;
		}
		static RunFontInfo CreateDefaultAxisTitleFont() {
			RunFontInfo result = new RunFontInfo();
			result.Name = "Calibri";
			result.Size = 10;
			result.Bold = true;
			result.SchemeStyle = XlFontSchemeStyles.Minor;
			result.FontFamily = 2;
			return result;
		}
		static RunFontInfo CreateDefaultChartTitleFont() {
			RunFontInfo result = new RunFontInfo();
			result.Name = "Calibri";
			result.Size = 18;
			result.Bold = true;
			result.SchemeStyle = XlFontSchemeStyles.Minor;
			result.FontFamily = 2;
			return result;
		}
		public static RunFontInfo GetRunFontInfo(DrawingTextCharacterProperties runProperties, ChartElement element, Palette palette) {
			XlsChartCharacterPropertiesHelper helper = new XlsChartCharacterPropertiesHelper();
			return helper.GetRunFontInfo(runProperties, palette, GetDefaultFontInfoForChartElement(element));
		}
		public static RunFontInfo GetRunFontInfo(DrawingTextCharacterProperties runProperties, DrawingTextParagraphProperties paragraphProperties, ChartElement element, Palette palette) {
			XlsChartCharacterPropertiesHelper helper = new XlsChartCharacterPropertiesHelper();
			return helper.GetRunFontInfo(runProperties, paragraphProperties, palette, GetDefaultFontInfoForChartElement(element));
		}
		public static RunFontInfo GetFirstParagraphFontInfo(DrawingTextParagraphCollection paragraphs, ChartElement element, DocumentModel documentModel) {
			return GetFirstParagraphFontInfo(paragraphs, GetDefaultFontInfoForChartElement(element), documentModel);
		}
		/// <summary>
		/// The palette is read from the document model's style sheet, so documentModel and its
		/// StyleSheet must not be null.
		/// </summary>
		public static RunFontInfo GetFirstParagraphFontInfo(DrawingTextParagraphCollection paragraphs, RunFontInfo defaultInfo, DocumentModel documentModel) {
			XlsChartCharacterPropertiesHelper helper = new XlsChartCharacterPropertiesHelper();
			return helper.GetFirstParagraphFontInfo(paragraphs, documentModel.StyleSheet.Palette, defaultInfo);
		}
		/// <summary>
		/// Any element other than the two title kinds falls back to the 10-point regular chart
		/// font.
		/// </summary>
		static RunFontInfo GetDefaultFontInfoForChartElement(ChartElement element) {
			switch (element) {
				case ChartElement.ChartTitle: return DefaultChartTitleFont;
				case ChartElement.AxisTitle: return DefaultAxisTitleFont;
				default: return DefaultChartFont;
			}
		}
		protected override int GetXlsAutomaticColorIndex() {
			return 8;
		}
		/// <summary>
		/// When the run properties are all default, nothing is merged and defaultInfo itself is
		/// returned. Otherwise the base class's UpdateRunFontInfo lays the run's explicit settings
		/// over defaultInfo.
		/// </summary>
		RunFontInfo GetRunFontInfo(DrawingTextCharacterProperties runProperties, Palette palette, RunFontInfo defaultInfo) {
			if (runProperties.IsDefault)
				return defaultInfo;
			return UpdateRunFontInfo(defaultInfo, runProperties, palette);
		}
		/// <summary>
		/// If the first paragraph has runs, its first run's properties are merged with the
		/// paragraph properties. If it has no runs, its DefaultCharacterProperties stand in for the
		/// run. If there are no paragraphs, defaultInfo comes back unchanged.
		/// </summary>
		RunFontInfo GetFirstParagraphFontInfo(DrawingTextParagraphCollection paragraphs, Palette palette, RunFontInfo defaultInfo) {
			if (paragraphs.Count > 0) {
				DrawingTextParagraph paragraph = paragraphs[0];
				DrawingTextRunCollection runs = paragraph.Runs;
				DrawingTextParagraphProperties paragraphProperties = paragraph.ParagraphProperties;
				if (runs.Count > 0) {
					// The cast to DrawingTextRunBase is needed to reach RunProperties, so a first
					// run of any other type throws InvalidCastException.
					DrawingTextCharacterProperties runProperties = ((DrawingTextRunBase)runs[0]).RunProperties;
					return base.GetRunFontInfo(runProperties, paragraphProperties, palette, defaultInfo);
				}
				else
					return GetRunFontInfo(paragraphProperties.DefaultCharacterProperties, palette, defaultInfo);
			}
			else
				return defaultInfo;
		}
	}
	#endregion
}
