/*
 * Builds import destinations for tracked-change (revision) elements in WordprocessingML: deleted
 * table rows and cells, merged cells, and property-change revisions for runs, paragraph marks,
 * character styles, paragraphs, paragraph styles, sections, tables, rows and cells. Each
 * destination with child content keeps a static handler table that maps one child element name
 * (rPr, pPr, sectPr, tblPr, trPr or tcPr) to a static handler. That handler finds the active
 * destination through importer.PeekDestination() and opens a nested properties destination aimed
 * at storage that belongs to the revision. Leaf destinations only supply their revision info
 * object. Destinations that collect properties in their own objects copy them into RevisionInfo in
 * ProcessElementClose, after the base close has run.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	/// <summary>
	/// Leaf destination for a deleted table row; its only custom behavior is supplying an
	/// ImportTableRowDeleteRevisionInfo built from the piece table, author and optional date.
	/// </summary>
	public class DeletedTableRowContentDestination : LeafInsertDeleteRevisionDestinationBase<ImportTableRowDeleteRevisionInfo> {
		public DeletedTableRowContentDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableRowDeleteRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		protected override ImportTableRowDeleteRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableRowDeleteRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Leaf destination for a deleted table cell; like the row variant, it only chooses the
	/// revision info type, ImportTableCellDeleteRevisionInfo.
	/// </summary>
	public class DeletedTableCellDestination : LeafInsertDeleteRevisionDestinationBase<ImportTableCellDeleteRevisionInfo> {
		public DeletedTableCellDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableCellDeleteRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		protected override ImportTableCellDeleteRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableCellDeleteRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Run-property change revision for a paragraph mark: the revision is stored on the importer's
	/// position under ParagraphMarkRevisions, and a nested rPr element fills that revision's
	/// properties.
	/// </summary>
	public class ParagraphMarkRunPropertiesChangeDestination : RunRevisionDestinationBase<RunPropertiesChangeRevision> {
		#region Static Members
		/// <summary>
		/// One table is shared by all instances because it is static and read-only; only rPr is
		/// handled, so other child elements get no handler from this table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("rPr", OnRunProperties);
			return result;
		}
		/// <summary>
		/// Reads the revision that SetInputPositionRevision stored on
		/// Position.ParagraphMarkRevisions, so that revision must already be set when rPr opens or
		/// the chained property access fails.
		/// </summary>
		static Destination OnRunProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RevisionParagraphRunPropertiesDestination(importer,
				importer.Position.ParagraphMarkRevisions.PropertiesChangeRevision.Properties.Info);
		}
		#endregion
		public ParagraphMarkRunPropertiesChangeDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override RunPropertiesChangeRevision CreateRevision(string author, DateTime? dateTime) {
			return new RunPropertiesChangeRevision(PieceTable, author, dateTime);
		}
		/// <summary>
		/// Begins a batch update on the revision's properties; EndUpdateRevision closes it, so the
		/// two calls must stay paired.
		/// </summary>
		protected override void BeginUpdateRevision(RunPropertiesChangeRevision revision) {
			revision.Properties.BeginUpdate();
		}
		protected override void EndUpdateRevision(RunPropertiesChangeRevision revision) {
			revision.Properties.EndUpdate();
		}
		/// <summary>
		/// Publishes the new revision on the importer's position, which is where the rPr handler
		/// above looks for it.
		/// </summary>
		protected override void SetInputPositionRevision(RunPropertiesChangeRevision revision) {
			Importer.Position.ParagraphMarkRevisions.PropertiesChangeRevision = revision;
		}
	}
	/// <summary>
	/// Same pattern as the paragraph-mark variant, but the revision lives in Position.RunRevisions
	/// and rPr is parsed by RevisionRunPropertiesDestination instead.
	/// </summary>
	public class RunPropertiesChangeDestination : RunRevisionDestinationBase<RunPropertiesChangeRevision> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("rPr", OnRunProperties);
			return result;
		}
		/// <summary>
		/// Depends on Position.RunRevisions.PropertiesChangeRevision having been assigned through
		/// SetInputPositionRevision before the rPr child is reached.
		/// </summary>
		static Destination OnRunProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new RevisionRunPropertiesDestination(importer, importer.Position.RunRevisions.PropertiesChangeRevision.Properties.Info);
		}
		#endregion
		public RunPropertiesChangeDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Opens a batch update on the revision properties; it must be balanced by
		/// EndUpdateRevision.
		/// </summary>
		protected override void BeginUpdateRevision(RunPropertiesChangeRevision revision) {
			revision.Properties.BeginUpdate();
		}
		protected override void EndUpdateRevision(RunPropertiesChangeRevision revision) {
			revision.Properties.EndUpdate();
		}
		protected override RunPropertiesChangeRevision CreateRevision(string author, DateTime? dateTime) {
			return new RunPropertiesChangeRevision(PieceTable, author, dateTime);
		}
		protected override void SetInputPositionRevision(RunPropertiesChangeRevision revision) {
			Importer.Position.RunRevisions.PropertiesChangeRevision = revision;
		}
	}
	/// <summary>
	/// Format-change revision inside a character style: rPr is read into a scratch
	/// CharacterFormattingBase owned by this destination, then copied into the revision info when
	/// the element closes.
	/// </summary>
	public class CharacterStyleCharacterPropertiesChangeDestination : FormatChangeRevisionDestinationBase<ImportCharacterStyleRunFormatChangeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("rPr", OnRunProperties);
			return result;
		}
		static Destination OnRunProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CharacterStyleRevisionRunPropertiesDestination(importer, GetThis(importer).CharacterFormattingBase);
		}
		/// <summary>
		/// The cast works only while this destination is on top of the importer's stack, which is
		/// the case when one of its own child handlers runs; any other destination type there
		/// throws InvalidCastException.
		/// </summary>
		static CharacterStyleCharacterPropertiesChangeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (CharacterStyleCharacterPropertiesChangeDestination)importer.PeekDestination();
		}
		#endregion
		public CharacterStyleCharacterPropertiesChangeDestination(WordProcessingMLBaseImporter importer, StyleDestination styleDestination)
			: base(importer, styleDestination) {
			// The scratch formatting object is created once per destination, so each revision
			// element starts with fresh formatting.
			CharacterFormattingBase = new CharacterFormattingBase(importer.PieceTable, importer.DocumentModel, 0, 0);
		}
		public CharacterFormattingBase CharacterFormattingBase { get; private set; }
		public int CharacterStyleIndex { get; set; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Runs the base close first, then copies the formatting that the nested rPr destination
		/// collected into RevisionInfo; if no rPr appeared, the freshly constructed formatting is
		/// copied.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			RevisionInfo.CharacterFormatting.CopyFrom(CharacterFormattingBase);
		}
		protected override ImportCharacterStyleRunFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportCharacterStyleRunFormatChangeRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Shared base for paragraph-level property-change revisions: pPr is parsed into this
	/// destination's own paragraph formatting, tab and numbering state, and ProcessElementClose
	/// moves the results into the revision info; subclasses pick the revision info type and the
	/// nested pPr destination.
	/// </summary>
	public abstract class ParagraphPropertiesChangeDestinationBase<T> : FormatChangeRevisionDestinationBase<T>, IParagraphNumberingPropertiesDestination where T : ImportParagraphFormatChangeRevisionInfoBase {
		#region Statics Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("pPr", OnParagraphProperties);
			return result;
		}
		static ParagraphPropertiesChangeDestinationBase<T> GetThis(WordProcessingMLBaseImporter importer) {
			return (ParagraphPropertiesChangeDestinationBase<T>)importer.PeekDestination();
		}
		/// <summary>
		/// Delegates to the subclass's CreateRevisionParagraphPropertiesDestination so each
		/// revision kind can use its own pPr parser.
		/// </summary>
		static Destination OnParagraphProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			ParagraphPropertiesChangeDestinationBase<T> thisDestination = GetThis(importer);
			return thisDestination.CreateRevisionParagraphPropertiesDestination(importer);
		}
		#endregion
		protected ParagraphPropertiesChangeDestinationBase(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<T> paragraphDestination)
			: base(importer, paragraphDestination) {
			// Scratch paragraph formatting and tab info live on the destination rather than on the
			// revision info until the element closes.
			ParagraphFormatting = new ParagraphFormattingBase(importer.PieceTable, importer.DocumentModel, 0, 0);
			TabFormattingInfo = new TabFormattingInfo();
		}
		/// <summary>
		/// NumberingId starts at 0 as an int default; it is resolved to a list only when the
		/// element closes.
		/// </summary>
		public int NumberingId { get; set; }
		public int ListLevelIndex { get; set; }
		public int ParagraphStyleIndex { get; set; }
		public ParagraphFormattingBase ParagraphFormatting { get; private set; }
		public TabFormattingInfo TabFormattingInfo { get; private set; }
		/// <summary>
		/// Unlike the other two holders, frame formatting has a public setter and no initial value,
		/// so it stays null unless something assigns it.
		/// </summary>
		public ParagraphFrameFormattingBase ParagraphFrameFormatting { get; set; }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Order matters: the base close runs first, then formatting, frame reference and tabs are
		/// copied. Numbering is applied only when NumberingId maps to a known list, e.g.
		/// NumberingId 5 found with ListIndex 2 sets NumberingListIndex 2 plus the stored
		/// ListLevelIndex; an unknown id leaves both revision fields untouched.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			RevisionInfo.ParagraphProperties.CopyFrom(ParagraphFormatting);
			// The frame formatting object is assigned by reference, not copied, and may be null.
			RevisionInfo.FrameFormatting = ParagraphFrameFormatting;
			RevisionInfo.TabProperties.CopyFrom(TabFormattingInfo);
			OpenXmlNumberingListInfo listInfo = Importer.StyleManager.FindNumberingListInfoById(NumberingId);
			if (listInfo != null) {
				RevisionInfo.NumberingListIndex = listInfo.ListIndex;
				RevisionInfo.ListLevelIndex = ListLevelIndex;
			}
		}
		/// <summary>
		/// Subclasses return the destination that parses the pPr child of the revision element.
		/// </summary>
		protected abstract Destination CreateRevisionParagraphPropertiesDestination(WordProcessingMLBaseImporter importer);
	}
	/// <summary>
	/// Paragraph property-change revision for a normal paragraph; it also records the paragraph
	/// style index on the revision info.
	/// </summary>
	public class ParagraphPropertiesChangeDestination : ParagraphPropertiesChangeDestinationBase<ImportParagraphFormatChangeRevisionInfo> {
		public ParagraphPropertiesChangeDestination(WordProcessingMLBaseImporter importer, ParagraphDestination paragraphDestination) 
			: base(importer, paragraphDestination) {
		}
		protected override ImportParagraphFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportParagraphFormatChangeRevisionInfo(pieceTable, author, dateTime);
		}
		/// <summary>
		/// Calls the shared close first so all formatting and numbering are in place, then adds
		/// ParagraphStyleIndex, which the base class does not transfer.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			base.ProcessElementClose(reader);
			RevisionInfo.ParagraphStyleIndex = ParagraphStyleIndex;
		}
		/// <summary>
		/// Passes this destination together with its formatting and tab objects to the nested pPr
		/// destination; ProcessElementClose later copies those same objects into the revision info.
		/// </summary>
		protected override Destination CreateRevisionParagraphPropertiesDestination(WordProcessingMLBaseImporter importer) {
			ParagraphPropertiesChangeDestination currentDestination = (ParagraphPropertiesChangeDestination)importer.PeekDestination();
			return new RevisionParagraphPropertiesDestination(importer, currentDestination, currentDestination.ParagraphFormatting, currentDestination.TabFormattingInfo);
		}
	}
	/// <summary>
	/// Paragraph property-change revision inside a paragraph style definition; it does not copy
	/// ParagraphStyleIndex on close, unlike ParagraphPropertiesChangeDestination.
	/// </summary>
	public class ParagraphStyleParagraphPropertiesChangeDestination : ParagraphPropertiesChangeDestinationBase<ImportParagraphStylePropertiesChangeRevisionInfo> {
		public ParagraphStyleParagraphPropertiesChangeDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportParagraphStylePropertiesChangeRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		protected override ImportParagraphStylePropertiesChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportParagraphStylePropertiesChangeRevisionInfo(pieceTable, author, dateTime);
		}
		/// <summary>
		/// Uses the style-specific pPr parser but hands it the same formatting and tab objects that
		/// the base close copies from.
		/// </summary>
		protected override Destination CreateRevisionParagraphPropertiesDestination(WordProcessingMLBaseImporter importer) {
			ParagraphStyleParagraphPropertiesChangeDestination currentDestination = (ParagraphStyleParagraphPropertiesChangeDestination)importer.PeekDestination();
			return new ParagraphStyleRevisionParagraphPropertiesDestination(importer, currentDestination, currentDestination.ParagraphFormatting, currentDestination.TabFormattingInfo);
		}
	}
	/// <summary>
	/// Section property-change revision: the nested sectPr destination writes directly into the
	/// section parts held by RevisionInfo, so nothing needs copying on close.
	/// </summary>
	public class SectionPropertiesChangeDestination : FormatChangeRevisionDestinationBase<ImportSectionFormatChangeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("sectPr", OnSectionPropertiesChange);
			return result;
		}
		/// <summary>
		/// Each section part is taken from the active destination's RevisionInfo, so the revision
		/// info must exist before sectPr is handled.
		/// </summary>
		static Destination OnSectionPropertiesChange(WordProcessingMLBaseImporter importer, XmlReader reader) {
			SectionPropertiesChangeDestination currentDestination = (SectionPropertiesChangeDestination)importer.PeekDestination();
			return new RevisionSectionPropertiesDestination(importer, currentDestination.SectionColumns, currentDestination.SectionLineNumbering, currentDestination.SectionPageNumbering, currentDestination.SectionGeneralSettings, currentDestination.SectionMargins, currentDestination.SectionPage, currentDestination.SectionFootNote, currentDestination.SectionEndNote);
		}
		#endregion
		/// <summary>
		/// Only forwarded to the revision info when CreateRevisionInfo builds it.
		/// </summary>
		readonly bool isLastSection;
		public SectionPropertiesChangeDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportSectionFormatChangeRevisionInfo> revisionHolderDestination, bool isLastSection)
			: base(importer, revisionHolderDestination) {
				this.isLastSection = isLastSection;
		}
		/// <summary>
		/// These accessors read straight through to RevisionInfo; they hold no state of their own.
		/// </summary>
		public SectionColumns SectionColumns { get { return RevisionInfo.Columns; } }
		public SectionLineNumbering SectionLineNumbering { get { return RevisionInfo.LineNumbering; } }
		public SectionPageNumbering SectionPageNumbering { get { return RevisionInfo.PageNumbering; } }
		public SectionGeneralSettings SectionGeneralSettings { get { return RevisionInfo.GeneralSettings; } }
		public SectionMargins SectionMargins { get { return RevisionInfo.Margins; } }
		public SectionPage SectionPage { get { return RevisionInfo.Page; } }
		public SectionNoteSettings SectionFootNote { get { return RevisionInfo.FootNote; } }
		public SectionNoteSettings SectionEndNote { get { return RevisionInfo.EndNote; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override ImportSectionFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportSectionFormatChangeRevisionInfo(pieceTable, author, dateTime, isLastSection);
		}
	}
	/// <summary>
	/// Table property-change revision; the tblPr child is parsed by
	/// TablePropertiesRevisionDestination, which receives this whole destination and can read or
	/// write the style index and table properties through it.
	/// </summary>
	public class TablePropertiesChangeDestination : FormatChangeRevisionDestinationBase<ImportTableFormatChangeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tblPr", OnTableProperties);
			return result;
		}
		static TablePropertiesChangeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (TablePropertiesChangeDestination)importer.PeekDestination();
		}
		static Destination OnTableProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TablePropertiesRevisionDestination(importer, GetThis(importer));
		}
		#endregion
		public TablePropertiesChangeDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableFormatChangeRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		/// <summary>
		/// Reads and writes RevisionInfo.TableStyleIndex directly, so a value set here lands on the
		/// revision info at once.
		/// </summary>
		public int TableStyleIndex { get { return RevisionInfo.TableStyleIndex; } set { RevisionInfo.TableStyleIndex = value; } }
		public TableProperties TableProperties { get { return RevisionInfo.TablePropeties; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override ImportTableFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableFormatChangeRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Table row property-change revision; trPr is parsed straight into
	/// RevisionInfo.TableRowProperties, with no copy step on close.
	/// </summary>
	public class TableRowPropertiesChangeDestination : FormatChangeRevisionDestinationBase<ImportTableRowFormatChangeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("trPr", OnRowProperies);
			return result;
		}
		static TableRowPropertiesChangeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (TableRowPropertiesChangeDestination)importer.PeekDestination();
		}
		static Destination OnRowProperies(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Looks up the active destination and hands its row properties object, owned by the
			// revision info, to the nested parser.
			return new TableRowPropertiesRevisionDestination(importer, GetThis(importer).TableRowProperties);
		}
		#endregion
		public TableRowPropertiesChangeDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableRowFormatChangeRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		public TableRowProperties TableRowProperties { get { return RevisionInfo.TableRowProperties; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override ImportTableRowFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableRowFormatChangeRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Table cell property-change revision; tcPr is parsed straight into
	/// RevisionInfo.TableCellProperties.
	/// </summary>
	public class TableCellPropertiesChangeDestination : FormatChangeRevisionDestinationBase<ImportTableCellFormatChangeRevisionInfo> {
		#region Static Members
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("tcPr", OnCellProperies);
			return result;
		}
		static TableCellPropertiesChangeDestination GetThis(WordProcessingMLBaseImporter importer) {
			return (TableCellPropertiesChangeDestination)importer.PeekDestination();
		}
		static Destination OnCellProperies(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new TableCellPropertiesRevisionDestination(importer, GetThis(importer).TableCellProperties);
		}
		#endregion
		/// <summary>
		/// The revision holder is not passed in directly; it is taken from the enclosing
		/// cell-properties destination's TableCellDestination.
		/// </summary>
		public TableCellPropertiesChangeDestination(WordProcessingMLBaseImporter importer, TableCellPropertiesDestination tableCellPropertiesDestination)
			: base(importer, tableCellPropertiesDestination.TableCellDestination) {
		}
		public TableCellProperties TableCellProperties { get { return RevisionInfo.TableCellProperties; } }
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		protected override ImportTableCellFormatChangeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableCellFormatChangeRevisionInfo(pieceTable, author, dateTime);
		}
	}
	/// <summary>
	/// Leaf revision for a merged table cell that also reads its current and original vertical
	/// merge kind from attributes of the element.
	/// </summary>
	public class MergedTableCellDestination : LeafInsertDeleteRevisionDestinationBase<ImportTableCellMergeRevisionInfo> {
		public MergedTableCellDestination(WordProcessingMLBaseImporter importer, IRevisionHolderDestination<ImportTableCellMergeRevisionInfo> revisionHolderDestination)
			: base(importer, revisionHolderDestination) {
		}
		/// <summary>
		/// The base open runs first, before RevisionInfo is written; the attributes are then read
		/// from the same element.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			ReadVerticalMerge(reader);
			ReadVerticalMergeOriginal(reader);
		}
		protected override ImportTableCellMergeRevisionInfo CreateRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime) {
			return new ImportTableCellMergeRevisionInfo(pieceTable, author, dateTime);
		}
		/// <summary>
		/// An absent or empty vMerge attribute leaves VerticalMergeType as the revision info set
		/// it.
		/// </summary>
		void ReadVerticalMerge(XmlReader reader) {
			string value = reader.GetAttribute("vMerge", Importer.WordProcessingNamespaceConst);
			if (String.IsNullOrEmpty(value))
				return;
			RevisionInfo.VerticalMergeType = GetCellVerticalMergeRevisionType(value);
		}
		/// <summary>
		/// vMergeOrig follows the same rule: it is skipped when missing or empty and mapped through
		/// the same converter otherwise.
		/// </summary>
		void ReadVerticalMergeOriginal(XmlReader reader) {
			string value = reader.GetAttribute("vMergeOrig", Importer.WordProcessingNamespaceConst);
			if (String.IsNullOrEmpty(value))
				return;
			RevisionInfo.VerticalMergeOriginalType = GetCellVerticalMergeRevisionType(value);
		}
		/// <summary>
		/// Only the text "cont", compared case-insensitively, maps to Continue. Any other non-empty
		/// text maps to Restart, so "CONT" gives Continue, while "rest" or an unexpected value
		/// gives Restart.
		/// </summary>
		TableCellVerticalMergeRevisionType GetCellVerticalMergeRevisionType(string value) {
			if (String.Equals("cont", value, StringComparison.OrdinalIgnoreCase))
				return TableCellVerticalMergeRevisionType.Continue;
			else 
				return TableCellVerticalMergeRevisionType.Restart;
		}
	}
}
