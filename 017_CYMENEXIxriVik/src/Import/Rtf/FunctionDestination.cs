/*
 * Parses an RTF function group. CreateMathObject yields a Function on the current piece table, and
 * mfuncPr switches to FunctionPropertiesDestination. The mfName keyword opens a
 * FunctionNameDestination through CreateDestination, and me goes to the shared base-element
 * handler.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region FunctionDestination
	class FunctionDestination : MathDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mfuncPr", OnFunctionProperties);
			table.Add("mfName", OnFunctionName);
			table.Add("me", OnBaseElement);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, so this destination reports that it cannot take text itself.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public FunctionDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Function(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new FunctionDestination(Importer);
		}
		static void OnFunctionProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FunctionPropertiesDestination(importer);
		}
		/// <summary>
		/// Uses CreateDestination rather than assigning importer.Destination, matching how
		/// numerator and denominator groups are opened.
		/// </summary>
		static void OnFunctionName(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new FunctionNameDestination(importer));
		}
	}
	#endregion
}
