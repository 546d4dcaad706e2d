/*
 * Keeps the state an RTF import carries across a document. RtfDocumentProperties gathers the
 * document-wide header data (charset, code pages, color, font and list tables, default section
 * properties and default font numbers) and picks the default font through a fallback chain.
 * RtfPieceTableInfo holds the reader state for one piece table: input position, field and math
 * stacks, table reader and paragraph-to-table-style map. CreateCopy builds a second info that
 * shares all of those objects with the first. The smaller types hold custom property data, list
 * numbering references and revision authors looked up by index.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Collections;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Drawing;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfDocumentProperties
	public class RtfDocumentProperties {
		#region Fields
		readonly DocumentModel documentModel;
		readonly RtfColorIndexCollection colorIndexes;
		readonly RtfListTable listTable;
		readonly ListOverrideTable listOverrideTable;
		readonly RtfFontInfoCollection fonts;
		RtfFontInfoCollection defaultFonts;
		readonly RtfSectionFormattingInfo defaultSectionProperties;
		readonly List<string> userNames;
		RtfCharset charset = RtfCharset.Ansi;
		/// <summary>
		/// The code page starts from the importer options' default encoding and can be replaced
		/// later through DefaultCodePage.
		/// </summary>
		int defaultCodePage = DXEncoding.GetEncodingCodePage(RtfDocumentImporterOptions.DefaultEncoding);
		int defaultFontNumber;
		bool listTableComplete;
		bool listOverrideTableComplete;
		#endregion
		public int UnicodeToAnsiCodePage { get; set; } = -1;
		public RtfDocumentProperties(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			this.defaultSectionProperties = new RtfSectionFormattingInfo(documentModel);
			this.defaultSectionProperties.InitializeDefault(documentModel);
			this.colorIndexes = new RtfColorIndexCollection();
			this.listTable = new RtfListTable();
			this.listOverrideTable = new ListOverrideTable();
			this.fonts = new RtfFontInfoCollection(documentModel);
			this.userNames = new List<string>();
			// Every default font number starts at -1. DefaultFontNumber clamps this value for
			// callers, but GetDefaultRtfFontInfoById still reads the raw field.
			defaultFontNumber = -1;
			DefaultFontAsciiNumber = -1;
			DefaultFontHighAnsiNumber = -1;
			DefaultFontComplexScriptNumber = -1;
			DefaultFontEastAsiaNumber = -1;
		}
		#region Properties
		public RtfCharset Charset { get { return charset; } set { charset = value; } }
		/// <summary>
		/// Negative values read as 0, so an unset number (-1) makes lookups use font 0.
		/// </summary>
		public int DefaultFontNumber { get { return Math.Max(0, defaultFontNumber); } set { defaultFontNumber = value; } }
		public bool IsDefaultFontNumberSet { get; set; }
		public int DefaultFontAsciiNumber { get; set; }
		public int DefaultFontHighAnsiNumber { get; set; }
		public int DefaultFontComplexScriptNumber { get; set; }
		public int DefaultFontEastAsiaNumber { get; set; }
		public RtfColorIndexCollection ColorIndexes { get { return colorIndexes; } }
		public bool HasDefaultFonts { get; set; }
		public RtfFontInfoCollection Fonts { get { return fonts; } }
		/// <summary>
		/// The fallback fonts table is built on first access and cached, so it is only built if
		/// some lookup needs it.
		/// </summary>
		public RtfFontInfoCollection DefaultFonts { get { if (defaultFonts == null) defaultFonts = RtfFontInfoCollection.CreateDefaultFontsTable(documentModel); return defaultFonts; } }
		public int DefaultCodePage { get { return defaultCodePage; } set { defaultCodePage = value; } }
		public RtfSectionFormattingInfo DefaultSectionProperties { get { return defaultSectionProperties; } }
		public RtfListTable ListTable { get { return listTable; } }
		public ListOverrideTable ListOverrideTable { get { return listOverrideTable; } }
		public bool ListTableComplete { get { return listTableComplete; } set { listTableComplete = value; } }
		public bool ListOverrideTableComplete { get { return listOverrideTableComplete; } set { listOverrideTableComplete = value; } }
		internal List<string> UserNames { get { return userNames; } }
		#endregion
		/// <summary>
		/// Picks the default font in this order. First it tries the font table entry for
		/// DefaultFontNumber, accepted only if it has a non-empty name and is not IsEmpty. If that
		/// fails and no default was explicitly set, it returns the table's default font. Otherwise
		/// it tries the fallback table when HasDefaultFonts is set, and then returns the table's
		/// default font. For example, with no explicit default and an empty font 0, the result is
		/// Fonts.defaultRtfFontInfo.
		/// </summary>
		public RtfFontInfo GetDefaultRtfFontInfoById(bool isDefaultFontExplicitlySet) {
			RtfFontInfo rtfFontInfo = Fonts.GetRtfFontInfoByIdCore(DefaultFontNumber);
			if (rtfFontInfo != null && !String.IsNullOrEmpty(rtfFontInfo.Name) && !rtfFontInfo.IsEmpty)
				return rtfFontInfo;
			else if (!isDefaultFontExplicitlySet)
				return Fonts.defaultRtfFontInfo;
			else {
				if (HasDefaultFonts) {
					// Passes the unclamped field, so an unset number reaches this lookup as -1
					// rather than 0.
					rtfFontInfo = DefaultFonts.GetDefaultRtfFontInfoById(defaultFontNumber);
					if (rtfFontInfo != null)
						return rtfFontInfo;
				}
				return Fonts.defaultRtfFontInfo;
			}
		}
	}
	#endregion
	public class RTFCustomPropertyInfo {
		public string Name { get; set; }
		public int Type { get; set; }
		public string Link { get; set; }
		/// <summary>
		/// Resets only Name and Link; Type keeps its last value.
		/// </summary>
		public void Clear() {
			Name = null;
			Link = null;
		}
	}
	public struct ParagraphTableStyleIndex {
		readonly ParagraphIndex paragraphIndex;
		readonly int rtfTableStyleIndex;
		public ParagraphTableStyleIndex(ParagraphIndex paragraphIndex, int rtfTableStyleIndex) {
			this.paragraphIndex = paragraphIndex;
			this.rtfTableStyleIndex = rtfTableStyleIndex;
		}
		public ParagraphIndex ParagraphIndex { get { return paragraphIndex; } }
		public int RtfTableStyleIndex { get { return rtfTableStyleIndex; } }
	}
	/// <summary>
	/// Stores paragraph-to-table-style pairs in the order they are added, expecting paragraph
	/// indexes to rise. Callers read the entries back by position through the indexer and Count.
	/// </summary>
	public class ParagraphToTableStyleIndexMap {
		readonly List<ParagraphTableStyleIndex> innerList;
		public ParagraphToTableStyleIndexMap() {
			this.innerList = new List<ParagraphTableStyleIndex>();
		}
		public void Add(ParagraphIndex paragraphIndex, int tableStyleIndex) {
			// Drops an entry only when it repeats the last one exactly. Adding (5,2) twice keeps
			// one entry. Adding (5,2) and then (5,3) stores both, and the second trips the debug
			// assertion because the paragraph indexes are equal.
			if (innerList.Count > 0) {
				ParagraphTableStyleIndex last = innerList[innerList.Count - 1];
				if (last.ParagraphIndex == paragraphIndex && last.RtfTableStyleIndex == tableStyleIndex)
					return;
			}
			this.innerList.Add(new ParagraphTableStyleIndex(paragraphIndex, tableStyleIndex));
			// Only debug builds check that paragraph indexes strictly increase; release builds
			// store entries in any order.
			if (innerList.Count >= 2)
				System.Diagnostics.Debug.Assert(innerList[innerList.Count - 1].ParagraphIndex > innerList[innerList.Count - 2].ParagraphIndex);
		}
		public ParagraphTableStyleIndex this[int index] { get { return innerList[index]; } }
		public int Count { get { return innerList.Count; } }
	}
	/// <summary>
	/// Reader state for one piece table. The public constructor starts from fresh objects, and the
	/// private one wires in objects that already exist.
	/// </summary>
	public class RtfPieceTableInfo : IxriVik.Internal.ImportPieceTableInfoBase<IxriVik.Internal.RTFImportCommentInfo> {
		readonly RtfInputPosition position;
		readonly Stack<RtfFieldInfo> fields;
		readonly Stack<RtfMathTag> maths;
		readonly RtfTableReader tableReader;
		readonly ParagraphToTableStyleIndexMap paragraphTableStyles;
		int shapeGroupNestedLevel;
		public RtfPieceTableInfo(RtfImporter importer, PieceTable pieceTable) : base(pieceTable) {
			position = new RtfInputPosition(PieceTable);
			// Replaces the position's character formatting with the cache's default item, using an
			// options mask of UseNone. It then sets the default RTF character properties inside a
			// BeginUpdate/EndUpdate pair so the changes are applied as one batch.
			position.CharacterFormatting.ReplaceInfo(PieceTable.DocumentModel.Cache.CharacterFormattingInfoCache.DefaultItem, new CharacterFormattingOptions(CharacterFormattingOptions.Mask.UseNone));
			position.CharacterFormatting.BeginUpdate();
			RtfImportHelper.SetDefaultCharacterProperties(position.CharacterFormatting);
			position.CharacterFormatting.EndUpdate();
			fields = new Stack<RtfFieldInfo>();
			maths = new Stack<RtfMathTag>();
			tableReader = new RtfTableReader(importer);
			paragraphTableStyles = new ParagraphToTableStyleIndexMap();
		}
		/// <summary>
		/// Used only by CreateCopy. It stores the given references as they are instead of creating
		/// new objects.
		/// </summary>
		RtfPieceTableInfo(PieceTable pieceTable, RtfInputPosition position, Dictionary<string, IxriVik.Internal.ImportBookmarkInfo> bookmarks, Dictionary<string, IxriVik.Internal.ImportRangePermissionInfo> rangePermissions, Dictionary<string, IxriVik.Internal.RTFImportCommentInfo> comments, IxriVik.Internal.ImportCommentInfo activeComment, Stack<RtfFieldInfo> fields, Stack<RtfMathTag> maths, RtfTableReader tableReader, ParagraphToTableStyleIndexMap paragraphTableStyles, int shapeGroupNestedLevel, System.Collections.Specialized.OrderedDictionary moveFromRevisionBookmarks, System.Collections.Specialized.OrderedDictionary moveToRevisionBookmarks, Stack<IxriVik.Internal.ImportRevisionBookmarkInfo> revisionBookmarks)
			: base(pieceTable, bookmarks, rangePermissions, comments, activeComment, moveFromRevisionBookmarks, moveToRevisionBookmarks, revisionBookmarks) {
			this.position = position;
			this.fields = fields;
			this.maths = maths;
			this.tableReader = tableReader;
			this.paragraphTableStyles = paragraphTableStyles;
			this.shapeGroupNestedLevel = shapeGroupNestedLevel;
		}
		/// <summary>
		/// The copy shares the position, stacks, table reader, style map and the base class's
		/// dictionaries and stacks with this instance. A push, pop or edit through either instance
		/// is seen by both. ShapeGroupNestedLevel is an int, so later changes to it stay separate.
		/// </summary>
		public RtfPieceTableInfo CreateCopy() {
			return new RtfPieceTableInfo(PieceTable, Position, Bookmarks, RangePermissions, Comments, ActiveComment, Fields, Maths, TableReader, ParagraphTableStyles, ShapeGroupNestedLevel, MoveFromRevisionBookmarks, MoveToRevisionBookmarks, RevisionBookmarks);
		}
		public RtfInputPosition Position { get { return position; } }
		public Stack<RtfFieldInfo> Fields { get { return fields; } }
		public Stack<RtfMathTag> Maths { get { return maths; } }
		public RtfTableReader TableReader { get { return tableReader; } }
		public ParagraphToTableStyleIndexMap ParagraphTableStyles { get { return paragraphTableStyles; } }
		public int ShapeGroupNestedLevel { get { return shapeGroupNestedLevel; } set { shapeGroupNestedLevel = value; } }
	}
	#region RtfNumberingListInfo
	/// <summary>
	/// Pairs an RTF numbering list index with a level index inside that list.
	/// </summary>
	public class RtfNumberingListInfo {
		readonly int rtfNumberingListIndex;
		readonly int listLevelIndex;
		public RtfNumberingListInfo(int rtfNumberingListIndex, int listLevelIndex) {
			this.rtfNumberingListIndex = rtfNumberingListIndex;
			this.listLevelIndex = listLevelIndex;
		}
		#region Properties
		public int RtfNumberingListIndex { get { return rtfNumberingListIndex; } }
		public int ListLevelIndex { get { return listLevelIndex; } }
		#endregion
	}
	#endregion
	#region RtfRevisionAuthors
	/// <summary>
	/// Holds author names in the order they were added; a name's position in the list is the index
	/// used to look it up.
	/// </summary>
	class RtfRevisionAuthors {
		public const string UnknownAuthor = "Unknown";
		readonly List<string> authors = new List<string>();
		public void Add(string author) {
			this.authors.Add(author);
		}
		public string GetAuthor(int authorIndex) {
			// Out-of-range indexes fall back to UnknownAuthor instead of throwing. With two
			// authors added, index 2 or -1 both return "Unknown".
			if (authorIndex < 0 || authorIndex >= authors.Count)
				return UnknownAuthor;
			return authors[authorIndex];
		}
	}
	#endregion
}
