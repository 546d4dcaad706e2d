/*
 * Holds track-changes data gathered during the binary document import and turns it into revision
 * objects on the document model. The section, table-row, paragraph and run classes each keep a
 * flag, an author index and a packed date value. Their Create methods build the matching revision
 * only when that flag is set and RichEditControlCompatibility.UseTrackChanges is on. Authors are
 * looked up by index through GetAuthor, in the list RevisionAuthors reads from a string table. For
 * table rows, cell properties are then recomputed through adapters that read each cell's revision
 * properties instead of its current ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Data;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocImportRangePermissionInfo
	/// <summary>
	/// Pairs a range permission with the start and end positions it was read with; the caller fills
	/// PermissionInfo after construction, so it starts out empty.
	/// </summary>
	public class DocImportRangePermissionInfo {
		readonly int originalStartPosition;
		readonly int originalEndPosition;
		readonly RangePermissionInfo permissionInfo = new RangePermissionInfo();
		public DocImportRangePermissionInfo(int originalStartPosition, int originalEndPosition) {
			this.originalStartPosition = originalStartPosition;
			this.originalEndPosition = originalEndPosition;
		}
		public int OriginalStartPosition { get { return originalStartPosition; } }
		public int OriginalEndPosition { get { return originalEndPosition; } }
		public RangePermissionInfo PermissionInfo { get { return permissionInfo; } }
		public DocumentProtectionType ProtectionType { get; set; }
		#region Validation
		/// <summary>
		/// A range is kept only if it names a user or a group and does not run backwards; start 5,
		/// end 3 fails, while a zero-length range such as 4..4 passes.
		/// </summary>
		public bool Validate() {
			if (string.IsNullOrEmpty(PermissionInfo.UserName) && string.IsNullOrEmpty(PermissionInfo.Group))
				return false;
			return OriginalStartPosition <= OriginalEndPosition;
		}
		#endregion
	}
	#endregion
	#region TableCellRevisionPropertiesAdapter
	/// <summary>
	/// Cell properties come from the cell's properties-change revision when it has one, otherwise
	/// from the cell itself, so an updater driven through this adapter writes into the revision's
	/// properties.
	/// </summary>
	public class TableCellRevisionPropertiesAdapter : ITableCellPropertiesAdapter {
		public TableCellProperties GetTableCellProperties(TableCell cell) {
			TableCellPropertiesChangeRevision revision = cell.Revisions.PropertiesChangeRevision;
			return revision == null ? cell.Properties : revision.Properties;
		}
	}
	#endregion
	#region TableCellRevisionPropertiesAdapterEx
	/// <summary>
	/// Gives the table updater the table-level data collected for the revision by copying each
	/// listed member of propertyContainer.TableRevisionsInfo.Info into a new DocTableCellsInfo. The
	/// members are assigned by reference, not cloned.
	/// </summary>
	public class TableCellRevisionPropertiesAdapterEx : TableCellRevisionPropertiesAdapter, ITableCellPropertiesAdapterEx {
		public TableCellRevisionPropertiesAdapterEx(TableRow row, DocPropertyContainer propertyContainer) {
			Info = new DocTableCellsInfo();
			DocTableCellsInfo docTableCellsInfo = propertyContainer.TableRevisionsInfo.Info;
			Info.TableProperties = docTableCellsInfo.TableProperties;
			Info.TableDefinition = docTableCellsInfo.TableDefinition;
			Info.CellMarginsActions = docTableCellsInfo.CellMarginsActions;
			Info.CellRangeBordersActions = docTableCellsInfo.CellRangeBordersActions;
			Info.OverrideCellBordersActions = docTableCellsInfo.OverrideCellBordersActions;
			Info.TopBorders = docTableCellsInfo.TopBorders;
			Info.LeftBorders = docTableCellsInfo.LeftBorders;
			Info.RightBorders = docTableCellsInfo.RightBorders;
			Info.BottomBorders = docTableCellsInfo.BottomBorders;
			Info.CellShading1 = docTableCellsInfo.CellShading1;
			Info.CellShading2 = docTableCellsInfo.CellShading2;
			Info.CellShading3 = docTableCellsInfo.CellShading3;
			Info.DefaultCellsShading = docTableCellsInfo.DefaultCellsShading;
			Info.CellShadings = docTableCellsInfo.CellShadings;
			Info.CellRangeTextDirectionActions = docTableCellsInfo.CellRangeTextDirectionActions;
		}
		/// <summary>
		/// Exposed through ITableCellPropertiesAdapterEx so the updater can read the copied table
		/// data.
		/// </summary>
		public DocTableCellsInfo Info { get; set; }
	}
	#endregion
	#region DocRevisionInfoBase
	public abstract class DocRevisionInfoBase {
		/// <summary>
		/// An index past the end of the list yields DefaultAuthor instead of throwing; with two
		/// authors, index 5 gives "Unknown".
		/// </summary>
		protected string GetAuthor(List<string> authors, int index) {
			return authors.Count > index ? authors[index] : RevisionAuthors.DefaultAuthor;
		}
	}
	#endregion
	#region DocPropertiesChangeRevisionBase
	/// <summary>
	/// Shared state for one properties-change revision: the flag that enables it, an index into the
	/// authors list, and a packed date value turned into a DateTime by
	/// DateTimeUtils.FromDateTimeDTTM.
	/// </summary>
	public abstract class DocPropertiesChangeRevisionBase : DocRevisionInfoBase {
		#region PropertiesChangeRevisionInformation
		public bool HasPropertiesChangeRevision { get; set; }
		public int PropertiesChangeRevisionAuthorIndex { get; set; }
		public int PropertiesChangeRevisionDTTMValue { get; set; }
		#endregion
	}
	#endregion
	#region DocSectionRevisionInfo
	public class DocSectionRevisionInfo : DocPropertiesChangeRevisionBase {
		public MarginsInfo SectionMargins { get; set; }
		public ColumnsInfo SectionColumns { get; set; }
		public PageInfo SectionPage { get; set; }
		public GeneralSectionInfo SectionGeneralSettings { get; set; }
		public PageNumberingInfo SectionPageNumbering { get; set; }
		public LineNumberingInfo SectionLineNumbering { get; set; }
		public SectionNoteSettings FootNote { get; set; }
		public SectionNoteSettings EndNote { get; set; }
		/// <summary>
		/// Every section info property is copied without a null check, so all of them must be set
		/// whenever HasPropertiesChangeRevision is true.
		/// </summary>
		public void CreateRevisions(Section section, PieceTable pieceTable, List<string> authors) {
			if (!HasPropertiesChangeRevision)
				return;
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			SectionPropertiesChangeRevision revision = new SectionPropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
				DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
			revision.Columns.CopyFrom(SectionColumns);
			revision.Margins.CopyFrom(SectionMargins);
			revision.Page.CopyFrom(SectionPage);
			revision.GeneralSettings.CopyFrom(SectionGeneralSettings);
			revision.PageNumbering.CopyFrom(SectionPageNumbering);
			revision.LineNumbering.CopyFrom(SectionLineNumbering);
#pragma warning disable CS0618 // Type or member is obsolete
			revision.FootNote.CopyFrom((UndoableIndexBasedObject<FootNoteInfo, DocumentModelChangeActions>)FootNote);
			revision.EndNote.CopyFrom((UndoableIndexBasedObject<FootNoteInfo, DocumentModelChangeActions>)EndNote);
#pragma warning restore CS0618 // Type or member is obsolete
			// The revision is attached only when its formatting differs from the section's current
			// formatting, so a change that alters nothing is not recorded.
			if (!revision.AreFormatsEqual(section))
				section.Revisions.PropertiesChangeRevision = revision;
		}
	}
	#endregion
	#region DocTableRevisionInfo
	public class DocTableRevisionInfo : DocPropertiesChangeRevisionBase {
		#region Properties
		public DocTableCellsInfo Info { get; set; }
		public TableProperties TableProperties { get; set; }
		public TableRowProperties TableRowProperties { get; set; }
		#endregion
		/// <summary>
		/// Builds revisions for the table, the row and every cell, then reruns the cell property
		/// update. Info must be non-null whenever the flag is set, because PreferredCellWidths is
		/// read from it.
		/// </summary>
		public void CreateRevisions(TableRow row, DocPropertyContainer propertyContainer, List<string> authors) {
			PieceTable pieceTable = row.PieceTable;
			if (!HasPropertiesChangeRevision)
				return;
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			// The table and row revisions are skipped when their properties are null; the cell
			// revisions are always created.
			CreateTableRevision(row.Table, pieceTable, authors);
			CreateTableRowRevision(row, pieceTable, authors);
			CreateTableCellRevisions(row, pieceTable, authors);
			TableCellRevisionPropertiesAdapterEx calculator = new TableCellRevisionPropertiesAdapterEx(row, propertyContainer);
			// Each cell has just received a revision, so the adapter returns the revision's
			// properties and the update fills those instead of the cells' own properties.
			TableCellPropertiesUpdater.UpdateTableRow(row, calculator);
			if (Info.PreferredCellWidths != null)
				TableCellPropertiesUpdater.ApplyPreferredWidths(row, Info.PreferredCellWidths, calculator);
		}
		void CreateTableRevision(Table table, PieceTable pieceTable, List<string> authors) {
			if (TableProperties == null)
				return;
			TablePropertiesChangeRevision revision = new TablePropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
				DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
			revision.Properties.CopyFrom(TableProperties);
			// Any existing table revision is replaced, so when several rows of one table carry a
			// revision, the last row processed wins.
			table.Revisions.PropertiesChangeRevision = revision;
		}
		void CreateTableRowRevision(TableRow row, PieceTable pieceTable, List<string> authors) {
			if (TableRowProperties == null)
				return;
			TableRowPropertiesChangeRevision revision = new TableRowPropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
				DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
			revision.Properties.CopyFrom(TableRowProperties);
			row.Revisions.PropertiesChangeRevision = revision;
		}
		void CreateTableCellRevisions(TableRow row, PieceTable pieceTable, List<string> authors) {
			// Each cell gets a fresh revision with default properties; TableCellPropertiesUpdater
			// fills them in afterwards.
			for (int i = 0; i < row.Cells.Count; i++)
				row.Cells[i].Revisions.PropertiesChangeRevision = new TableCellPropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
					DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
		}
	}
	#endregion
	#region DocParagraphRevisionInfo
	public class DocParagraphRevisionInfo : DocPropertiesChangeRevisionBase {
		public ParagraphFormattingInfo FormattingInfo { get; set; }
		public ParagraphFormattingOptions FormattingOptions { get; set; }
		public int ParagraphStyleIndex { get; set; }
		public TabFormattingInfo Tabs { get; set; }
		public ParagraphFrameFormattingInfo FrameFormattingInfo { get; set; }
		public ParagraphFrameFormattingOptions FrameFormattingOptions { get; set; }
		public int ListInfoIndex { get; set; }
		public byte ListLevel { get; set; }
		/// <summary>
		/// Builds a paragraph properties-change revision from the stored formatting, style, tabs,
		/// list and frame data. It is attached only if it differs from the paragraph's current
		/// formatting.
		/// </summary>
		public void CreateRevisions(ParagraphIndex paragraphIndex, PieceTable pieceTable, List<string> authors, DocStylesImportHelper stylesImportHelper, DocFontManager fontManager) {
			if (!HasPropertiesChangeRevision)
				return;
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			Paragraph paragraph = pieceTable.Paragraphs[paragraphIndex];
			ParagraphPropertiesChangeRevision revision = new ParagraphPropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
				DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
			ParagraphFormattingBase formattingBase = new ParagraphFormattingBase(pieceTable);
			formattingBase.CopyFrom(FormattingInfo, FormattingOptions);
			((UndoableIndexBasedObject<ParagraphFormattingBase, DocumentModelChangeActions>)revision.Properties).CopyFrom(formattingBase);
			// The stored style index is mapped to the model's paragraph style index through the
			// styles helper.
			revision.StyleIndex = stylesImportHelper.GetStyleIndex(ParagraphStyleIndex, StyleType.ParagraphStyle);
			if (Tabs != null)
				revision.TabProperties.CopyFrom(Tabs);
			// ListInfoIndex is one-based, with 0 meaning no list: a value of 3 becomes
			// NumberingListIndex(2) and is used only when 2 is below the list count. Negative
			// values leave the list settings unchanged.
			if (ListInfoIndex >= 0 && ListInfoIndex - 1 < pieceTable.DocumentModel.NumberingLists.Count) {
				NumberingListIndex listIndex = new NumberingListIndex(ListInfoIndex - 1);
				if (ListInfoIndex == 0)
					listIndex = NumberingListIndex.NoNumberingList;
				revision.NumberingListIndex = listIndex;
				revision.ListLevelIndex = ListLevel;
			}
			// Frame properties are set only when both the info and the options were read and the
			// document allows paragraph frames.
			if (FrameFormattingInfo != null && FrameFormattingOptions != null && pieceTable.DocumentModel.DocumentCapabilities.ParagraphFramesAllowed) {
				revision.FrameProperties = new FrameProperties(revision);
				revision.FrameProperties.CopyFrom(new MergedFrameProperties(FrameFormattingInfo, FrameFormattingOptions));
			}
			// As with sections, a revision that matches the paragraph's current formatting is
			// dropped.
			if (!revision.AreFormatEquals(paragraph))
				paragraph.Revisions.PropertiesChangeRevision = revision;
		}
	}
	#endregion
	#region DocRunRevisionsInfo
	public class DocRunRevisionsInfo : DocRevisionInfoBase {
		#region InsertRevisionInformation
		public bool HasInsertRevision { get; set; }
		public int InsertRevisionAuthorIndex { get; set; }
		public int InsertRevisionDTTMValue { get; set; }
		#endregion
		#region DeleteRevisionInformation
		public bool HasDeleteRevision { get; set; }
		public int DeleteRevisionAuthorIndex { get; set; }
		public int DeleteRevisionDTTMValue { get; set; }
		#endregion
		#region PropertiesChangeRevisionInformation
		public bool HasPropertiesChangeRevision { get; set; }
		public int PropertiesChangeRevisionAuthorIndex { get; set; }
		public int PropertiesChangeRevisionDTTMValue { get; set; }
		public DocCharacterFormattingInfo FormattingInfo { get; set; }
		public CharacterFormattingOptions FormattingOptions { get; set; }
		public int FontFamilyIndexForCharacter { get; set; }
		#endregion
		/// <summary>
		/// The revisions are written into inputPosition.RunRevisions, not onto a run. Nothing is
		/// done when the piece table does not support track changes or no revision flag is set.
		/// </summary>
		public void CreateRunRevision(ImportInputPositionBase inputPosition, List<string> authors, DocStylesImportHelper stylesImportHelper, DocFontManager fontManager) {
			PieceTable pieceTable = inputPosition.PieceTable;
			if (!pieceTable.SupportsTrackChanges)
				return;
			if (!HasAnyRevision())
				return;
			CreateRevisionsCore(pieceTable, authors, stylesImportHelper, fontManager, inputPosition.RunRevisions);
		}
		/// <summary>
		/// Insert, delete and properties-change revisions are independent, so a single run may
		/// receive any combination of the three.
		/// </summary>
		void CreateRevisionsCore(PieceTable pieceTable, List<string> authors, DocStylesImportHelper stylesImportHelper, DocFontManager fontManager, RunRevisions runRevisions) {
			if (!RichEditControlCompatibility.UseTrackChanges)
				return;
			if (HasInsertRevision)
				runRevisions.InsertRevision = new InsertRevision(pieceTable, GetAuthor(authors, InsertRevisionAuthorIndex),
					DateTimeUtils.FromDateTimeDTTM(InsertRevisionDTTMValue));
			if (HasDeleteRevision)
				runRevisions.DeleteRevision = new DeleteRevision(pieceTable, GetAuthor(authors, DeleteRevisionAuthorIndex),
					DateTimeUtils.FromDateTimeDTTM(DeleteRevisionDTTMValue));
			if (HasPropertiesChangeRevision) {
				RunPropertiesChangeRevision revision = new RunPropertiesChangeRevision(pieceTable, GetAuthor(authors, PropertiesChangeRevisionAuthorIndex),
					DateTimeUtils.FromDateTimeDTTM(PropertiesChangeRevisionDTTMValue));
				// This writes into FormattingInfo itself, setting its ASCII font name from the
				// font table entry at FontFamilyIndexForCharacter.
				FormattingInfo.FontNameAscii = fontManager.GetFontName((short)FontFamilyIndexForCharacter);
				CharacterFormattingBase characterFormattingBase = new CharacterFormattingBase(pieceTable);
				// The imported character info is merged with the default info of a fresh
				// CharacterFormattingBase before being copied into the revision together with
				// FormattingOptions.
				CharacterFormattingInfo mergedFormattingInfo = DocFormattingHelper.GetMergedCharacterFormattingInfo(FormattingInfo,
					characterFormattingBase.FormattingInfo, pieceTable.DocumentModel);
				characterFormattingBase.CopyFrom(mergedFormattingInfo, FormattingOptions);
				revision.Properties.CopyFrom(characterFormattingBase);
				// A style index of 10 is not mapped, so the revision keeps its default style
				// index; any other value is translated to the model's character style index.
				if (FormattingInfo.StyleIndex != 10)
					revision.StyleIndex = stylesImportHelper.GetStyleIndex(FormattingInfo.StyleIndex, StyleType.CharacterStyle);
				runRevisions.PropertiesChangeRevision = revision;
			}
		}
		bool HasAnyRevision() {
			return HasInsertRevision || HasDeleteRevision || HasPropertiesChangeRevision;
		}
	}
	#endregion
	#region RevisionAuthors
	/// <summary>
	/// Keeps the revision author names; the position of a name in the list is the author index that
	/// the revision info classes store.
	/// </summary>
	public class RevisionAuthors {
		public const string DefaultAuthor = "Unknown";
		List<string> authors;
		#region Properties
		public List<string> Authors { get { return authors; } }
		#endregion
		/// <summary>
		/// Reading replaces the whole list with the string table's contents, so the default
		/// "Unknown" entry added by the constructor is dropped.
		/// </summary>
		public static RevisionAuthors FromStream(BinaryReader reader, int offset, int size) {
			RevisionAuthors result = new RevisionAuthors();
			result.Read(reader, offset, size);
			return result;
		}
		public RevisionAuthors() {
			// Seeds index 0 with DefaultAuthor, so a new instance that has not been read from a
			// stream always holds one entry.
			this.authors = new List<string>() { DefaultAuthor };
		}
		/// <summary>
		/// Matches case-insensitively with the invariant culture and appends the name when it is
		/// absent, changing the caller's list. For example, with ["Unknown"], "unknown" returns 0,
		/// while "X" is added and returns 1.
		/// </summary>
		public static int GetAuthorIndex(string author, List<string> authors) {
			int count = authors.Count;
			for (int i = 0; i < count; i++)
				if (author.CompareInvariantCultureIgnoreCase(authors[i]) == 0)
					return i;
			authors.Add(author);
			return count;
		}
		protected void Read(BinaryReader reader, int offset, int size) {
			Guard.ArgumentNotNull(reader, "reader");
			// The reader is checked first because the string table reads from it at the given
			// offset and size.
			this.authors = DocStringTable.FromStream(reader, offset, size).Data;
		}
		/// <summary>
		/// Writes the current list as a string table, the same format that Read loads.
		/// </summary>
		public void Write(BinaryWriter writer) {
			DocStringTable data = new DocStringTable(this.Authors);
			data.Write(writer);
		}
	}
	#endregion
}
