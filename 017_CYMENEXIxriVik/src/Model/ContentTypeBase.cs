/*
 * Supplies the base for the kinds of content a piece table can hold. Each instance keeps one
 * PieceTable, which it either builds through DocumentModel.CreatePieceTable with itself as owner
 * or receives ready-made, and it reaches the document model through that table. The Is* flags
 * default to describing the main body, and subclasses override only the flags that differ. Section
 * lookup, change application and section formatting are forwarded to the document model, so
 * overrides can redirect them. MainContentType also stores the page count, and
 * CustomCreateVisibleTextFilterEventArgs carries a visible text filter that cannot be null.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.Office.Core;
using CYMENEX.Office.Utils;
using CYMENEX.Data.Native;
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.History;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.SpellChecker;

namespace CYMENEX.IxriVik.Model {
	#region ContentTypeBase
	public abstract class ContentTypeBase {
		readonly PieceTable pieceTable;
		/// <summary>
		/// Passes this object and the optional innerPieceTableId, which may be null, to the
		/// document model, which builds the piece table.
		/// </summary>
		protected ContentTypeBase(DocumentModel documentModel, int? innerPieceTableId = null) {
			this.pieceTable = documentModel.CreatePieceTable(this, innerPieceTableId);
		}
		/// <summary>
		/// Wraps an existing piece table, whose own DocumentModel then backs the DocumentModel
		/// property.
		/// </summary>
		protected ContentTypeBase(PieceTable pieceTable) {
			this.pieceTable = pieceTable;
		}
		public PieceTable PieceTable { get { return pieceTable; } }
		protected internal DocumentModel DocumentModel { get { return pieceTable.DocumentModel; } }
		/// <summary>
		/// By default only IsMain, IsReferenced and SupportsTrackChanges are true, and every other
		/// flag is false.
		/// </summary>
		public virtual bool IsMain { get { return true; } }
		public virtual bool IsHeaderFooter { get { return false; } }
		public virtual bool IsFooter { get { return false; } }
		public virtual bool IsHeader { get { return false; } }
		public virtual bool IsNote { get { return false; } }
		public virtual bool IsFootnote { get { return false; } }
		public virtual bool IsEndnote { get { return false; } }
		public virtual bool IsTextBox { get { return false; } }
		public virtual bool IsComment { get { return false; } }
		public virtual bool IsReferenced { get { return true; } }
		internal virtual bool SupportsTrackChanges { get { return true; } }
		/// <summary>
		/// With a single section, MinValue is returned without searching; otherwise sections are
		/// binary-searched by paragraph index through SectionParagraphIndexComparable.
		/// </summary>
		protected internal virtual SectionIndex LookupSectionIndexByParagraphIndex(ParagraphIndex paragraphIndex) {
			if (this.DocumentModel.Sections.Count == 1)
				return SectionIndex.MinValue;
			SectionParagraphIndexComparable item = new SectionParagraphIndexComparable(paragraphIndex);
			return OfficeAlgorithms.BinarySearch<Section, SectionIndex>(this.DocumentModel.Sections, item);
		}
		/// <summary>
		/// Scopes the change to runs startRunIndex..endRunIndex of this content's own piece table.
		/// </summary>
		protected internal virtual void ApplyChanges(DocumentModelChangeType changeType, RunIndex startRunIndex, RunIndex endRunIndex) {
			this.DocumentModel.ApplyChanges(PieceTable, changeType, startRunIndex, endRunIndex);
		}
		protected internal virtual void ApplyChangesCore(DocumentModelChangeActions actions, RunIndex startRunIndex, RunIndex endRunIndex) {
			this.DocumentModel.ApplyChangesCore(PieceTable, actions, startRunIndex, endRunIndex);
		}
		/// <summary>
		/// The base ignores layoutPosition, so only the log range and the modifier reach the
		/// document model.
		/// </summary>
		protected internal virtual void ApplySectionFormatting(DocumentLayoutPosition layoutPosition, DocumentLogPosition logPositionStart, int length, SectionPropertyModifierBase modifier) {
			this.DocumentModel.ApplySectionFormatting(logPositionStart, length, modifier);
		}
		protected internal virtual T? ObtainSectionsPropertyValue<T>(DocumentLogPosition logPositionStart, int length, SectionPropertyModifier<T> modifier) where T : struct {
			return this.DocumentModel.ObtainSectionsPropertyValue<T>(logPositionStart, length, modifier);
		}
		/// <summary>
		/// The item is added to the document history before it runs, and originalParagraphCount is
		/// stored on it.
		/// </summary>
		protected internal virtual void FixLastParagraphOfLastSection(int originalParagraphCount) {
			FixLastParagraphOfLastSectionHistoryItem item = new FixLastParagraphOfLastSectionHistoryItem(this.PieceTable);
			item.OriginalParagraphCount = originalParagraphCount;
			this.DocumentModel.History.Add(item);
			item.Execute();
		}
		[System.Diagnostics.Conditional("DEBUG")]
		internal void CheckIntegrity() {
		}
		/// <summary>
		/// The base supplies an EmptySpellCheckerManager, and content types that need spell
		/// checking override this method.
		/// </summary>
		protected internal virtual SpellCheckerManager CreateSpellCheckerManager(PieceTable pieceTable) {
			return new EmptySpellCheckerManager(pieceTable);
		}
		/// <summary>
		/// Does nothing here; MainContentType overrides it to store the page count.
		/// </summary>
		protected internal virtual void SetPageCount(int pageCount) {
		}
		/// <summary>
		/// Clears cached indices on every paragraph, then on every table of the piece table, using
		/// the same reset type for both.
		/// </summary>
		internal virtual void ResetFormattingCaches(ResetFormattingCacheType resetFromattingCacheType) {
			ParagraphCollection paragraphs = PieceTable.Paragraphs;
			foreach (Paragraph paragraph in paragraphs)
				paragraph.ResetCachedIndices(resetFromattingCacheType);
			TableCollection tables = PieceTable.Tables;
			foreach (Table table in tables)
				table.ResetCache(resetFromattingCacheType);
		}
		internal virtual void OnShowHiddenTextChanged() {
		}
	}
	#endregion
	public class MainContentType : ContentTypeBase {
		public MainContentType(DocumentModel documentModel)
			: base(documentModel) {
		}
		protected internal override void SetPageCount(int pageCount) {
			DocumentModel.ExtendedDocumentProperties.SetPages(pageCount);
		}
	}
	#region CustomCreateVisibleTextFilterEventArgs
	/// <summary>
	/// Both the constructor and handlers assign TextFilter through the setter, and Guard rejects
	/// null there, so the property never holds null.
	/// </summary>
	public class CustomCreateVisibleTextFilterEventArgs : EventArgs {
		IVisibleTextFilter textFilter;
		public CustomCreateVisibleTextFilterEventArgs(IVisibleTextFilter textFilter) {
			TextFilter = textFilter;
		}
		#region Properties
		public IVisibleTextFilter TextFilter {
			get { return textFilter; }
			set {
				Guard.ArgumentNotNull(value, "value");
				textFilter = value;
			}
		}
		#endregion
	}
	#endregion
}
