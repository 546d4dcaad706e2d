/*
 * Section formatting state collected during import. It owns page, margin, numbering,
 * line-numbering, column and note settings objects that live as long as the section info does.
 * InitializeDefault loads the document cache defaults into them. The column setters grow the
 * column list on demand for the current column cursor. CopyFrom and Clone copy the settings across
 * objects, but not the column cursor.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region RtfSectionFormattingInfo
	public class RtfSectionFormattingInfo {
		readonly PageInfo page;
		readonly MarginsInfo margins;
		readonly PageNumberingInfo pageNumbering;
		readonly GeneralSectionInfo generalSectionInfo;
		readonly LineNumberingInfo lineNumbering;
		readonly SectionNoteSettings footNote;
		readonly SectionNoteSettings endNote;
		/// <summary>
		/// Carried by CopyFrom alongside the settings objects.
		/// </summary>
		bool restartPageNumbering;
		readonly ColumnsInfo columns;
		/// <summary>
		/// Cursor for the column-width and column-space setters. Starts at 0 and is not copied by
		/// CopyFrom, so a clone starts at column 0.
		/// </summary>
		int currentColumnIndex;
		readonly DocumentModel documentModel;
		public RtfSectionFormattingInfo(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.documentModel = documentModel;
			this.page = new PageInfo();
			this.margins = new MarginsInfo();
			this.pageNumbering = new PageNumberingInfo();
			this.generalSectionInfo = new GeneralSectionInfo();
			this.lineNumbering = new LineNumberingInfo();
			this.columns = new ColumnsInfo();
			this.footNote = new SectionNoteSettings(documentModel);
			this.endNote = new SectionNoteSettings(documentModel);
		}
		#region Properties
		public PageInfo Page { get { return page; } }
		public MarginsInfo Margins { get { return margins; } }
		public PageNumberingInfo PageNumbering { get { return pageNumbering; } }
		public GeneralSectionInfo GeneralSectionInfo { get { return generalSectionInfo; } }
		public LineNumberingInfo LineNumbering { get { return lineNumbering; } }
		public SectionNoteSettings FootNote { get { return footNote; } }
		public SectionNoteSettings EndNote { get { return endNote; } }
		public bool RestartPageNumbering { get { return restartPageNumbering; } set { restartPageNumbering = value; } }
		public ColumnsInfo Columns { get { return columns; } }
		public int CurrentColumnIndex { get { return currentColumnIndex; } set { currentColumnIndex = value; } }
		#endregion
		/// <summary>
		/// Page is left untouched. Every other part copies entry 0 of its cache, except the notes,
		/// which use the default footnote and endnote entries.
		/// </summary>
		public void InitializeDefault(DocumentModel documentModel) {
			DocumentCache cache = documentModel.Cache;
			this.margins.CopyFrom(cache.MarginsInfoCache[0]);
			this.pageNumbering.CopyFrom(cache.PageNumberingInfoCache[0]);
			this.generalSectionInfo.CopyFrom(cache.GeneralSectionInfoCache[0]);
			// Set after the copy, so it overrides whatever the cache default held.
			this.generalSectionInfo.SuppressEndnotes = true;
			this.lineNumbering.CopyFrom(cache.LineNumberingInfoCache[0]);
			this.columns.CopyFrom(cache.ColumnsInfoCache[0]);
			this.footNote.CopyFrom(cache.FootNoteInfoCache[FootNoteInfoCache.DefaultFootNoteItemIndex]);
			this.endNote.CopyFrom(cache.FootNoteInfoCache[FootNoteInfoCache.DefaultEndNoteItemIndex]);
		}
		public void SetCurrentColumnWidth(int value) {
			EnsureCurrentColumnExists();
			this.columns.Columns[currentColumnIndex].Width = value;
		}
		public void SetCurrentColumnSpace(int value) {
			EnsureCurrentColumnExists();
			this.columns.Columns[currentColumnIndex].Space = value;
		}
		/// <summary>
		/// Pads the list with new ColumnInfo entries up to currentColumnIndex. For example, 1
		/// existing column and index 3 adds three entries. A negative index adds nothing, and the
		/// setters' indexing then throws.
		/// </summary>
		protected internal virtual void EnsureCurrentColumnExists() {
			List<ColumnInfo> info = this.columns.Columns;
			if (info.Count < currentColumnIndex + 1) {
				for (int i = info.Count; i <= currentColumnIndex; i++)
					info.Add(new ColumnInfo());
			}
		}
		public void CopyFrom(RtfSectionFormattingInfo info) {
			this.Page.CopyFrom(info.Page);
			this.Margins.CopyFrom(info.Margins);
			this.PageNumbering.CopyFrom(info.PageNumbering);
			this.GeneralSectionInfo.CopyFrom(info.GeneralSectionInfo);
			this.LineNumbering.CopyFrom(info.LineNumbering);
			this.Columns.CopyFrom(info.Columns);
			this.FootNote.CopyFrom(info.FootNote);
			this.EndNote.CopyFrom(info.EndNote);
			this.RestartPageNumbering = info.RestartPageNumbering;
		}
		public RtfSectionFormattingInfo Clone() {
			// The clone reuses this object's document model for its note settings.
			RtfSectionFormattingInfo result = new RtfSectionFormattingInfo(documentModel);
			result.CopyFrom(this);
			return result;
		}
	}
	#endregion
}
