/*
 * Reads the properties group of a function. It adds no keywords of its own, so its table holds
 * only the entries from CreateMathParamsKeywords. The table is built once and shared by every
 * instance, and CreateClone returns a fresh instance.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class FunctionPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			CreateMathParamsKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public FunctionPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new FunctionPropertiesDestination(Importer);
		}
	}
}
