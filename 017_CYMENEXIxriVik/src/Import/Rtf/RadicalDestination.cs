/*
 * Builds Radical math objects from RTF: the radical group sends its properties group to
 * RadicalPropertiesDestination, its degree group to DegreeDestination and its base through
 * OnBaseElement. Inside the properties group, the degree-hide flag goes to
 * RadicalHidePropertyDestination. That destination writes IsDegreeHidden on the radical that was
 * current when it was created.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RadicalDestination
	class RadicalDestination : MathDestinationBase {
		#region TranslationTables
		/// <summary>
		/// Built once by the static initializer and shared by every instance.
		/// </summary>
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("mradPr", new TranslateKeywordHandler(OnRadicalProperties));
			table.Add("mdeg", new TranslateKeywordHandler(OnDegree));
			table.Add("me", new TranslateKeywordHandler(OnBaseElement));
			return table;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Returns false, marking the radical group as one that takes no text of its own; its
		/// content comes through the groups listed in the table.
		/// </summary>
		protected internal override bool CanAppendText { get { return false; } }
		public RadicalDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override MathObject CreateMathObject() {
			return new Radical(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new RadicalDestination(Importer);
		}
		/// <summary>
		/// Properties replace the importer's destination directly, while the degree goes through
		/// CreateDestination along with a new DegreeDestination.
		/// </summary>
		static void OnRadicalProperties(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new RadicalPropertiesDestination(importer);
		}
		static void OnDegree(RtfImporter importer, int parameterValue, bool hasParameter) {
			CreateDestination(importer, new DegreeDestination(importer));
		}
	}
	#endregion
	#region RadicalPropertiesDestination
	public class RadicalPropertiesDestination : MathPropertiesDestinationBase {
		#region TranslationTables
		static KeywordTranslatorTable CreateFieldKeywords() {
			KeywordTranslatorTable opHT = new KeywordTranslatorTable();
			opHT.Add("mdegHide", new TranslateKeywordHandler(OnRadicalHideProperty));
			CreateMathParamsKeywords(opHT);
			return opHT;
		}
		#endregion
		static readonly KeywordTranslatorTable keywordHT = CreateFieldKeywords();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		internal bool CanProcessChar { get; set; }
		protected override DestinationBase CreateClone() {
			// The clone copies CanProcessChar, so the flag survives cloning.
			return new RadicalPropertiesDestination(Importer) { CanProcessChar = this.CanProcessChar };
		}
		public RadicalPropertiesDestination(RtfImporter importer)
			: base(importer) {
		}
		static void OnRadicalHideProperty(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new RadicalHidePropertyDestination(importer);
		}
	}
	#endregion
	#region RadicalHidePropertyDestination
	public class RadicalHidePropertyDestination : PropertiesDestinationBase {
		#region Fields
		readonly Radical radical;
		#endregion
		public RadicalHidePropertyDestination(RtfImporter importer)
			: base(importer) {
			// Null when no math tag is current or its object isn't a Radical; in that case the
			// flag is ignored.
			this.radical = Importer.CurrentMathTag?.MathObject as Radical;
		}
		/// <summary>
		/// Used by CreateClone so the clone writes to the same radical even if the current math tag
		/// has changed since.
		/// </summary>
		RadicalHidePropertyDestination(RtfImporter importer, Radical radical)
			: base(importer) {
			this.radical = radical;
		}
		protected override DestinationBase CreateClone() {
			return new RadicalHidePropertyDestination(Importer, radical);
		}
		protected override void ProcessTextCore(string text) {
			if (radical != null) {
				bool isOn = IsOn(text);
				radical.IsDegreeHidden = isOn;
			}
		}
	}
	#endregion
	#region DegreeDestination
	class DegreeDestination : BaseElementDestination {
		public DegreeDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// A degree uses BaseElementDestination's handling but creates a Degree object.
		/// </summary>
		protected override MathObject CreateMathObject() {
			return new Degree(PieceTable);
		}
		protected override MathDestinationBase CreateInstance() {
			return new DegreeDestination(Importer);
		}
	}
	#endregion
}
