/*
 * Writes the WordprocessingML parts of an Open XML word-processing package through an
 * OfficePackageBuilder: package and document relationships, content-type tables, settings,
 * document defaults, core and custom properties, bookmarks, numbering, header and footer parts and
 * image media. The helper keeps state across calls: image relation tables sit on a stack whose top
 * belongs to the part being written, and header and footer counters, relation tables and reference
 * tables grow as each header or footer begins. Each header or footer export must pair its Begin
 * and End calls so the image table it pushed is popped again. Document relationships are built
 * from the accumulated tables, so they must be generated after the content that fills them.
 */
namespace CYMENEX.IxriVik.Export.OpenXml {
		using System;
		using System.Collections.Generic;
		using System.Globalization;
		using CYMENEX.XtraExport.Xlsx;
		using System.Xml;
		using CYMENEX.Data.Utils;
		using CYMENEX.Utils.Zip;
		using CYMENEX.Office.Model;
		using CYMENEX.RichEdit.Export;
		using CYMENEX.Office.NumberConverters;
		using CYMENEX.Utils;
		using CYMENEX.IxriVik.Model;
		using CYMENEX.IxriVik.Utils;
		using oi = CYMENEX.Office.Utils;

	/// <summary>
	/// Adds the Open XML specifics to the shared WordprocessingML base: the w prefix and main
	/// namespace, Open XML attribute values, 1/0 booleans, and the bookkeeping for package parts,
	/// relations and content types.
	/// </summary>
	public class OpenXmlExportHelper : WordProcessingMLBaseExportHelper {
		/// <summary>
		/// Namespace URIs and prefixes used when elements are written or xmlns attributes are
		/// declared; each prefix field pairs with the URI field of the same vocabulary.
		/// </summary>
		internal static string WordProcessingNamespaceConst = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		internal static string WpsNamespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingShape";
		internal static string MCNamespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";
		internal static string W10MLNamespace = "urn:schemas-microsoft-com:office:word";
		internal static string VMLNamespace = "urn:schemas-microsoft-com:vml";
		internal static string WordProcessingDrawing14Namespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing";
		internal static string PackageRelsNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
		internal static string CorePropertiesNamespace = "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties";
		internal static string CustomPropertiesNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/custom-properties";
		internal static string OfficeDocumentType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
		internal static string OfficeDocumentSettings = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/settings";
		internal static string OfficeStylesType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
		internal static string OfficeNumberingType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/numbering";
		internal static string OfficeHyperlinkType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink";
		internal static string RelsHeader = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/header";
		internal static string RelsFooter = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/footer";
		internal static string RelsImage = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
		internal static string RelsChart = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/chart";
		internal static string WordProcessingDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
		internal static string DrawingMLPictureNamespace = "http://schemas.openxmlformats.org/drawingml/2006/picture";
		internal static string DrawingMLPrefix = "a";
		internal static string DrawingMLNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
		internal static string DrawingMLPicturePrefix = "pic";
		internal static string Wp14Prefix = "wp14";
		internal static string Wp14Namespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing";
		internal static string RelsPrefix = "r";
		internal static string RelsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
		internal static string WordProcessingPrefixConst = "w";
		internal static string WpsPrefix = "wps";
		internal static string MCPrefix = "mc";
		internal static string W10MLPrefix = "w10";
		internal static string VMLPrefix = "v";
		internal static string WordProcessingDrawingPrefix14 = "wp14";
		internal static string CPNamespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
		internal static string CPPrefix = "cp";
		internal static string DCPrefix = "dc";
		internal static string DCNamespace = "http://purl.org/dc/elements/1.1/";
		internal static string DctermsPrefix = "dcterms";
		internal static string DcTermsNamespace = "http://purl.org/dc/terms/";
		internal static string DcmiTypePrefix = "dcmitype";
		internal static string DcmiTypeNamespace = "http://purl.org/dc/dcmitype/";
		internal static string XsiPrefix = "xsi";
		internal static string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
		internal static string PropertiesNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
		internal static string VTPrefix = "vt";
		internal static string VTNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
		static readonly string OfficeWordNamespace = "http://schemas.microsoft.com/office/word";
		/// <summary>
		/// Font names longer than 31 characters are cut by PrepareFontName; bookmark names longer
		/// than 40 are cut and made unique by PrepareBookmarkName.
		/// </summary>
		const int maxFontNameLength = 31;
		const int maxBookmarkNameLength = 40;
		/// <summary>
		/// Prefixes marked ignorable during one RegisterNamespace pass; they are written as a
		/// single mc:Ignorable attribute and then cleared.
		/// </summary>
		readonly List<string> ignorableNamespaces;
		/// <summary>
		/// Id of the package-level relationship to /word/document.xml; the core and custom
		/// properties relationship ids are built from it, so all three differ only by their prefix.
		/// </summary>
		readonly string documentRelationId;
		readonly NonCryptographicRandom idGenerator;
		/// <summary>
		/// Holds only bookmark names that had to be shortened; names that already fit are never
		/// added, so a cut name is checked for clashes only against other cut names.
		/// </summary>
		readonly HashSet<string> bookmarkNames;
		/// <summary>
		/// The top dictionary of each stack maps relation id to target for the part being written;
		/// the bottom dictionary, pushed in the constructor, belongs to the main document.
		/// </summary>
		readonly Stack<Dictionary<string, string>> imageRelationsTableStack;
		readonly Stack<Dictionary<string, string>> hyperlinkRelationsTableStack;
		/// <summary>
		/// Incremented by each BeginExportHeader or BeginExportFooter; they number part file names
		/// and relation ids, and the End methods read the current value to name the .rels part.
		/// </summary>
		int headerCounter;
		int footerCounter;
		/// <summary>
		/// Relation id to part file name, for example RelHdr1 to header1.xml; entries stay for the
		/// whole export and become document relationships.
		/// </summary>
		readonly Dictionary<string, string> headerRelationsTable;
		readonly Dictionary<string, string> footerRelationsTable;
		/// <summary>
		/// Relation id to header or footer kind, waiting to be written as headerReference or
		/// footerReference elements; emptied by ExportHeaderFooterReferences.
		/// </summary>
		readonly Dictionary<string, HeaderFooterType> headerReferencesTable;
		readonly Dictionary<string, HeaderFooterType> footerReferencesTable;
		readonly OfficePackageBuilder builder;
		/// <summary>
		/// Timestamp given to every package entry this class adds, that is image media and header
		/// or footer relationship parts.
		/// </summary>
		readonly DateTime fileDates;
		internal static string WordProcessingDrawingPrefix {
			get { return "wp"; }
		}
		/// <summary>
		/// Content types registered for the rels and xml extensions by
		/// PopulateUsedContentTypesTable, and used for header and footer .rels parts.
		/// </summary>
		internal static string RelsContentType {
			get { return "application/vnd.openxmlformats-package.relationships+xml"; }
		}
		internal static string XmlContentType {
			get { return "application/xml"; }
		}
		/// <summary>
		/// Each relation stack starts with one table so Peek works before any header or footer
		/// begins. The document relation id is computed only after idGenerator is assigned because
		/// it draws its value from it.
		/// </summary>
		public OpenXmlExportHelper(OfficePackageBuilder builder, IShadingRepository shadingRepository, Office.DocumentModelUnitConverter unitConverter, DateTime fileDates)
			: base(shadingRepository, unitConverter) {
			this.builder = builder;
			this.fileDates = fileDates;
			this.ignorableNamespaces = new List<string>();
			this.idGenerator = CreateIdGenerator();
			this.documentRelationId = CalcDocumentRelationId();
			this.bookmarkNames = new HashSet<string>();
			this.imageRelationsTableStack = new Stack<Dictionary<string, string>>();
			this.imageRelationsTableStack.Push(new Dictionary<string, string>());
			this.hyperlinkRelationsTableStack = new Stack<Dictionary<string, string>>();
			this.hyperlinkRelationsTableStack.Push(new Dictionary<string, string>());
			this.headerRelationsTable = new Dictionary<string, string>();
			this.footerRelationsTable = new Dictionary<string, string>();
			this.headerReferencesTable = new Dictionary<string, HeaderFooterType>();
			this.footerReferencesTable = new Dictionary<string, HeaderFooterType>();
		}
		protected override string WordProcessingNamespace { get { return WordProcessingNamespaceConst; } }
		protected override string WordProcessingPrefix { get { return WordProcessingPrefixConst; } }
		string DocumentRelationId { get { return documentRelationId; } }
		Stack<Dictionary<string, string>> ImageRelationsTableStack { get { return imageRelationsTableStack; } }
		Dictionary<string, string> ImageRelationsTable { get { return imageRelationsTableStack.Peek(); } }
		Stack<Dictionary<string, string>> HyperlinkRelationsTableStack { get { return hyperlinkRelationsTableStack; } }
		Dictionary<string, string> HyperlinkRelationsTable { get { return hyperlinkRelationsTableStack.Peek(); } }
		protected override Lazy<Dictionary<FloatingObjectHorizontalPositionType, WordProcessingMLValue>> HorizontalPositionTypeAttributeTable { get { return WordProcessingMLBaseExporter.OpenXmlHorizontalPositionTypeAttributeTable; } }
		protected override Lazy<Dictionary<FloatingObjectVerticalPositionType, WordProcessingMLValue>> VerticalPositionTypeAttributeTable { get { return WordProcessingMLBaseExporter.OpenXmlVerticalPositionTypeAttributeTable; } }
		protected OfficePackageBuilder Builder { get { return builder; } }
		protected DateTime FileDates { get { return fileDates; } }
		/// <summary>
		/// Seeded from the clock ticks, so the document relation id differs between runs; being
		/// virtual, a subclass can supply a different generator.
		/// </summary>
		protected virtual NonCryptographicRandom CreateIdGenerator() {
			return new NonCryptographicRandom((int)DateTime.Now.Ticks);
		}
		/// <summary>
		/// Formats the next random number as hexadecimal after R; for example a draw of 255 gives
		/// "RFF".
		/// </summary>
		string CalcDocumentRelationId() {
			return String.Format("R{0:X}", idGenerator.Next());
		}
		/// <summary>
		/// Prefixes the document relation id, so "RFF" gives "coreRFF" here and "customRFF" below.
		/// </summary>
		string CalcCorePropertiesDocumentRelationId() {
			return "core" + documentRelationId;
		}
		string CalcCustomPropertiesDocumentRelationId() {
			return "custom" + documentRelationId;
		}
		bool ShouldExportCustomProperties() {
			return false;
		}
		/// <summary>
		/// Writes xmlns attributes onto the element just opened, so it must run right after that
		/// start element and before any child is written. Clearing first drops prefixes left from
		/// an earlier pass, so the final mc:Ignorable lists only this pass's prefixes.
		/// </summary>
		internal void RegisterNamespaces() {
			ClearIgnorableNamespaces();
			RegisterDefaultNamespaces();
			RegisterIgnorableNamespaces();
		}
		void ClearIgnorableNamespaces() {
			ignorableNamespaces.Clear();
		}
		void RegisterDefaultNamespaces() {
			// Of these six declarations only wp14 is marked ignorable.
			RegisterNamespace(WordProcessingPrefix, WordProcessingNamespace, false);
			RegisterNamespace(WpsPrefix, WpsNamespace, false);
			RegisterNamespace(MCPrefix, MCNamespace, false);
			RegisterNamespace(W10MLPrefix, W10MLNamespace, false);
			RegisterNamespace(VMLPrefix, VMLNamespace, false);
			RegisterNamespace(WordProcessingDrawingPrefix14, WordProcessingDrawing14Namespace, true);
		}
		/// <summary>
		/// Writing an attribute with prefix xmlns and the prefix as local name produces a
		/// declaration such as xmlns:w="...".
		/// </summary>
		void RegisterNamespace(string prefix, string ns, bool ignorable) {
			WriteStringAttribute("xmlns", prefix, null, ns);
			if (ignorable)
				ignorableNamespaces.Add(prefix);
		}
		void RegisterIgnorableNamespaces() {
			// With no ignorable prefixes no mc:Ignorable attribute is written; the list is emptied
			// either way.
			if (ignorableNamespaces.Count > 0)
				RegisterIgnorableNamespaces(ignorableNamespaces.ToArray());
			ignorableNamespaces.Clear();
		}
		void RegisterIgnorableNamespaces(params string[] prefixes) {
			// Prefixes are joined with spaces, so {"wp14"} gives mc:Ignorable="wp14"; no namespace
			// is passed, so the mc prefix must already be declared on the element, which
			// RegisterDefaultNamespaces does earlier in the same pass.
			WriteStringAttribute("mc", "Ignorable", null, String.Join(" ", prefixes));
		}
		protected internal override string GetWordProcessingMLValue(WordProcessingMLValue value) {
			return value.OpenXmlValue;
		}
		/// <summary>
		/// Builds the package root relationships: the main document and core properties are always
		/// listed, custom properties only when ShouldExportCustomProperties returns true. The
		/// closing WriteEndElement ends the Relationships element opened by BeginPackageRelations.
		/// </summary>
		protected internal virtual void GeneratePackageRelationsContent() {
			BeginPackageRelations();
			GenerateDocumentPackageRelation();
			GenerateCorePropertiesPackageRelation();
			if (ShouldExportCustomProperties())
				GenerateCustomPropertiesPackageRelation();
			WriteEndElement();
		}
		protected internal void BeginPackageRelations() {
			WriteStartElement("Relationships", PackageRelsNamespace);
		}
		internal void EndPackageRelations() {
			WriteEndElement();
		}
		protected internal void GenerateDocumentPackageRelation() {
			GeneratePackageRelationContent(DocumentRelationId, OfficeDocumentType, "/word/document.xml");
		}
		protected internal void GenerateCorePropertiesPackageRelation() {
			string id = CalcCorePropertiesDocumentRelationId();
			GeneratePackageRelationContent(id, CorePropertiesNamespace, "/docProps/core.xml");
		}
		protected internal void GenerateCustomPropertiesPackageRelation() {
			string id = CalcCustomPropertiesDocumentRelationId();
			GeneratePackageRelationContent(id, CustomPropertiesNamespace, "/docProps/custom.xml");
		}
		#region Serialization Wrappers
		/// <summary>
		/// These wrappers write straight to Writer with an explicit prefix and namespace; each
		/// Start call must be matched by its End call to keep the XML nesting balanced.
		/// </summary>
		protected void WriteWpDrawingStartElement(string tag) {
			Writer.WriteStartElement(WordProcessingDrawingPrefix, tag, WordProcessingDrawingNamespace);
		}
		protected void WriteWpDrawingEndElement() {
			Writer.WriteEndElement();
		}
		protected void WriteADrawingStartElement(string tag) {
			Writer.WriteStartElement(DrawingMLPrefix, tag, DrawingMLNamespace);
		}
		protected void WriteADrawingEndElement() {
			Writer.WriteEndElement();
		}
		protected void WritePicDrawingStartElement(string tag) {
			Writer.WriteStartElement(DrawingMLPicturePrefix, tag, DrawingMLPictureNamespace);
		}
		protected void WritePicDrawingEndElement() {
			Writer.WriteEndElement();
		}
		protected void WriteMcStartElement(string tag) {
			Writer.WriteStartElement(MCPrefix, tag, MCNamespace);
		}
		protected void WriteMcEndElement() {
			Writer.WriteEndElement();
		}
		protected void WriteWp14DrawingStartElement(string tag) {
			Writer.WriteStartElement(WordProcessingDrawingPrefix14, tag, null);
		}
		protected void WriteWp14DrawingEndElement() {
			Writer.WriteEndElement();
		}
		protected void WriteWpsStartElement(string tag) {
			Writer.WriteStartElement(WpsPrefix, tag, WpsNamespace);
		}
		protected void WriteWpsEndElement() {
			Writer.WriteEndElement();
		}
		/// <summary>
		/// Null or empty values produce no element at all; other values pass through EncodeValue
		/// before being written.
		/// </summary>
		protected void WriteCPStringValue(string tag, string value) {
			if (String.IsNullOrEmpty(value))
				return;
			WriteStartElement(CPPrefix, tag, CPNamespace);
			WriteString(EncodeValue(value));
			WriteEndElement();
		}
		protected void WriteDCStringValue(string tag, string value) {
			if (String.IsNullOrEmpty(value))
				return;
			WriteStartElement(DCPrefix, tag, DCNamespace);
			WriteString(EncodeValue(value));
			WriteEndElement();
		}
		/// <summary>
		/// DateTime.MinValue stands for an unset date and writes nothing; any other value is
		/// converted to UTC and written as ISO 8601 with xsi:type dcterms:W3CDTF.
		/// </summary>
		void WriteDcTermsValue(string tag, DateTime value) {
			if (value != DateTime.MinValue) {
				WriteStartElement(DctermsPrefix, tag, DcTermsNamespace);
				WriteStringAttribute(XsiPrefix, "type", XsiNamespace, "dcterms:W3CDTF");
				WriteString(DateTimeUtils.ToDateTimeISO8601(value.ToUniversalTime()));
				WriteEndElement();
			}
		}
		/// <summary>
		/// The value is written exactly as given, so callers must encode or format it first.
		/// </summary>
		void WriteVariantValue(string tag, string value) {
			WriteStartElement(VTPrefix, tag, VTNamespace);
			WriteString(value);
			WriteEndElement();
		}
		void GeneratePackageRelationContent(string id, string type, string target) {
			WriteStartElement("Relationship");
			WriteStringAttribute("Id", id);
			WriteStringAttribute("Type", type);
			WriteStringAttribute("Target", target);
			WriteEndElement();
		}
		/// <summary>
		/// Targets starting with # point inside the document and get no TargetMode; every other
		/// target is marked External, so "#top" stays internal while a web address does not.
		/// </summary>
		void GenerateHyperlinkRelationContent(string id, string type, string target) {
			WriteStartElement("Relationship");
			WriteStringAttribute("Id", id);
			WriteStringAttribute("Type", type);
			WriteStringAttribute("Target", target);
			if (!target.StartsWith('#'))
				WriteStringAttribute("TargetMode", "External");
			WriteEndElement();
		}
		#endregion
		/// <summary>
		/// Open XML boolean attributes are written as 1 and 0 instead of true and false.
		/// </summary>
		protected internal override string ConvertBoolToString(bool value) {
			return value ? "1" : "0";
		}
		#region ModelUnits to OpenXmlUnits conversion
		/// <summary>
		/// Goes through whole twips first, so any model-unit precision finer than one twip is lost
		/// before scaling.
		/// </summary>
		protected int ModelUnitsToEMU(int modelUnits) {
			int twips = UnitConverter.ModelUnitsToTwips(modelUnits);
			// One twip is 1/1440 inch and one EMU is 1/914400 inch, so one twip is 635 EMU; 91440
			// / 144 is the same ratio. For example, 1440 twips gives 1440 * 91440 / 144 = 914400
			// EMU. The product is computed in long before dividing, so large twips values do not
			// overflow.
			return (int)((long)twips * 91440 / 144);
		}
		#endregion
		/// <summary>
		/// Only truncates, with no uniqueness check: a 35-character name keeps its first 31
		/// characters.
		/// </summary>
		public override string PrepareFontName(string name) {
			if (name.Length > maxFontNameLength)
				return name.Substring(0, maxFontNameLength);
			else
				return name;
		}
		/// <summary>
		/// Falls back to png when the format has no known extension.
		/// </summary>
		string GetImageExtension(oi.OfficeImageFormat format) {
			string extension = oi.OfficeImage.GetExtension(format);
			if (String.IsNullOrEmpty(extension))
				extension = "png";
			return extension;
		}
		/// <summary>
		/// The content type follows the image's raw format, with the PNG content type as fallback;
		/// fileName is the backslash-separated entry name from GetImageFileName.
		/// </summary>
		void AddPackageImage(string fileName, oi.OfficeImage image) {
			byte[] imageBytes = GetImageBytes(image);
			string contentType = oi.OfficeImage.GetContentType(image.RawFormat);
			if (string.IsNullOrEmpty(contentType)) {
				contentType = oi.OfficeImage.GetContentType(oi.OfficeImageFormat.Png);
			}
			Builder.Package.Add(fileName, contentType, FileDates, imageBytes);
		}
		byte[] GetImageBytes(oi.OfficeImage image) {
			return image.GetImageBytesSafe(image.RawFormat);
		}
		/// <summary>
		/// Writes w:docDefaults holding rPrDefault and then pPrDefault; the finally blocks close
		/// each element even if an inner export throws, so the writer's nesting stays balanced.
		/// </summary>
		protected internal override void ExportDocumentDefaults(ICharacterProperties defaultCharacterProperties, IParagraphProperties defaultParagraphProperties) {
			WriteWpStartElement("docDefaults");
			try {
				ExportDocumentCharacterDefaults(defaultCharacterProperties);
				ExportDocumentParagraphDefaults(defaultParagraphProperties);
			}
			finally {
				WriteWpEndElement();
			}
		}
		void ExportDocumentCharacterDefaults(ICharacterProperties defaultCharacterProperties) {
			WriteWpStartElement("rPrDefault");
			try {
				ExportCharacterProperties(defaultCharacterProperties, -1, true);
			}
			finally {
				WriteWpEndElement();
			}
		}
		void ExportDocumentParagraphDefaults(IParagraphProperties defaultParagraphProperties) {
			WriteWpStartElement("pPrDefault");
			try {
				WriteWpStartElement("pPr");
				try {
					// Document defaults carry no list, tab stops or frame, so neutral values are
					// passed to the shared paragraph-property writer.
					NumberingListIndex noListIndex = NumberingListIndex.ListIndexNotSetted;
					const int noIndex = 0;
					const IEnumerable<ITabStop> noTabStops = null;
					const bool noDefaultListProperties = true;
					const IParagraphFrameProperties noFrameProperties = null;
					ExportParagraphPropertiesCore(defaultParagraphProperties, noFrameProperties, noListIndex, noIndex, noTabStops, noDefaultListProperties);
				}
				finally {
					WriteWpEndElement();
				}
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// The element name is chosen from the WordProcessingMLValue pair by
		/// GetWordProcessingMLValue, which in this class picks the Open XML name "settings".
		/// </summary>
		internal void ExportSettings(IDocumentSettings settings, ICompatibilitySettings compatibilitySettings) {
			WordProcessingMLValue documentSettingsValue = new WordProcessingMLValue("settings", "docPr");
			WriteWpStartElement(GetWordProcessingMLValue(documentSettingsValue));
			try {
				ExportSettingsCore(settings, compatibilitySettings);
			}
			finally {
				WriteWpEndElement();
			}
		}
		void ExportSettingsCore(IDocumentSettings settings, ICompatibilitySettings compatibilitySettings) {
			// removePersonalInformation is written only when set, while the other flags are
			// written whether true or false; the default tab width is converted from model units
			// to twips.
			if (settings.RemovePersonalInformation)
				WriteWpBoolValue("removePersonalInformation", settings.RemovePersonalInformation);
			WriteWpBoolValue("displayBackgroundShape", settings.DisplayBackgroundShape);
			WriteWpIntValue("defaultTabStop", UnitConverter.ModelUnitsToTwips(settings.DefaultTabWidth));
			WriteWpBoolValue("autoHyphenation", settings.HyphenateDocument);
			WriteWpBoolValue("evenAndOddHeaders", settings.DifferentOddAndEvenPages);
			ExportCompatibilitySettings(compatibilitySettings);
			ExportColorSchemeMapping();
		}
		void ExportCompatibilitySettings(ICompatibilitySettings compatibilitySettings) {
			WriteWpStartElement("compat");
			try {
				// doNotExpandShiftReturn is an empty flag element whose presence alone means true.
				if (compatibilitySettings.DontJustifyLinesEndingInSoftLineBreak)
					WriteWpEmptyElement("doNotExpandShiftReturn");
				// compatibilityMode is written only for a nonzero mode, as a compatSetting whose
				// w:val attribute carries the numeric mode.
				ExportCompatibilitySetting("compatibilityMode", () => WriteWpIntAttribute("val", (int)compatibilitySettings.CompatibilityMode),
					() => (int)compatibilitySettings.CompatibilityMode != 0);
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// shouldExport is checked before anything is written, so when it returns false not even
		/// the compatSetting wrapper appears.
		/// </summary>
		void ExportCompatibilitySetting(string name, Action action, Func<bool> shouldExport) {
			if (!shouldExport())
				return;
			WriteWpStartElement("compatSetting");
			try {
				WriteWpStringAttribute("name", name);
				WriteWpStringAttribute("uri", OfficeWordNamespace);
				action();
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// Document-level relationships: the accumulated image, hyperlink, header and footer
		/// relations, then fixed ids for the styles, numbering and settings parts with relative
		/// targets. It reads tables filled while the body, headers and footers are exported, so it
		/// must run after them.
		/// </summary>
		internal void GenerateDocumentRelationsContent() {
			BeginPackageRelations();
			GenerateDocumentRelations();
			GeneratePackageRelationContent("RelStyle1", OfficeStylesType, "styles.xml");
			GeneratePackageRelationContent("RelNum1", OfficeNumberingType, "numbering.xml");
			GeneratePackageRelationContent("RelSettings1", OfficeDocumentSettings, "settings.xml");
			EndPackageRelations();
		}
		void GenerateDocumentRelations() {
			// Reads the top image and hyperlink tables, which must be the main document's, so
			// every table pushed for a header or footer has to be popped by now.
			GenerateFileRelationsCore(ImageRelationsTable, RelsImage);
			GenerateHyperlinkRelationsCore(HyperlinkRelationsTable, OfficeHyperlinkType);
			GenerateFileRelationsCore(headerRelationsTable, RelsHeader);
			GenerateFileRelationsCore(footerRelationsTable, RelsFooter);
		}
		/// <summary>
		/// Order of the written relations follows the dictionary's key enumeration.
		/// </summary>
		void GenerateFileRelationsCore(Dictionary<string, string> relationTable, string relationType) {
			foreach (string relationId in relationTable.Keys) {
				string target = relationTable[relationId];
				GeneratePackageRelationContent(relationId, relationType, target);
			}
		}
		void GenerateHyperlinkRelationsCore(Dictionary<string, string> relationTable, string relationType) {
			foreach (string relationId in relationTable.Keys)
				GenerateHyperlinkRelationContent(relationId, relationType, relationTable[relationId]);
		}
		/// <summary>
		/// Resets the extension-to-content-type map to rels and xml; ExportImageRelation adds image
		/// extensions later, so calling this after images were exported would lose those entries.
		/// </summary>
		internal void PopulateUsedContentTypesTable() {
			Builder.UsedContentTypes.Clear();
			Builder.UsedContentTypes.Add("rels", RelsContentType);
			Builder.UsedContentTypes.Add("xml", XmlContentType);
		}
		/// <summary>
		/// Clears the overrides and adds the four fixed parts; header, footer and property parts
		/// add their own overrides through RegisterContentTypeOverride, so calling this afterwards
		/// would drop them.
		/// </summary>
		internal void PopulateOverriddenContentTypesTable() {
			Dictionary<string, string> overriddenContentTypes = Builder.OverriddenContentTypes;
			overriddenContentTypes.Clear();
			overriddenContentTypes.Add("/word/document.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
			overriddenContentTypes.Add("/word/numbering.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.numbering+xml");
			overriddenContentTypes.Add("/word/styles.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.styles+xml");
			overriddenContentTypes.Add("/word/settings.xml", "application/vnd.openxmlformats-officedocument.wordprocessingml.settings+xml");
		}
		internal void GenerateContentTypesContent() {
			Builder.GenerateContentTypesContent(Writer);
		}
		/// <summary>
		/// The id is written as given, while the name goes through PrepareBookmarkName so long
		/// names are shortened.
		/// </summary>
		internal void ExportBookmarkStart(string bookmarkName, int bookmarkId) {
			WriteWpStartElement("bookmarkStart");
			try {
				WriteWpStringAttribute("id", bookmarkId.ToString());
				WriteWpStringAttribute("name", PrepareBookmarkName(bookmarkName));
			}
			finally {
				WriteWpEndElement();
			}
		}
		internal void ExportBookmarkEnd(int bookmarkId) {
			WriteWpStartElement("bookmarkEnd");
			try {
				WriteWpStringAttribute("id", bookmarkId.ToString());
			}
			finally {
				WriteWpEndElement();
			}
		}
		string PrepareBookmarkName(string name) {
			if (name.Length > maxBookmarkNameLength)
				return CutNameToPermittedLength(name, bookmarkNames, maxBookmarkNameLength);
			else
				return name;
		}
		/// <summary>
		/// Truncates to maxLength, then while the result is taken replaces its tail with a counter
		/// starting at 2. With maxLength 40, a taken cut name becomes its first 39 characters plus
		/// "2", then plus "3"; at i = 10 it becomes the first 38 characters plus "10". The chosen
		/// name is added to the set so later cuts avoid it.
		/// </summary>
		string CutNameToPermittedLength(string name, HashSet<string> namesHashSet, int maxLength) {
			name = name.Substring(0, maxLength);
			int i = 2;
			while (namesHashSet.Contains(name)) {
				name = name.Substring(0, maxLength - (i.ToString()).Length) + (i.ToString());
				i++;
			}
			namesHashSet.Add(name);
			return name;
		}
		/// <summary>
		/// Pushes a fresh image table so images inside this header get their own relations. The
		/// third header, for example, gives header3.xml, path word\header3.xml, content-type
		/// override /word/header3.xml and relation RelHdr3 to header3.xml; the counter only grows,
		/// so the dictionary adds do not meet a duplicate id.
		/// </summary>
		internal void BeginExportHeader(HeaderFooterType type, out string headerPath) {
			ImageRelationsTableStack.Push(new Dictionary<string, string>());
			headerCounter++;
			string headerFileName = String.Format("header{0}.xml", headerCounter);
			headerPath = "word\\" + headerFileName;
			RegisterContentTypeOverride("/word/" + headerFileName, "application/vnd.openxmlformats-officedocument.wordprocessingml.header+xml");
			string relationId = GenerateHeaderRelationId();
			headerRelationsTable.Add(relationId, headerFileName);
			headerReferencesTable.Add(relationId, type);
		}
		/// <summary>
		/// Uses the current headerCounter to name the .rels part, so it must be called before the
		/// next BeginExportHeader.
		/// </summary>
		internal void EndExportHeader() {
			string itemName = String.Format("word\\_rels\\header{0}.xml.rels", headerCounter);
			EndExportHeaderFooter(itemName);
		}
		internal void EndExportFooter() {
			string itemName = String.Format("word\\_rels\\footer{0}.xml.rels", footerCounter);
			EndExportHeaderFooter(itemName);
		}
		/// <summary>
		/// Closes the hdr or ftr element opened by ExportHeaderStart or ExportFooterStart, writes a
		/// .rels part only when the part has image or hyperlink relations, then pops the image
		/// table pushed by the matching Begin call.
		/// </summary>
		void EndExportHeaderFooter(string relsFileName) {
			WriteWpEndElement();
			if (ImageRelationsTable.Count > 0 || HyperlinkRelationsTable.Count > 0)
				GenerateHeaderFooterRelationsContent(relsFileName);
			ImageRelationsTableStack.Pop();
		}
		/// <summary>
		/// Same steps as BeginExportHeader with footer names: the second footer gives footer2.xml
		/// and relation RelFtr2.
		/// </summary>
		internal void BeginExportFooter(HeaderFooterType type, out string footerPath) {
			ImageRelationsTableStack.Push(new Dictionary<string, string>());
			footerCounter++;
			string footerFileName = String.Format("footer{0}.xml", footerCounter);
			footerPath = "word\\" + footerFileName;
			RegisterContentTypeOverride("/word/" + footerFileName, "application/vnd.openxmlformats-officedocument.wordprocessingml.footer+xml");
			string relationId = GenerateFooterRelationId();
			footerRelationsTable.Add(relationId, footerFileName);
			footerReferencesTable.Add(relationId, type);
		}
		/// <summary>
		/// Writes the Relationships XML into its own compressed stream by swapping Writer to the
		/// stream's writer, so the shared Write helpers target it, then restoring the main writer.
		/// It runs before the image table is popped, so it sees this part's relations.
		/// </summary>
		void GenerateHeaderFooterRelationsContent(string fileName) {
			Action<XmlWriter> writerAction = (writer) => {
				XmlWriter tempWriter = Writer;
				Writer = writer;
				WriteStartElement("Relationships", PackageRelsNamespace);
				GenerateFileRelationsCore(ImageRelationsTable, RelsImage);
				GenerateHyperlinkRelationsCore(HyperlinkRelationsTable, OfficeHyperlinkType);
				WriteEndElement();
				Writer = tempWriter;
			};
			CompressedStream compressedStream = XmlBasedExporterUtils.Instance.CreateCompressedXmlContent(writerAction, XmlBasedExporterUtils.Instance.CreateDefaultXmlWriterSettings());
			Builder.Package.AddCompressed(fileName, RelsContentType, FileDates, compressedStream);
		}
		/// <summary>
		/// Opens w:hdr and declares the namespaces on it; RegisterNamespaces must follow the start
		/// element directly because it writes attributes.
		/// </summary>
		internal void ExportHeaderStart() {
			WriteWpStartElement("hdr");
			RegisterNamespaces();
		}
		internal void ExportFooterStart() {
			WriteWpStartElement("ftr");
			RegisterNamespaces();
		}
		void RegisterContentTypeOverride(string partName, string contentType) {
			Builder.OverriddenContentTypes.Add(partName, contentType);
		}
		string GenerateHeaderRelationId() {
			return String.Format("RelHdr{0}", headerCounter);
		}
		string GenerateFooterRelationId() {
			return String.Format("RelFtr{0}", footerCounter);
		}
		/// <summary>
		/// Writes w:type from the header kind and r:id pointing at the relation added by
		/// BeginExportHeader.
		/// </summary>
		void ExportHeaderReference(HeaderFooterType headerType, string headerRelationId) {
			string headerTypeType = ConvertHeaderFooterType(headerType);
			WriteWpStartElement("headerReference");
			try {
				WriteWpStringAttribute("type", headerTypeType);
				WriteStringAttribute(RelsPrefix, "id", RelsNamespace, headerRelationId);
			}
			finally {
				WriteWpEndElement();
			}
		}
		void ExportFooterReference(HeaderFooterType footerType, string footerRelationId) {
			string footerTypeType = ConvertHeaderFooterType(footerType);
			WriteWpStartElement("footerReference");
			try {
				WriteWpStringAttribute("type", footerTypeType);
				WriteStringAttribute(RelsPrefix, "id", RelsNamespace, footerRelationId);
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// Writes every pending reference, headers first and then footers, then empties both tables
		/// so the next call only sees headers and footers begun after this one.
		/// </summary>
		internal void ExportHeaderFooterReferences() {
			foreach (var headerPair in headerReferencesTable)
				ExportHeaderReference(headerPair.Value, headerPair.Key);
			foreach (var footerPair in footerReferencesTable)
				ExportFooterReference(footerPair.Value, footerPair.Key);
			headerReferencesTable.Clear();
			footerReferencesTable.Clear();
		}
		/// <summary>
		/// Registers the image relation in the current part and, only the first time that relation
		/// id is seen there, adds the image bytes to the package under media.
		/// </summary>
		public void ExportImageData(oi.OfficeImage image, int id) {
			Action<string, string> exportImageData = (imageId, extension) => AddPackageImage(GetImageFileName(imageId, extension), image);
			ExportImageRelation(image.RawFormat, id, exportImageData);
		}
		/// <summary>
		/// Registers the relation and the extension's content type without adding any image bytes
		/// to the package.
		/// </summary>
		public void ExportImageRelation(oi.OfficeImageFormat imageFormat, int id) {
			ExportImageRelation(imageFormat, id, null);
		}
		/// <summary>
		/// Runs once per relation id in the current table: resolves the extension with png
		/// fallback, registers its content type the first time the extension is used, runs the
		/// optional callback, and records the target /media/id.ext. A repeat in the same part does
		/// nothing, but inside a newly pushed header or footer table the same id is registered
		/// again and the callback runs again.
		/// </summary>
		void ExportImageRelation(oi.OfficeImageFormat imageFormat, int id, Action<string, string> exportImageData) {
			string imageId = GenerateImageId(id);
			string imageRelationId = GenerateImageRelationId(imageId);
			if (!ImageRelationsTable.ContainsKey(imageRelationId)) {
				string extension = GetImageExtension(imageFormat);
				string contentType;
				if (!Builder.UsedContentTypes.TryGetValue(extension, out contentType)) {
					contentType = oi.OfficeImage.GetContentType(imageFormat);
					if (string.IsNullOrEmpty(contentType)) {
						contentType = oi.OfficeImage.GetContentType(oi.OfficeImageFormat.Png);
					}
					Builder.UsedContentTypes.Add(extension, contentType);
				}
				if (exportImageData != null)
					exportImageData(imageId, extension);
				string sourceImagePath = GetImagePath(imageId, extension);
				ImageRelationsTable.Add(imageRelationId, sourceImagePath);
			}
		}
		/// <summary>
		/// The package entry name uses backslashes while the relation target is a rooted
		/// forward-slash path; both must name the same file.
		/// </summary>
		string GetImageFileName(string imageId, string extension) {
			return "media" + "\\" + imageId + "." + extension;
		}
		string GetImagePath(string imageId, string extension) {
			return "/media" + "/" + imageId + "." + extension;
		}
		/// <summary>
		/// No background element is written when the color has neither an RGB value nor a theme
		/// color.
		/// </summary>
		internal void ExportDocumentBackground(int pageBackColorIndex) {
			ColorModelInfo colorInfo = ShadingRepository.GetColorInfo(pageBackColorIndex);
			if (colorInfo.Rgb == DXColor.Empty && colorInfo.Theme == ThemeColorIndex.None)
				return;
			WriteWpStartElement("background");
			try {
				ExportColorInfo(colorInfo, "color", false);
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// Registers the core.xml override, opens cp:coreProperties and declares dc, dcterms,
		/// dcmitype and xsi on it. Empty strings and MinValue dates are skipped by the writers,
		/// revision is written only when positive, and the root element is left open for the caller
		/// to close.
		/// </summary>
		public void ExportDocumentProperties(IDocumentProperties properties) {
			RegisterContentTypeOverride("/docProps/core.xml", "application/vnd.openxmlformats-package.core-properties+xml");
			WriteStartElement(CPPrefix, "coreProperties", CPNamespace);
			RegisterNamespace(DCPrefix, DCNamespace, false);
			RegisterNamespace(DctermsPrefix, DcTermsNamespace, false);
			RegisterNamespace(DcmiTypePrefix, DcmiTypeNamespace, false);
			RegisterNamespace(XsiPrefix, XsiNamespace, false);
			WriteCPStringValue("category", properties.Category);
			WriteCPStringValue("contentStatus", properties.ContentStatus);
			WriteCPStringValue("contentType", properties.ContentType);
			WriteDCStringValue("creator", properties.Creator);
			WriteDcTermsValue("created", properties.Created);
			WriteDCStringValue("description", properties.Description);
			WriteDCStringValue("identifier", properties.Identifier);
			WriteCPStringValue("keywords", properties.Keywords);
			WriteDCStringValue("language", properties.Language);
			WriteCPStringValue("lastModifiedBy", properties.LastModifiedBy);
			// Unlike created and modified, lastPrinted is written as a plain cp string in UTC ISO
			// 8601 with no xsi:type.
			if (properties.LastPrinted != DateTime.MinValue)
				WriteCPStringValue("lastPrinted", DateTimeUtils.ToDateTimeISO8601(properties.LastPrinted.ToUniversalTime()));
			WriteDcTermsValue("modified", properties.Modified);
			if (properties.Revision > 0)
				WriteCPStringValue("revision", properties.Revision.ToString());
			WriteDCStringValue("subject", properties.Subject);
			WriteDCStringValue("title", properties.Title);
			WriteCPStringValue("version", properties.Version);
		}
		/// <summary>
		/// The pid counter starts at 2 and advances for every name, including names skipped for
		/// having neither value nor link target, so pid values can have gaps.
		/// </summary>
		public void ExportDocumentCustomProperties(IDocumentCustomProperties properties) {
			RegisterContentTypeOverride("/docProps/custom.xml", "application/vnd.openxmlformats-officedocument.custom-properties+xml");
			WriteStartElement("Properties", PropertiesNamespace);
			RegisterNamespace(VTPrefix, VTNamespace, false);
			int i = 2; 
			foreach (string name in properties.Names) {
				WriteDocumentCustomProperty(name, i, properties[name]);
				i++;
			}
			WriteEndElement(); 
		}
		/// <summary>
		/// Maps CLR types to vt elements: int to i4, double to r8, decimal, bool as true or false,
		/// DateTime as UTC ISO 8601 filetime, and string to encoded lpwstr. Numbers use the
		/// invariant culture, so 1.5 is written as "1.5" in any locale. A linked property whose
		/// value matches none of these types gets an empty lpwstr.
		/// </summary>
		void WriteDocumentCustomProperty(string name, int index, IDocumentCustomProperty property) {
			if (property.Value == null && property.LinkTarget == null)
				return;
			WriteStartElement("property", PropertiesNamespace);
			try {
				WriteStringAttribute("fmtid", CustomProperties.validFormatId);
				WriteIntAttribute("pid", index);
				WriteStringAttribute("name", EncodeValue(name));
				if (!String.IsNullOrEmpty(property.LinkTarget))
					WriteStringAttribute("linkTarget", property.LinkTarget);
				if (property.Value is int)
					WriteVariantValue("i4", ((int)property.Value).ToString(CultureInfo.InvariantCulture));
				else if (property.Value is double)
					WriteVariantValue("r8", ((double)property.Value).ToString(CultureInfo.InvariantCulture));
				else if (property.Value is decimal)
					WriteVariantValue("decimal", ((decimal)property.Value).ToString(CultureInfo.InvariantCulture));
				else if (property.Value is bool)
					WriteVariantValue("bool", ((bool)property.Value) ? "true" : "false");
				else if (property.Value is DateTime)
					WriteVariantValue("filetime", DateTimeUtils.ToDateTimeISO8601(((DateTime)property.Value).ToUniversalTime()));
				else if (property.Value is string)
					WriteVariantValue("lpwstr", EncodeValue((string)property.Value));
				else if (property.LinkTarget != null) {
					WriteStartElement(VTPrefix, "lpwstr", VTNamespace);
					WriteEndElement();
				}
			}
			finally {
				WriteEndElement();
			}
		}
		#region Numbering List
		/// <summary>
		/// nsid and tmpl are left-padded with zeros to eight hexadecimal digits. Levels are written
		/// when the list defines a numbering style or references none: a definition id 3 gives
		/// tmpl, styleLink and levels; only a reference id 5 gives tmpl and numStyleLink without
		/// levels; neither gives levels alone.
		/// </summary>
		protected override void ExportAbstractNumberingList(IAbstractNumberingList list) {
			WriteWpStartElement("abstractNum");
			try {
				WriteWpIntAttribute("abstractNumId", list.Id.ToInt());
				WriteWpStringValue("nsid", ConvertToHexString(list.Nsid).PadLeft(8, '0'));
				WriteWpStringValue("multiLevelType", ConvertNumberingListType(GetListType(list)));
				int styleId = list.StyleDefinition != null ? list.StyleDefinition.Id : -1;
				int styleReferenceId = list.StyleReference != null ? list.StyleReference.Id : -1;
				bool exportLevels = styleId >= 0 || styleReferenceId < 0;
				if (styleId >= 0) {
					WriteWpStringValue("tmpl", ConvertToHexString(list.TemplateCode).PadLeft(8, '0'));
					WriteWpStringValue("styleLink", GetNumberingStyleId(styleId));
				}
				else if (styleReferenceId >= 0) {
					WriteWpStringValue("tmpl", ConvertToHexString(list.TemplateCode).PadLeft(8, '0'));
					string styleRefIdString = GetNumberingStyleId(styleReferenceId);
					WriteWpStringValue("numStyleLink", styleRefIdString);
				}
				if (exportLevels)
					ExportLevels(list.Levels);
			}
			finally {
				WriteWpEndElement();
			}
		}
		/// <summary>
		/// numId is mapped through GetNumberingListIndexForExport, abstractNumId is taken from the
		/// linked abstract list, and the list's own levels follow.
		/// </summary>
		protected override void ExportNumberingList(INumberingList list) {
			WriteWpStartElement("num");
			try {
				WriteWpIntAttribute("numId", GetNumberingListIndexForExport(list.Id));
				WriteWpIntValue("abstractNumId", list.AbstractNumberingList.Id.ToInt());
				ExportLevels(list.Levels);
			}
			finally {
				WriteWpEndElement();
			}
		}
		public override void ExportNumberFormatValue(NumberingFormat format) {
			WriteWpStringValue("numFmt", ConvertNumberFormat(format));
		}
		/// <summary>
		/// ilvl is left out for level 0; numId is written, mapped for export, for real list ids and
		/// for the no-list marker, while any other id writes no numId inside numPr.
		/// </summary>
		protected override void ExportParagraphNumberingCore(NumberingListIndex numberingListId, int listLevelIndex) {
			WriteWpStartElement("numPr");
			try {
				if (listLevelIndex > 0)
					WriteWpIntValue("ilvl", listLevelIndex);
				if (numberingListId >= NumberingListIndex.MinValue || numberingListId == NumberingListIndex.NoNumberingList)
					WriteWpIntValue("numId", GetNumberingListIndexForExport(numberingListId));
			}
			finally {
				WriteWpEndElement();
			}
		}
		#endregion
	}
}
