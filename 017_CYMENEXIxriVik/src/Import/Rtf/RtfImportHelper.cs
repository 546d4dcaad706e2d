/*
 * Holds import-wide font settings and fills in default character formatting. The two replace
 * switches are static, so a change affects every later import in the process. The static
 * constructor starts them as false for complex-script fonts and true for East Asian fonts.
 */
using System.Runtime.CompilerServices;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Localization.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfImportHelper
	class RtfImportHelper {
	   public const bool DefaultReplaceComplexScriptThemeFontWithFontName = false;
		public const string FallbackFontName = "Times New Roman";
		public const string FallbackFontNameEastAsia = "Times New Roman";
		#region ReplaceComplexScriptThemeFontWithFontName
		static RtfImportHelper() {
			ReplaceComplexScriptThemeFontWithFontName = false;
		   ReplaceEastAsiaThemeFontWithFontName = true;
		}
		#endregion
      #region ReplaceComplexScriptThemeFontWithFontName
	   public static bool ReplaceComplexScriptThemeFontWithFontName { get; set; }
      #endregion
		#region ReplaceEastAsiaThemeFontWithFontName
		public static bool ReplaceEastAsiaThemeFontWithFontName { get; set; }
		#endregion
		#region SetDefaultCharacterProperties
		/// <summary>
		/// The try/finally keeps BeginUpdate and EndUpdate paired even if a setter throws.
		/// </summary>
		public static void SetDefaultCharacterProperties(CharacterProperties properties) {
			properties.BeginUpdate();
			try {
				SetDefaultCharacterProperties(properties.Info);
			}
			finally {
				properties.EndUpdate();
			}
		}
		/// <summary>
		/// Sets the fallback font name and both DoubleFontSize values to 24; other properties are
		/// left as they are.
		/// </summary>
		public static void SetDefaultCharacterProperties(CharacterFormattingBase properties) {
			properties.FontName = FallbackFontName;
			properties.DoubleFontSize = 24;
			properties.DoubleFontSizeComplexScript = 24;
		}
		#endregion
	}
	#endregion
}
