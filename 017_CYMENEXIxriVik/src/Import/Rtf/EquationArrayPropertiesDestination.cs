/*
 * Reads the properties group of an equation array. The mmaxDist and mobjDist keywords swap the
 * importer's destination to one-flag destinations. The mrSp and mrSpRule keywords are applied at
 * once, from their numeric parameters, to the EquationArray found by GetMathObject. The mbaseJc
 * keyword and the entries from CreateMathParamsKeywords share the same table.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Data;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Native;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class EquationArrayPropertiesDestination : MathPropertiesDestinationBase {
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mbaseJc", OnJustificationPr);
			table.Add("mmaxDist", OnMaxDist);
			table.Add("mobjDist", OnObjDist);
			table.Add("mrSp", OnMrSpN);
			table.Add("mrSpRule", OnMrSpRuleN);
			CreateMathParamsKeywords(table);
			return table;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		public EquationArrayPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override DestinationBase CreateClone() {
			return new EquationArrayPropertiesDestination(Importer);
		}
		static void OnMaxDist(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new EquationArrayMaxDistPropertyDestination(importer);
		}
		static void OnObjDist(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new EquationArrayObjDistPropertyDestination(importer);
		}
		/// <summary>
		/// Acts only when the keyword carries a number and the current math object is an
		/// EquationArray. For example, mrSp4 sets RowSpacing to 4, while a bare mrSp changes
		/// nothing.
		/// </summary>
		static void OnMrSpN(RtfImporter importer, int parameterValue, bool hasParameter) {
			EquationArray equationArray = GetMathObject(importer) as EquationArray;
			if (hasParameter && equationArray != null)
				equationArray.RowSpacing = parameterValue;
		}
		/// <summary>
		/// The same rule applies to RowSpacingRule: mrSpRule2 stores 2, and a bare keyword is
		/// ignored.
		/// </summary>
		static void OnMrSpRuleN(RtfImporter importer, int parameterValue, bool hasParameter) {
			EquationArray equationArray = GetMathObject(importer) as EquationArray;
			if (hasParameter && equationArray != null)
				equationArray.RowSpacingRule = parameterValue;
		}
	}
}
