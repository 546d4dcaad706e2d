/*
 * Reads the properties group of a delimiter. The begin, end and separator character keywords, and
 * mshp, each replace the importer's destination with a small destination that fills one Delimiter
 * field. CreateMathParamsKeywords adds its entries to the same table.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region DelimiterPropertiesDestination
	public class DelimiterPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mbegChr", OnBeginChr);
			table.Add("mendChr", OnEndChr);
			table.Add("msepChr", OnSeparatorChr);
			table.Add("mgrow", OnGrowPr);
			table.Add("mshp", OnShapeType);
			CreateMathParamsKeywords(table);
			return table;
		}
		/// <summary>
		/// Built once per type and shared by all instances, which is why the handlers are static
		/// and take the importer as an argument.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public DelimiterPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new DelimiterPropertiesDestination(Importer);
		}
		/// <summary>
		/// The handlers ignore the keyword parameter. The new destination takes its value from the
		/// characters it later receives through ProcessCharCore.
		/// </summary>
		static void OnBeginChr(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new DelimiterBeginChrPropertyDestination(importer);
		}
		static void OnEndChr(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new DelimiterEndChrPropertyDestination(importer);
		}
		static void OnSeparatorChr(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new DelimiterSeparatorChrPropertyDestination(importer);
		}
		static void OnShapeType(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new DelimiterShapeTypePropertyDestination(importer);
		}
	}
	#endregion
}
