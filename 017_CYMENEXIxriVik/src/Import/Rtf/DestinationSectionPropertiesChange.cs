/*
 * Collects the old section properties of a section-formatting revision group, using the same
 * section keywords as the default destination. The constructor resets the position's section
 * formatting to the model defaults, so the keywords describe only the old state. BeforePopRtfState
 * clones that formatting before the outer group's state returns. AfterPopRtfState stores the clone
 * in the position's SectionRevisions.
 */
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region DestinationSectionPropertiesChange
	public class DestinationSectionPropertiesChange : DestinationBase {
		#region Static Members
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			DefaultDestination.AddSectionPropertiesKeywords(result);
			return result;
		}
		#endregion
		public DestinationSectionPropertiesChange(RtfImporter importer)
			: base(importer) {
			RtfInputPosition position = Importer.Position;
			DocumentModel documentModel = Importer.DocumentModel;
			position.SectionFormattingInfo.InitializeDefault(documentModel);
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		#region OldSectionProperties
		RtfSectionFormattingInfo OldSectionProperties { get; set; }
		#endregion
		public override void BeforePopRtfState() {
			OldSectionProperties = Importer.Position.SectionFormattingInfo.Clone();
		}
		public override void AfterPopRtfState() {
			Importer.Position.SectionRevisions.OldSectionProperties = OldSectionProperties;
		}
		protected override DestinationBase CreateClone() {
			return new DestinationSectionPropertiesChange(Importer);
		}
	}
	#endregion
}
