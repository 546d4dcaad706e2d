/*
 * Models tracked-change revisions tied to a piece table. Each revision carries an author, an
 * optional time and a kind. Revisions compare by piece table, kind, time and author, where a null
 * author matches DefaultAuthor. The display color comes from a colorer on the document model, and
 * the GetColorCore overrides return the insertion, deletion or formatting color from the
 * track-changes options. Property-change revisions own character or paragraph property objects
 * whose container callbacks create index-changed history items on the same piece table. Subclasses
 * extend Equals and GetHashCode by chaining to the base, and AreFormatEquals compares a revision's
 * recorded formatting with the current formatting of a run, input position or paragraph.
 */
using CYMENEX.Office.History;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using System;
using System.Drawing;

namespace CYMENEX.IxriVik.Model {
	#region RevisionBase
	/// <summary>
	/// The piece table, author and time are fixed at construction; subclasses add only kind, color
	/// and their own properties.
	/// </summary>
	public abstract class RevisionBase {
		public const string DefaultAuthor = "Unknown";
		readonly string author;
		readonly DateTime? dateTime;
		readonly PieceTable pieceTable;
		public abstract RevisionType Type { get; }
		public abstract Color GetColor();
		protected RevisionBase(PieceTable pieceTable, string author, DateTime? dateTime) {
			this.pieceTable = pieceTable;
			this.author = author;
			this.dateTime = dateTime;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		public DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		public string Author { get { return author; } }
		/// <summary>
		/// A null author reads as "Unknown" here, while Author still returns null.
		/// </summary>
		public string AuthorOrDefault { get { return author ?? DefaultAuthor; } }
		public DateTime? DateTime { get { return dateTime; } }
		/// <summary>
		/// Visibility is looked up in the document's annotation options on each call, passing the
		/// raw Author, which may be null.
		/// </summary>
		public bool IsVisible { get { return DocumentModel.AnnotationOptions.IsAuthorVisible(Author); } }
		public override int GetHashCode() {
			// Hashes the defaulted author, so a null author and an explicit default author compare equal
			// and hash alike.
			int authorHashCode = AuthorOrDefault.GetHashCode();
			int userInfoHashCode = dateTime != null ? dateTime.GetHashCode() : 0;
			// Type, the defaulted author, the time and the piece table all feed the hash, matching
			// the fields Equals compares.
			return HashCodeHelper.Calculate((int)Type, authorHashCode, userInfoHashCode, this.PieceTable.GetHashCode());
		}
		public override bool Equals(object obj) {
			RevisionBase objAsRevision = obj as RevisionBase;
			if (objAsRevision == null)
				return false;
			// The class is not checked directly, so Type stands in for it; a revision with a null
			// author equals one authored "Unknown" if the piece table, type and time also match.
			return this.PieceTable == objAsRevision.PieceTable && Type == objAsRevision.Type && DateTime == objAsRevision.DateTime && IsAuthoredBy(objAsRevision.Author);
		}
		/// <summary>
		/// Both sides fall back to DefaultAuthor, so IsAuthoredBy(null) is true for a revision
		/// whose author is null or "Unknown".
		/// </summary>
		public bool IsAuthoredBy(string author) {
			return (author ?? DefaultAuthor) == AuthorOrDefault;
		}
	}
	#endregion
	#region Revision
	public abstract class Revision : RevisionBase {
		protected Revision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// The color comes from the document's revision colorer rather than straight from
		/// GetColorCore.
		/// </summary>
		public override Color GetColor() {
			return DocumentModel.RevisionColorer.GetColor(this);
		}
		internal abstract RevisionColor GetColorCore();
	}
	#endregion
	#region TableCellRevision
	/// <summary>
	/// Table cell revisions use their own colorer and color type, separate from text revisions.
	/// </summary>
	public abstract class TableCellRevision : RevisionBase {
		protected TableCellRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override Color GetColor() {
			return DocumentModel.TableCellRevisionColorer.GetColor(this);
		}
		internal abstract TableCellRevisionColor GetColorCore();
	}
	#endregion
	#region InsertRevision
	public class InsertRevision : Revision {
		public InsertRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override RevisionType Type { get { return RevisionType.Insert; } }
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.InsertionColor;
		}
	}
	#endregion
	#region DeleteRevision
	public class DeleteRevision : Revision {
		public DeleteRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override RevisionType Type { get { return RevisionType.Delete; } }
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.DeletionColor;
		}
	}
	#endregion
	#region CharacterPropertiesChangeRevisionBase
	public abstract class CharacterPropertiesChangeRevisionBase : Revision, ICharacterPropertiesContainer {
		readonly CharacterProperties properties;
		protected CharacterPropertiesChangeRevisionBase(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			// The properties are created with this revision as their container, so their changes
			// route to the interface methods below.
			properties = new CharacterProperties(this);
		}
		public CharacterProperties Properties { get { return properties; } }
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
		}
		public override bool Equals(object obj) {
			if (!base.Equals(obj))
				return false;
			CharacterPropertiesChangeRevisionBase objAsRevision = obj as CharacterPropertiesChangeRevisionBase;
			if (objAsRevision == null)
				return false;
			// Beyond the base fields, equal revisions must also hold equal character property
			// info.
			return this.Properties.Info.Equals(objAsRevision.Properties.Info);
		}
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(base.GetHashCode(), Properties.Info.GetHashCode());
		}
		/// <summary>
		/// The history item targets this revision's own Properties on its piece table.
		/// </summary>
		IndexChangedHistoryItemCore<DocumentModelChangeActions> ICharacterPropertiesContainer.CreateCharacterPropertiesChangedHistoryItem(CharacterProperties properties) {
			return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, this.Properties);
		}
		/// <summary>
		/// Changes to a revision's properties raise no further notification.
		/// </summary>
		void ICharacterPropertiesContainer.OnCharacterPropertiesChanged() {
		}
	}
	#endregion
	#region RunPropertiesChangeRevision
	public class RunPropertiesChangeRevision : CharacterPropertiesChangeRevisionBase, ICharacterPropertiesOwner {
		/// <summary>
		/// The style index starts at 0 and is compared in Equals and mixed into the hash.
		/// </summary>
		int styleIndex = 0;
		public RunPropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override RevisionType Type { get { return RevisionType.RunPropertiesChange; } }
		public int StyleIndex { get { return styleIndex; } set { styleIndex = value; } }
		public CharacterStyle CharacterStyle { get { return DocumentModel.CharacterStyles[StyleIndex]; } }
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
		}
		public override bool Equals(object obj) {
			if (!base.Equals(obj))
				return false;
			RunPropertiesChangeRevision objAsRevision = obj as RunPropertiesChangeRevision;
			if (objAsRevision == null)
				return false;
			return StyleIndex == objAsRevision.StyleIndex;
		}
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(base.GetHashCode(), StyleIndex);
		}
		/// <summary>
		/// Starts from the revision's own properties and merges in parent properties from the
		/// paragraph; inside a table cell, the table style and conditional properties are taken
		/// with revisions considered. Outside a table, cell, table and style are all null and false
		/// is passed. Theme fonts are then resolved according to flags.
		/// </summary>
		internal MergedCharacterProperties GetMergedCharacterProperties(Paragraph paragraph, CharacterPropertiesMergerFlags flags) {
			CharacterPropertiesMerger merger = new CharacterPropertiesMerger(DocumentModel, Properties);
			TableCell cell = paragraph.GetCell();
			Table table = cell?.Table;
			TableStyle tableStyle = table?.GetTableStyleConsiderRevisions();
			TableConditionalStyleProperties charConditionalProperties = table?.GetConditionalStylePropertiesConsiderRevisions();
			merger.Merge(this.GetParentMergedCharacterProperties(paragraph, cell, tableStyle != null, tableStyle, charConditionalProperties));
			merger.ResolveThemeFonts(flags);
			return merger.MergedProperties;
		}
		/// <summary>
		/// When review display is not Original, the run's cached merged formatting is used; in
		/// Original mode the run's properties are merged again with theme fonts resolved. The
		/// revision's merged info and the run's style index must then both match.
		/// </summary>
		public bool AreFormatEquals(TextRunBase run) {
			CharacterFormattingInfo runFormatting =
				DocumentModel.AnnotationOptions.TrackChanges.DisplayForReviewMode != DisplayForReviewMode.Original
				? run.MergedCharacterFormatting
				: run.GetMergedCharacterProperties(CharacterPropertiesMergerFlags.ResolveThemeFonts).Info;
			return AreFormatEquals(GetMergedCharacterProperties(run.Paragraph, CharacterPropertiesMergerFlags.ResolveThemeFonts).Info, runFormatting, run.CharacterStyleIndex);
		}
		/// <summary>
		/// Compares the revision's own unmerged info directly with the input position's formatting,
		/// with no parent merging.
		/// </summary>
		public bool AreFormatEquals(InputPosition inputPosition) {
			return AreFormatEquals(this.Properties.Info.Info, inputPosition.CharacterFormatting.Info, inputPosition.CharacterStyleIndex);
		}
		bool AreFormatEquals(CharacterFormattingInfo revisionCharacterFormattingInfo, CharacterFormattingInfo actualCharacterFormattingInfo, int actualStyleIndex) {
			// Equal formatting alone is not enough; the style index must match as well.
			return revisionCharacterFormattingInfo.Equals(actualCharacterFormattingInfo) && StyleIndex == actualStyleIndex;
		}
	}
	#endregion
	public class CharacterStylePropertiesChangeRevision : CharacterPropertiesChangeRevisionBase {
		public CharacterStylePropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override RevisionType Type { get { return RevisionType.CharacterStylePropertiesChange; } }
		/// <summary>
		/// Always false, whatever style is passed.
		/// </summary>
		public bool AreFormatEquals(CharacterStyle characterStyle) {
			return false;
		}
	}
	#region ParagraphPropertiesChangeRevisionBase
	public abstract class ParagraphPropertiesChangeRevisionBase : Revision, IParagraphPropertiesContainer, IParagraphFramePropertiesContainer, ITabPropertiesContainer {
		readonly ParagraphProperties properties;
		FrameProperties frameProperties;
		readonly TabProperties tabProperties;
		/// <summary>
		/// The list index starts as not set and the level as 0; both take part in Equals and the
		/// hash.
		/// </summary>
		NumberingListIndex numberingListIndex = Model.NumberingListIndex.ListIndexNotSetted;
		int listLevelIndex = 0;
		/// <summary>
		/// Paragraph and tab properties are created with this revision as their container;
		/// FrameProperties stays null until assigned or created through CreateFrameProperties.
		/// </summary>
		public ParagraphPropertiesChangeRevisionBase(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
			properties = new ParagraphProperties(this);
			tabProperties = new TabProperties(this);
		}
		public NumberingListIndex NumberingListIndex { get { return numberingListIndex; } set { numberingListIndex = value; } }
		public int ListLevelIndex { get { return listLevelIndex; } set { listLevelIndex = value; } }
		public TabProperties TabProperties { get { return tabProperties; } }
		public FrameProperties FrameProperties { get { return frameProperties; } set { frameProperties = value; } }
		public ParagraphProperties Properties { get { return properties; } }
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.FormattingColor;
		}
		public override int GetHashCode() {
			// A null FrameProperties contributes 0 to the hash.
			return HashCodeHelper.Calculate(base.GetHashCode(), Properties.Info.GetHashCode(), TabProperties.Info.GetHashCode(), FrameProperties?.Info.GetHashCode() ?? 0,
				NumberingListIndex.GetHashCode(), ListLevelIndex);
		}
		public override bool Equals(object obj) {
			if (!base.Equals(obj))
				return false;
			ParagraphPropertiesChangeRevisionBase objAsRevision = obj as ParagraphPropertiesChangeRevisionBase;
			if (objAsRevision == null)
				return false;
			// Frame properties are compared by Index, so two nulls are equal and null versus set
			// is unequal.
			return this.Properties.Info.Equals(objAsRevision.Properties.Info) && this.TabProperties.Info.Equals(objAsRevision.TabProperties.Info) &&
				 FrameProperties?.Index == objAsRevision.FrameProperties?.Index &&
				this.NumberingListIndex == objAsRevision.NumberingListIndex && this.ListLevelIndex == objAsRevision.ListLevelIndex;
		}
		IndexChangedHistoryItemCore<DocumentModelChangeActions> IParagraphPropertiesContainer.CreateParagraphPropertiesChangedHistoryItem() {
			return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, this.Properties);
		}
		void IParagraphPropertiesContainer.OnParagraphPropertiesChanged() {
		}
		IndexChangedHistoryItemCore<DocumentModelChangeActions> IParagraphFramePropertiesContainer.CreateParagraphFramePropertiesChangedHistoryItem() {
			// Guard rejects a call made while FrameProperties is still null.
			Guard.ArgumentNotNull(FrameProperties, "FrameProperties");
			return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, this.FrameProperties);
		}
		void IParagraphFramePropertiesContainer.OnParagraphFramePropertiesChanged() {
		}
		IndexChangedHistoryItemCore<DocumentModelChangeActions> ITabPropertiesContainer.CreateTabPropertiesChangedHistoryItem() {
			return new IndexChangedHistoryItem<DocumentModelChangeActions>(this.PieceTable, this.TabProperties);
		}
		void ITabPropertiesContainer.OnTabPropertiesChanged() {
		}
	}
	#endregion
	#region ParagraphPropertiesChangeRevision
	public class ParagraphPropertiesChangeRevision : ParagraphPropertiesChangeRevisionBase, IParagraphPropertiesOwner {
		int styleIndex = 0;
		public ParagraphPropertiesChangeRevision(PieceTable pieceTable, string author, DateTime? dateTime) : base(pieceTable, author, dateTime) {	}
		public override RevisionType Type { get { return RevisionType.ParagraphPropertiesChange; } }
		public int StyleIndex { get { return styleIndex; } set { styleIndex = value; } }
		public ParagraphStyle ParagraphStyle { get { return DocumentModel.ParagraphStyles[StyleIndex]; } }
		/// <summary>
		/// The owner interface sees StyleIndex as the paragraph style index and TabProperties as
		/// its tabs.
		/// </summary>
		int IParagraphPropertiesOwner.ParagraphStyleIndex { get { return StyleIndex; } }
		TabProperties IParagraphPropertiesOwner.Tabs { get { return this.TabProperties; } }
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(base.GetHashCode(), StyleIndex);
		}
		public override bool Equals(object obj) {
			if (!base.Equals(obj))
				return false;
			ParagraphPropertiesChangeRevision objAsRevision = obj as ParagraphPropertiesChangeRevision;
			if (objAsRevision == null)
				return false;
			return StyleIndex == objAsRevision.StyleIndex;
		}
		/// <summary>
		/// Every part must match: style index, own list index and level, merged tabs, merged
		/// paragraph properties, and merged frame info, where null frame info on both sides counts
		/// as equal.
		/// </summary>
		public bool AreFormatEquals(Paragraph paragraph) {
			return this.StyleIndex == paragraph.ParagraphStyleIndex
				&& NumberingListIndex == paragraph.GetOwnNumberingListIndex()
				&& ListLevelIndex == paragraph.GetOwnListLevelIndex()
				&& this.GetMergedTabs().Equals(paragraph.GetTabs())
				&& GetMergedParagraphProperties().Info.Equals(paragraph.MergedParagraphFormatting)
				&& this.GetMergedFrameProperties(paragraph.GetCell())?.Info == paragraph.GetMergedFrameProperties()?.Info;
		}
		public MergedParagraphProperties GetMergedParagraphProperties() {
			ParagraphPropertiesMerger merger = new ParagraphPropertiesMerger(this.Properties);
			// Merges the parent properties as if outside any table, with no cell and no table
			// style.
			merger.Merge(((IParagraphPropertiesOwner)this).GetParentMergedWithTableStyleParagraphProperties(null, false, null));
			return merger.MergedProperties;
		}
		/// <summary>
		/// Falls back to GetMergedParagraphProperties when the paragraph is not in a table cell;
		/// otherwise the table style and conditional properties are taken with revisions
		/// considered.
		/// </summary>
		public MergedParagraphProperties GetMergedWithTableStyleParagraphProperties(Paragraph paragraph) {
			TableCell cell = paragraph.GetCell();
			if (cell == null)
				return GetMergedParagraphProperties();
			Table table = cell.Table;
			TableStyle tableStyle = table.GetTableStyleConsiderRevisions();
			TableConditionalStyleProperties tableConditionalStyleProperties = table?.GetConditionalStylePropertiesConsiderRevisions();
			ParagraphPropertiesMerger merger = new ParagraphPropertiesMerger(this.Properties);
			merger.Merge(this.GetParentMergedWithTableStyleParagraphProperties(cell, true, tableStyle, tableConditionalStyleProperties));
			return merger.MergedProperties;
		}
		void IParagraphPropertiesOwner.SetNumberingListIndex(NumberingListIndex value) {
			this.NumberingListIndex = value;
		}
		/// <summary>
		/// Creates the frame properties once and returns the same instance on later calls.
		/// </summary>
		FrameProperties IParagraphPropertiesOwner.CreateFrameProperties() {
			if (FrameProperties == null)
				this.FrameProperties = new FrameProperties(this);
			return FrameProperties;
		}
	}
	#endregion
}
