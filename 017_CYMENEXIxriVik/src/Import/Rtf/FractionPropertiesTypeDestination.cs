/*
 * Reads the properties group of a fraction. The mtype keyword replaces the importer's destination
 * with FractionPropertyTypeDestination, which turns the following text into a FractionType.
 * CreateMathParamsKeywords adds its entries to the same table.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region FractionPropertiesTypeDestination
	public class FractionPropertiesTypeDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mtype", OnFractionType);
			CreateMathParamsKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public FractionPropertiesTypeDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new FractionPropertiesTypeDestination(Importer);
		}
		/// <summary>
		/// The parameter is ignored; the type comes from text, not from a number after the keyword.
		/// </summary>
		static void OnFractionType(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new FractionPropertyTypeDestination(importer);
		}
	}
	#endregion
}
