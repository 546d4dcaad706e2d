/*
 * Handles keywords inside the RTF info group. Each recognised keyword either stores a value
 * directly or replaces the importer's current destination with one that reads the group's text and
 * hands it to a setter on the document model's DocumentProperties. A single static keyword table,
 * built once, is shared by every instance. Password keywords switch to hash readers, the revision
 * keyword writes its number at once, and text or date properties go through two helpers that
 * differ only in the destination type they install.
 */
using System;
using System.ComponentModel;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
using RTF = CYMENEX.IxriVik.Model.DocumentProperties;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class InfoDestination : DestinationBase {
		public InfoDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Initialised once per type and reused by clones from CreateClone, so adding a keyword
		/// here affects every InfoDestination.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		#region Properties
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		#endregion
		protected override DestinationBase CreateClone() {
			return new InfoDestination(Importer);
		}
		/// <summary>
		/// Maps RTF control words to handlers: the two password keywords first, then the
		/// document-property set.
		/// </summary>
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable table = new KeywordTranslatorTable();
			table.Add("password", OnLegacyPasswordHash);
			table.Add("passwordhash", OnPasswordHash);
			AddDocumentPropertiesKeywords(table);
			return table;
		}
		static void AddDocumentPropertiesKeywords(KeywordTranslatorTable table) {
			table.Add("category", OnCategoryKeyword);
			table.Add("creatim", OnCreatedKeyword);
			table.Add("doccomm", OnDescriptionKeyword);
			table.Add("author", OnCreatorKeyword);
			table.Add("keywords", OnKeywordsKeyword);
			table.Add("operator", OnLastModifiedByKeyword);
			table.Add("printim", OnLastPrintedKeyword);
			table.Add("revtim", OnModifiedKeyword);
			table.Add("version", OnRevisionKeyword);
			table.Add("subject", OnSubjectKeyword);
			table.Add("title", OnTitleKeyword);
			table.Add("company", OnCompanyKeyword);
			table.Add("manager", OnManagerKeyword);
			table.Add("template", OnTemplateKeyword);
		}
		/// <summary>
		/// Hands the rest of the group to a LegacyPasswordHashDestination, which stores a four-byte
		/// hash in the protection properties after its state is popped.
		/// </summary>
		static void OnLegacyPasswordHash(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new LegacyPasswordHashDestination(importer);
		}
		static void OnPasswordHash(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PasswordHashDestination(importer);
		}
		/// <summary>
		/// Like the other text handlers, this builds a lambda that captures the importer; the value
		/// reaches Category only when the installed StringPropertyDestination invokes it.
		/// </summary>
		static void OnCategoryKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Category = value);
		}
		/// <summary>
		/// Date keywords install a DocumentPropertyDateTimeValueDestination instead, which passes a
		/// DateTime to the setter.
		/// </summary>
		static void OnCreatedKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetDateTimeDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Created = value);
		}
		static void OnDescriptionKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Description = value);
		}
		static void OnCreatorKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Creator = value);
		}
		static void OnKeywordsKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Keywords = value);
		}
		static void OnLastModifiedByKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.LastModifiedBy = value);
		}
		static void OnLastPrintedKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetDateTimeDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.LastPrinted = value);
		}
		static void OnModifiedKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetDateTimeDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Modified = value);
		}
		/// <summary>
		/// Uses the keyword's numeric parameter directly and installs no destination; zero or
		/// negative values become 1, so \version0 stores 1 and \version7 stores 7.
		/// </summary>
		static void OnRevisionKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			int value = parameterValue;
			if (value <= 0)
				value = 1;
			importer.DocumentModel.DocumentProperties.Revision = value;
		}
		static void OnSubjectKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Subject = value);
		}
		static void OnTitleKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Title = value);
		}
		static void OnCompanyKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Company = value);
		}
		static void OnManagerKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Manager = value);
		}
		/// <summary>
		/// Internal, so other code in the assembly can call it as well as this class's keyword
		/// table.
		/// </summary>
		internal static void OnTemplateKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => importer.DocumentModel.DocumentProperties.Template = value);
		}
		/// <summary>
		/// Not registered in this class's keyword table; it installs a string destination whose
		/// setter parses the text instead of storing it as is.
		/// </summary>
		internal static void OnGeneratorKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetStringDocumentPropertyDestinationBase(importer, value => ApplyGeneratorValue(importer.DocumentModel.DocumentProperties, value));
		}
		/// <summary>
		/// When TryParse returns null the properties keep their values; otherwise Application and
		/// AppVersion both come from the parsed info.
		/// </summary>
		private static void ApplyGeneratorValue(CYMENEX.IxriVik.Model.DocumentProperties properties, string value) {
			DocumentGeneratorInfo info = DocumentGeneratorInfo.TryParse(value);
			if (info == null)
				return;
			properties.Application = info.Application;
			properties.AppVersion = info.AppVersion;
		}
		/// <summary>
		/// Replaces the importer's current destination, so later text in the group goes to the new
		/// destination rather than to this one.
		/// </summary>
		static void GetStringDocumentPropertyDestinationBase(RtfImporter importer, Action<string> setProperty) {
			importer.Destination = new StringPropertyDestination(importer, setProperty);
		}
		static void GetDateTimeDocumentPropertyDestinationBase(RtfImporter importer, Action<DateTime> setProperty) {
			importer.Destination = new DocumentPropertyDateTimeValueDestination(importer, setProperty);
		}
	}
}
