/*
 * Collects the old character properties of a character-formatting revision group. The constructor
 * resets the current position's character formatting to defaults, so the keywords inside the group
 * describe only the old state: the shared character set, plus cs for the style. BeforePopRtfState
 * snapshots that formatting before the enclosing group's position state is restored.
 * AfterPopRtfState then hands the snapshot to the position's CharacterRevisions.
 */
#region Using Directives
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
#endregion


namespace CYMENEX.IxriVik.Import.Rtf {
	#region DestinationCharacterPropertiesChange
	public class DestinationCharacterPropertiesChange : DestinationBase {
		#region Static Members
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("cs", new TranslateKeywordHandler(OnCharacterStyleIndex));
			DestinationPieceTable.AddCharacterPropertiesKeywords(result);
			return result;
		}
		static void OnCharacterStyleIndex(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Position.CharacterStyleIndex = importer.GetCharacterStyleIndex(parameterValue);
		}
		#endregion
		public DestinationCharacterPropertiesChange(RtfImporter importer)
			: base(importer) {
			RtfInputPosition position = Importer.Position;
			DocumentModel documentModel = Importer.DocumentModel;
			CharacterFormattingBase info = position.CharacterFormatting;
			// Starts from the cache's default item with no use flags, then writes the fallback
			// font and sizes inside one update. ResetUse(UseAll) afterwards clears the flags those
			// setters raised, so the defaults do not count as explicitly set properties.
			info.ReplaceInfo(documentModel.Cache.CharacterFormattingInfoCache.DefaultItem, new CharacterFormattingOptions(CharacterFormattingOptions.Mask.UseNone));
			info.BeginUpdate();
			RtfImportHelper.SetDefaultCharacterProperties(info);
			info.ResetUse(CharacterFormattingOptions.Mask.UseAll);
			info.EndUpdate();
			position.RtfCharacterFormattingInfo.Reset();
			position.CharacterStyleIndex = 0;
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		#region OldCharacterProperties
		CharacterFormattingBase OldCharacterProperties { get; set; }
		#endregion
		public override void BeforePopRtfState() {
			RtfInputPosition position = Importer.Position;
			OldCharacterProperties = position.CharacterFormatting.Clone();
			// The shading index is computed from the RTF-level formatting info rather than read
			// from the formatting itself, and is written into the clone only when the two differ.
			int index = position.RtfCharacterFormattingInfo.GetShadingInfoIndex(PieceTable.DocumentModel);
			if(OldCharacterProperties.ShadingInfoIndex != index)
				OldCharacterProperties.ShadingInfoIndex = index;
		}
		public override void AfterPopRtfState() {
			Importer.Position.CharacterRevisions.OldCharacterProperties = OldCharacterProperties;
		}
		protected override DestinationBase CreateClone() {
			return new DestinationCharacterPropertiesChange(Importer);
		}
	}
	#endregion
}
