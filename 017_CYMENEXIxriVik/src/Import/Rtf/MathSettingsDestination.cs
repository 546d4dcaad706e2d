/*
 * Reads the document-wide math settings group of an RTF stream and writes each recognised keyword
 * straight into the document model's MathSettings. A static keyword table, built once and shared
 * by every instance, maps each keyword name to a static handler that receives the importer, the
 * numeric parameter and whether a parameter was given. Numeric settings are copied as they are.
 * On/off settings become true only for a parameter of exactly 1. Enumerated settings are cast from
 * the parameter, with a fixed default when it is absent or not positive. Handlers keep no state of
 * their own; every value lands on importer.DocumentModel.
 */
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region MathSettingsDestination
	internal class MathSettingsDestination : DefaultDestination {
		/// <summary>
		/// Built once at type initialisation, and KeywordHT returns this same table for every
		/// instance, so handlers must stay static and reach state only through the importer
		/// argument.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("mbrkBin", OnBreakBinaryOperatorKeyword);
			result.Add("mbrkBinSub", OnBreakBinarySubstractionKeyword);
			result.Add("mdefJc", OnDefaultJustificationKeyword);
			result.Add("mdispDef", OnDisplayDefaultKeyword);
			result.Add("minterSp", OnIntegerEquationSpacingKeyword);
			result.Add("mintLim", OnIntegralLimitLocationKeyword);
			result.Add("mintraSp", OnIntraEquationSpacingKeyword);
			result.Add("mlMargin", OnMathLeftMarginKeyword);
			result.Add("mmathFont", OnMathFontKeyword);
			result.Add("mnaryLim", OnNaryLimitLocationKeyword);
			result.Add("mpostSp", OnPostEquationSpacingKeyword);
			result.Add("mpreSp", OnPreEquationSpacingKeyword);
			result.Add("mrMargin", OnMathRightMarginKeyword);
			result.Add("msmallFrac", OnSmallFractionKeyword);
			result.Add("mwrapIndent", OnWrapIndentKeyword);
			result.Add("mwrapRight", OnWrapRightKeyword);
			return result;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		/// <summary>
		/// Binds to the importer's current piece table; the handlers here write only to
		/// MathSettings, never to that piece table.
		/// </summary>
		public MathSettingsDestination(RtfImporter importer)
			: base(importer, importer.PieceTable) {
		}
		/// <summary>
		/// Cloning goes through the virtual CreateInstance, so a subclass that overrides it is
		/// cloned as its own type rather than as this base.
		/// </summary>
		protected override DestinationBase CreateClone() {
			return CreateInstance();
		}
		protected virtual MathSettingsDestination CreateInstance() {
			return new MathSettingsDestination(Importer);
		}
		static void OnWrapRightKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.WrapRight = parameterValue;
		}
		static void OnMathRightMarginKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.RightMargin = parameterValue;
		}
		static void OnWrapIndentKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.WrapIndent = parameterValue;
		}
		static void OnSmallFractionKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Only a parameter of exactly 1 turns small fractions on: \msmallFrac1 gives true,
			// while \msmallFrac0 or \msmallFrac2 give false.
			importer.DocumentModel.MathSettings.SmallFraction = (parameterValue == 1);
		}
		static void OnPreEquationSpacingKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.PreEquationSpacing = parameterValue;
		}
		static void OnPostEquationSpacingKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.PostEquationSpacing = parameterValue;
		}
		static void OnNaryLimitLocationKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// A parameter of 1 selects under/over limits, and any other value, such as 0, selects
			// subscript/superscript placement. The integral handler below uses the same rule.
			importer.DocumentModel.MathSettings.DefaultNaryLimitLocation = (parameterValue == 1) ? LimitLocationType.UnderOverLocation : LimitLocationType.SubscriptSuperscriptLocation;
		}
		static void OnMathFontKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// A bare \mmathFont with no number falls back to the document's default font number,
			// so the font lookup still receives an id.
			if (!hasParameter)
				parameterValue = importer.DocumentProperties.DefaultFontNumber;
			RtfDocumentProperties properties = importer.DocumentProperties;
			// Stores the font's name, not its number: \mmathFont3 resolves id 3 through the
			// document's RTF font table and keeps that entry's Name.
			importer.DocumentModel.MathSettings.MathFont = properties.Fonts.GetRtfFontInfoById(parameterValue).Name;
		}
		static void OnMathLeftMarginKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.LeftMargin = parameterValue;
		}
		static void OnIntraEquationSpacingKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.IntraEquationSpacing = parameterValue;
		}
		static void OnIntegralLimitLocationKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.DefaultIntegralLimitLocation = (parameterValue == 1) ? LimitLocationType.UnderOverLocation : LimitLocationType.SubscriptSuperscriptLocation;
		}
		static void OnIntegerEquationSpacingKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.IntegerEquationSpacing = parameterValue;
		}
		static void OnDisplayDefaultKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.DocumentModel.MathSettings.DisplayDefault = (parameterValue == 1);
		}
		static void OnDefaultJustificationKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// CenterGroup is kept when the parameter is missing, 0 or negative; otherwise the
			// number is cast directly, so \mdefJc2 becomes (MathParagraphJustification)2.
			var value = MathParagraphJustification.CenterGroup;
			if (hasParameter && parameterValue > 0)
				value = (MathParagraphJustification)parameterValue;
			importer.DocumentModel.MathSettings.DefaultParagraphJustification = value;
		}
		static void OnBreakBinarySubstractionKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Same defaulting as the justification handler: MinusMinus applies unless a positive
			// parameter is given, which is then cast to BreakBinarySubstruction.
			var value = BreakBinarySubstruction.MinusMinus;
			if (hasParameter && parameterValue > 0)
				value = (BreakBinarySubstruction)parameterValue;
			importer.DocumentModel.MathSettings.BreakBinarySubstruction = value;
		}
		static void OnBreakBinaryOperatorKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// Before is the default for a missing or non-positive parameter, and \mbrkBin1 stores
			// (BreakBinaryOperator)1.
			var value = BreakBinaryOperator.Before;
			if (hasParameter && parameterValue > 0)
				value = (BreakBinaryOperator)parameterValue;
			importer.DocumentModel.MathSettings.BreakBinaryOperator = value;
		}
	}
	#endregion
}
