/*
 * Collects the old paragraph and frame properties of a paragraph-formatting revision group. The
 * constructor gives the position a fresh RtfParagraphFormattingInfo, which the paragraph,
 * numbering-list and s keywords then fill. BeforePopRtfState clones the paragraph info, and the
 * frame info when there is one, while they still hold the group's values. AfterPopRtfState derives
 * shading and line spacing on the paragraph clone and stores both clones in the position's
 * ParagraphRevisions.
 */
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Localization.Internal;
using CYMENEX.IxriVik.Model;


namespace CYMENEX.IxriVik.Import.Rtf {
	#region DestinationParagraphPropertiesChange
	public class DestinationParagraphPropertiesChange : DestinationBase {
		#region Static Members
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			DestinationPieceTable.AddParagraphPropertiesKeywords(result);
			DestinationPieceTable.AddCommonNumberingListsKeywords(result);
			result.Add("s", new TranslateKeywordHandler(OnParagraphStyleIndex));
			return result;
		}
		/// <summary>
		/// The style index is set only when ShouldApplyParagraphStyle allows it; otherwise the s
		/// keyword is consumed and ignored.
		/// </summary>
		static void OnParagraphStyleIndex(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (DestinationPieceTable.ShouldApplyParagraphStyle(importer))
				importer.Position.ParagraphFormattingInfo.StyleIndex = importer.GetParagraphStyleIndex(parameterValue);
		}
		#endregion
		public DestinationParagraphPropertiesChange(RtfImporter importer)
			: base(importer) {
			RtfInputPosition position = Importer.Position;
			position.ParagraphFormattingInfo = new RtfParagraphFormattingInfo();
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		#region OldParagraphProperties
		RtfParagraphFormattingInfo OldParagraphProperties { get; set; }
		#endregion
		#region OldFrameProperties
		ParagraphFrameFormattingInfo OldFrameProperties { get; set; }
		#endregion
		public override void BeforePopRtfState() {
			RtfInputPosition position = Importer.Position;
			OldParagraphProperties = position.ParagraphFormattingInfo.Clone();
			// When there is no frame info, the old frame properties are null rather than a clone.
			OldFrameProperties = position.ParagraphFrameFormattingInfo != null ? position.ParagraphFrameFormattingInfo.Clone() : null;
		}
		public override void AfterPopRtfState() {
			// The shading pattern and colour indexes are combined into one ShadingInfo and
			// replaced by its index in the model's shading cache. Line spacing and its type are
			// then computed from the raw values with the model's unit converter.
			OldParagraphProperties.ShadingInfoIndex = ShadingInfo.GetShadingInfoIndex(Importer.DocumentModel.Cache.ShadingInfoCache,
				ShadingInfo.Create(OldParagraphProperties.ShadingPattern, OldParagraphProperties.BackColorIndex, OldParagraphProperties.ForeColorIndex));
			OldParagraphProperties.LineSpacing = OldParagraphProperties.CalcLineSpacing(Importer.DocumentModel.UnitConverter);
			OldParagraphProperties.LineSpacingType = OldParagraphProperties.CalcLineSpacingType();
			Importer.Position.ParagraphRevisions.OldParagraphProperties = OldParagraphProperties;
			Importer.Position.ParagraphRevisions.OldFrameProperties = OldFrameProperties;
		}
		protected override DestinationBase CreateClone() {
			return new DestinationParagraphPropertiesChange(Importer);
		}
	}
	#endregion
}
