/*
 * Reads a WordprocessingML paragraph-properties element into an IParagraphProperties and a
 * TabFormattingInfo that the caller supplies. A static table maps each child element name to a
 * static handler. Because the handlers are static, they find the owning instance by peeking at the
 * importer's current destination, then pass the right target object to a specialised child
 * destination. Changes to the properties are wrapped in BeginUpdate and EndUpdate between the
 * element's open and close. Subclasses supply the numbering values and may replace how run
 * properties and frame properties are read.
 */
namespace CYMENEX.IxriVik.Import.OpenXml {
	using CYMENEX.Office.XmlUtils;
	using System.Xml;
	using CYMENEX.IxriVik.Model;
	using CYMENEX.Office;
	using CYMENEX.Utils;

	#region ParagraphPropertiesBaseDestination (abstract class)
	/// <summary>
	/// Base for destinations that fill paragraph formatting; the concrete subclass decides where
	/// NumberingId and ListLevelIndex are stored.
	/// </summary>
	public abstract class ParagraphPropertiesBaseDestination : ElementDestination {
		#region Fields
		/// <summary>
		/// Target for every child handler except tabs; it is set once in the constructor and is
		/// never null.
		/// </summary>
		readonly CYMENEX.IxriVik.Model.IParagraphProperties paragraphProperties;
		readonly CYMENEX.IxriVik.Model.TabFormattingInfo tabs;
		#endregion
		#region HandlerTable
		/// <summary>
		/// Built once per type and shared by all instances, so handlers cannot hold instance state
		/// and must go through GetThis.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		protected static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable handlerTable = new ElementHandlerTable();
			handlerTable.Add("rPr", new ElementHandler(OnRunProperties));
			handlerTable.Add("spacing", new ElementHandler(OnSpacing));
			handlerTable.Add("ind", new ElementHandler(OnIndents));
			handlerTable.Add("suppressAutoHyphens", new ElementHandler(OnSuppressHyphenation));
			handlerTable.Add("suppressLineNumbers", new ElementHandler(OnSuppressLineNumbers));
			// The spellings suppressLineNumbers and supressLineNumbers both lead to the same
			// handler.
			handlerTable.Add("supressLineNumbers", new ElementHandler(OnSuppressLineNumbers));
			handlerTable.Add("contextualSpacing", new ElementHandler(OnContextualSpacing));
			handlerTable.Add("bidi", new ElementHandler(OnRightToLeft));
			handlerTable.Add("pageBreakBefore", new ElementHandler(OnPageBreakBefore));
			handlerTable.Add("keepNext", new ElementHandler(OnKeepWithNext));
			handlerTable.Add("keepLines", new ElementHandler(OnKeepLinesTogether));
			handlerTable.Add("widowControl", new ElementHandler(OnWidowOrphanControl));
			handlerTable.Add("jc", new ElementHandler(OnAlignment));
			handlerTable.Add("tabs", new ElementHandler(OnTabs));
			handlerTable.Add("outlineLvl", new ElementHandler(OnOutlineLevel));
			handlerTable.Add("shd", new ElementHandler(OnShading));
			handlerTable.Add("framePr", new ElementHandler(OnFrameProperties));
			handlerTable.Add("pBdr", new ElementHandler(OnParagraphBorders));
			return handlerTable;
		}
		#endregion
		#region GetThis
		/// <summary>
		/// Handlers run while this destination is on top of the importer's stack, so the peeked
		/// destination is the instance whose element is being parsed. The cast fails if the
		/// importer is not a DestinationBasedImporter or the top destination is of another type.
		/// </summary>
		static ParagraphPropertiesBaseDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (ParagraphPropertiesBaseDestination)((DestinationBasedImporter)importer).PeekDestination();
		}
		static CYMENEX.IxriVik.Model.IParagraphProperties GetParagraphProperties(WordProcessingMLBaseImporter importer) { return GetThis(importer).paragraphProperties; }
		static CYMENEX.IxriVik.Model.TabFormattingInfo GetTabs(WordProcessingMLBaseImporter importer) { return GetThis(importer).tabs; }
		#endregion
		#region On...
		/// <summary>
		/// Goes through the virtual factory so a subclass can change how paragraph-mark run
		/// properties are read.
		/// </summary>
		static CYMENEX.Office.Destination OnRunProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return GetThis(importer).CreateRunPropertiesDestination(importer);
		}
		static CYMENEX.Office.Destination OnSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ParagraphSpacingDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnIndents(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ParagraphIndentsDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnSuppressHyphenation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SuppressHyphenationDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnSuppressLineNumbers(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SuppressLineNumbersDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnContextualSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ContextualSpacingDestination(importer, GetParagraphProperties(importer));
		}
		protected static CYMENEX.Office.Destination OnRightToLeft(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ParagraphRightToLeftDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnPageBreakBefore(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new PageBreakBeforeDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnKeepWithNext(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new KeepWithNextDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnKeepLinesTogether(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new KeepLinesTogetherDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnWidowOrphanControl(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new WidowOrphanControlDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnAlignment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ParagraphAlignmentDestination(importer, GetParagraphProperties(importer));
		}
		/// <summary>
		/// Tab stops go to the separate tabs object rather than to the paragraph properties.
		/// </summary>
		static CYMENEX.Office.Destination OnTabs(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TabsDestination(importer, GetTabs(importer));
		}
		static CYMENEX.Office.Destination OnOutlineLevel(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new OutlineLevelDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnBackground(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ParagraphBackgroundDestination(importer, GetParagraphProperties(importer));
		}
		/// <summary>
		/// Calls the virtual factory; the default writes into the importer position's frame
		/// formatting, not into paragraphProperties.
		/// </summary>
		static CYMENEX.Office.Destination OnFrameProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return GetThis(importer).CreateFramePropertiesDestination(importer);
		}
		/// <summary>
		/// When the document model does not allow paragraph borders, a pBdr element is given to an
		/// EmptyDestination, so its borders are not applied.
		/// </summary>
		static CYMENEX.Office.Destination OnParagraphBorders(WordProcessingMLBaseImporter importer, XmlReader reader) {
			if (!importer.DocumentModel.DocumentCapabilities.ParagraphBordersAllowed)
				return new EmptyDestination(importer);
			return new ParagraphBordersDestination(importer, GetParagraphProperties(importer));
		}
		static CYMENEX.Office.Destination OnShading(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new ShadingDestination(importer, GetParagraphProperties(importer));
		}
		#endregion
		#region Constructors
		/// <summary>
		/// Both targets are checked with Guard, so null for either one is rejected at construction.
		/// </summary>
		protected ParagraphPropertiesBaseDestination(WordProcessingMLBaseImporter importer, CYMENEX.IxriVik.Model.IParagraphProperties paragraphProperties, CYMENEX.IxriVik.Model.TabFormattingInfo tabs)
			: base(importer) {
			Guard.ArgumentNotNull(paragraphProperties, "paragraphProperties");
			Guard.ArgumentNotNull(tabs, "tabs");
			this.paragraphProperties = paragraphProperties;
			this.tabs = tabs;
		}
		#endregion
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected internal CYMENEX.IxriVik.Model.IParagraphProperties ParagraphFormatting { get { return paragraphProperties; } }
		protected CYMENEX.IxriVik.Model.TabFormattingInfo Tabs { get { return tabs; } }
		/// <summary>
		/// Abstract so each subclass can keep the list numbering in its own place.
		/// </summary>
		public abstract int NumberingId { get; set; }
		public abstract int ListLevelIndex { get; set; }
		/// <summary>
		/// Opens a batch update after the base has processed the element, so property changes made
		/// by child destinations are grouped until the close.
		/// </summary>
		public override void ProcessElementOpen(System.Xml.XmlReader reader) {
			base.ProcessElementOpen(reader);
			IBatchUpdateable iBatchUpdateable = paragraphProperties as IBatchUpdateable;
			if (iBatchUpdateable != null)
				iBatchUpdateable.BeginUpdate();
		}
		/// <summary>
		/// Ends the batch before the base close runs, matching the BeginUpdate in
		/// ProcessElementOpen; properties that are not IBatchUpdateable are changed directly with
		/// no batching.
		/// </summary>
		public override void ProcessElementClose(System.Xml.XmlReader reader) {
			IBatchUpdateable iBatchUpdateable = paragraphProperties as IBatchUpdateable;
			if (iBatchUpdateable != null)
				iBatchUpdateable.EndUpdate();
			base.ProcessElementClose(reader);
		}
		protected virtual CYMENEX.Office.Destination CreateFramePropertiesDestination(WordProcessingMLBaseImporter importer) {
			return new FramePropertiesDestination(importer, importer.Position.ParagraphFrameFormatting);
		}
		/// <summary>
		/// First resets the paragraph-mark character formatting on the shared Position to the
		/// cache's default item with the UseNone mask. This way only the values in this rPr end up
		/// marked as used, and none are left over from earlier content.
		/// </summary>
		protected virtual CYMENEX.Office.Destination CreateRunPropertiesDestination(WordProcessingMLBaseImporter importer) {
			importer.Position.ParagraphMarkCharacterFormatting.ReplaceInfo(importer.DocumentModel.Cache.CharacterFormattingInfoCache.DefaultItem, new CYMENEX.IxriVik.Model.CharacterFormattingOptions(CYMENEX.IxriVik.Model.CharacterFormattingOptions.Mask.UseNone));
			return new ParagraphMarkRunPropertiesDestination(importer, importer.Position.ParagraphMarkCharacterFormatting);
		}
	}
	#endregion
}
