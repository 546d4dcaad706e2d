/*
 * Copies the main content of a separate source document model into a target piece table at a log
 * position. ExecuteCore checks form-field placement and selects the whole source, minus its last
 * position unless the last paragraph is kept. It then points a copy manager at a run boundary at
 * the target and hands off to the overridable CopyDocumentModelContent, which runs a section copy
 * operation configured from the command's flags. Formatting-change tracking is off from
 * BeginExecute until EndExecute. DocumentModelCopyOptions holds selection ranges and copy
 * settings, and exposes the first range as From and Length.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region PieceTableInsertContentConvertedToDocumentModelCommand
	public class PieceTableInsertContentConvertedToDocumentModelCommand : PieceTableInsertObjectAtLogPositionCommand {
		readonly DocumentModel sourceModel;
		bool isMergingTableCell; 
		readonly InsertOptions insertOptions;
		bool suppressParentFieldsUpdate;
		bool suppressFieldsUpdate;
		bool copyLastParagraph;
		bool pasteFromIE;
		bool hasAdditionalParagraph;
		private ContentControlGroup currentContentControlGroup;
		public PieceTableInsertContentConvertedToDocumentModelCommand(PieceTable targetPieceTable, DocumentModel sourceModel, DocumentLogPosition logPosition, InsertOptions insertOptions, bool forceVisible)
			: base(targetPieceTable, logPosition, forceVisible) {
			Guard.ArgumentNotNull(sourceModel, "sourceModel");
			this.sourceModel = sourceModel;
			this.insertOptions = insertOptions;
		}
		/// <summary>
		/// Defaults to matching destination formatting.
		/// </summary>
		public PieceTableInsertContentConvertedToDocumentModelCommand(PieceTable targetPieceTable, DocumentModel sourceModel, DocumentLogPosition logPosition, bool forceVisible)
			: this(targetPieceTable, sourceModel, logPosition, InsertOptions.MatchDestinationFormatting, forceVisible) {
		}
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.None; } }
		protected DocumentModel SourceModel { get { return sourceModel; } }
		protected internal bool IsMergingTableCell { get { return isMergingTableCell; } set { isMergingTableCell = value; } }
		public InsertOptions InsertOptions { get { return insertOptions; } }
		public bool SuppressParentFieldsUpdate { get { return suppressParentFieldsUpdate; } set { suppressParentFieldsUpdate = value; } }
		public bool SuppressFieldsUpdate { get { return suppressFieldsUpdate; } set { suppressFieldsUpdate = value; } }
		public bool CopyBetweenInternalModels { get; set; }
		public bool CopyLastParagraph { get { return copyLastParagraph; } set { copyLastParagraph = value; } }
		public ContentControlGroup CurrentContentControlGroup { get { return currentContentControlGroup; } set { currentContentControlGroup = value; } }
		public bool PasteFromIE { get { return pasteFromIE; } set { pasteFromIE = value; } }
		public bool SuppressCopySectionProperties { get; set; }
		public bool SuppressCopyFloatingObjects { get; set; }
		/// <summary>
		/// True when the source is the target model itself, or when the source lists no visible
		/// authors and its annotation author equals the target's; in those cases ExecuteCore skips
		/// recalculating the target's visible authors.
		/// </summary>
		public bool SuppressCollectAuthors {
			get {
				if(ReferenceEquals(SourceModel, PieceTable.DocumentModel))
					return true;
				if(SourceModel.AnnotationOptions.VisibleAuthors.Count > 0)
					return false;
				if(string.Compare(SourceModel.AnnotationOptions.Author, PieceTable.DocumentModel.AnnotationOptions.Author) != 0)
					return false;
				return true;
			}
		}
		public bool RemoveLeadingPageBreak { get; set; }
		public bool HasAdditionalParagraph { get { return hasAdditionalParagraph; } set { hasAdditionalParagraph = value; } }
		public bool SuppressFormFieldInsertionCheck { get; set;}
		bool OldTrackFormatting { get; set; }
		protected internal override void BeginExecute() {
			base.BeginExecute();
			// Saved after the base begin logic and restored in EndExecute after the base end
			// logic, so the copied content is not recorded as formatting changes.
			OldTrackFormatting = DocumentModel.DocumentTrackChangesOptions.TrackFormatting;
			DocumentModel.DocumentTrackChangesOptions.TrackFormatting = false;
		}
		protected internal override void EndExecute() {
			base.EndExecute(); 
			DocumentModel.DocumentTrackChangesOptions.TrackFormatting = OldTrackFormatting;
		}
		protected internal override void ExecuteCore() {
			// Outside the main piece table, content that inserted a check box form field is
			// refused unless SuppressFormFieldInsertionCheck is set.
			if(!SuppressFormFieldInsertionCheck && !PieceTable.IsMain && SourceModel.IntermediateModelCheckBoxInserted)
				throw new FormFieldIncorrectSubDocumentException();
			int sourceModelLength = GetDocumentLength(SourceModel);
			SourceModel.Selection.Start = DocumentLogPosition.Zero;
			// Mail-merge KeepLastParagraph forces the last paragraph in, and the field stays set
			// for the later copy in CopyDocumentModelContent.
			if(SourceModel.MailMergeOptions.KeepLastParagraph)
				copyLastParagraph = true;
			// Example: a length of 15 gives a selection end of 14 when the last paragraph is not
			// copied, or 15 when it is.
			SourceModel.Selection.End = new DocumentLogPosition(sourceModelLength - (copyLastParagraph ? 0 : 1));
			PieceTable targetPieceTable = PieceTable;
			DocumentModelCopyManager copyManager = targetPieceTable.GetCopyManager(SourceModel.MainPieceTable, InsertOptions);
			// Shape ids are carried over only when the target model is built for export.
			copyManager.ShouldCopyShapeId = DocumentModel.ModelForExport;
			copyManager.IsInserted = true;
			copyManager.SuppressFloatingObjects = SuppressCopyFloatingObjects;
			copyManager.TargetPosition.LogPosition = LogPosition;
			copyManager.TargetPosition.ParagraphIndex = targetPieceTable.FindParagraphIndex(LogPosition);
			copyManager.CurrentContentControlGroup = currentContentControlGroup;
			copyManager.SuppressCopyDeletedRuns = true;
			RunIndex runIndex;
			DocumentLogPosition runStartLogPosition = targetPieceTable.FindRunStartLogPosition(targetPieceTable.Paragraphs[copyManager.TargetPosition.ParagraphIndex], LogPosition, out runIndex);
			// Content must land on a run boundary: if LogPosition falls inside a run, the run is
			// split there and the index moves to the second half. Example: a run starting at 20
			// with LogPosition 23 is split at offset 3, and the run at index+1 then starts at 23.
			if(runStartLogPosition != LogPosition) {
				targetPieceTable.SplitTextRun(copyManager.TargetPosition.ParagraphIndex, runIndex, LogPosition - runStartLogPosition);
				runStartLogPosition = LogPosition;
				runIndex++;
			}
			copyManager.TargetPosition.RunStartLogPosition = runStartLogPosition;
			copyManager.TargetPosition.RunIndex = runIndex;
			copyManager.CopyAdditionalInfo(CopyBetweenInternalModels);
			// Subclasses may adjust the copy manager here before the shared copy runs.
			CopyDocumentModelContent(copyManager, sourceModelLength);
			if(!SuppressCollectAuthors)
				targetPieceTable.DocumentModel.CalculateVisibleAuthors();
		}
		protected virtual void CopyDocumentModelContent(DocumentModelCopyManager copyManager, int length) {
			// The table helper is given the target paragraph where the copied content starts.
			copyManager.TableCopyHelper.TargetStartParagraphIndex = copyManager.TargetPosition.ParagraphIndex;
			// Tables are copied on this path through the table helper.
			copyManager.TableCopyHelper.SuppressCopyTables = false;
            CopySectionOperation operation = SourceModel.CreateCopySectionOperation(copyManager);
			operation.SuppressParentFieldsUpdate = SuppressParentFieldsUpdate;
			operation.SuppressFieldsUpdate = SuppressFieldsUpdate;
			operation.IsMergingTableCell = IsMergingTableCell;
			operation.SuppressCopySectionProperties = SuppressCopySectionProperties;
			operation.RemoveLeadingPageBreak = RemoveLeadingPageBreak;
			operation.HasAdditionalParagraph = HasAdditionalParagraph;
			if(pasteFromIE)
				operation.UpdateFieldOperationType = UpdateFieldOperationType.PasteFromIE;
			// This assignment comes last, so a target built for export replaces the paste-from-IE
			// update type.
			if(copyManager.TargetModel.ModelForExport)
				operation.UpdateFieldOperationType = UpdateFieldOperationType.CreateModelForExport;
			// Copies from the source start, and the same rule as the selection drops the last
			// position unless CopyLastParagraph is set.
			operation.Execute(DocumentLogPosition.Zero, length - (CopyLastParagraph ? 0 : 1), true);
		}
		/// <summary>
		/// Returns the position just past the end of the last paragraph as an int count; for
		/// example, a last paragraph at 10 with length 5 gives 15.
		/// </summary>
		internal int GetDocumentLength(DocumentModel documentModel) {
			Paragraph lastParagraph = documentModel.MainPieceTable.Paragraphs.Last;
			return lastParagraph.LogPosition + lastParagraph.Length - DocumentLogPosition.Zero;
		}
	}
	#endregion
	#region DocumentModelCopyOptions
	/// <summary>
	/// Describes what a copy covers and how: a non-empty set of selection ranges plus numbering,
	/// default-property, formatting and document-variable options.
	/// </summary>
	public class DocumentModelCopyOptions {
		readonly SelectionRangeCollection selectionRanges;
		bool copyDocumentVariables;
		/// <summary>
		/// Defaults: numbering is always copied, default properties never, formatting matches the
		/// destination and document variables are not copied.
		/// </summary>
		ParagraphNumerationCopyOptions paragraphNumerationCopyOptions = ParagraphNumerationCopyOptions.CopyAlways;
		DefaultPropertiesCopyOptions defaultPropertiesCopyOptions = DefaultPropertiesCopyOptions.Never;
		FormattingCopyOptions formattingCopyOptions = FormattingCopyOptions.MatchDestinationFormatting;
		/// <summary>
		/// Builds a single range that starts at from with the given length.
		/// </summary>
		public DocumentModelCopyOptions(DocumentLogPosition from, int length) {
			selectionRanges = new SelectionRangeCollection();
			selectionRanges.Add(new SelectionRange(from, length));
		}
		/// <summary>
		/// Rejects a null or empty collection, because From and Length index the first range.
		/// </summary>
		public DocumentModelCopyOptions(SelectionRangeCollection selectionRanges) {
			Guard.ArgumentNotNull(selectionRanges, "SelectionRangeCollection");
			if(selectionRanges.Count == 0)
				Exceptions.ThrowArgumentException("SelectionRanges empty", selectionRanges);
			this.selectionRanges = selectionRanges;
		}
		public SelectionRangeCollection SelectionRanges { get { return selectionRanges; } }
		public DefaultPropertiesCopyOptions DefaultPropertiesCopyOptions { get { return defaultPropertiesCopyOptions; } set { defaultPropertiesCopyOptions = value; } }
		public bool CopyDocumentVariables { get { return copyDocumentVariables; } set { copyDocumentVariables = value; } }
		public bool ShouldCopyShapeId { get; internal set; }
		public ParagraphNumerationCopyOptions ParagraphNumerationCopyOptions { get { return paragraphNumerationCopyOptions; } set { paragraphNumerationCopyOptions = value; } }
		public FormattingCopyOptions FormattingCopyOptions { get { return formattingCopyOptions; } set { formattingCopyOptions = value; } }
		/// <summary>
		/// From and Length read and write only the first range, even when several ranges are
		/// present.
		/// </summary>
		public DocumentLogPosition From { get { return selectionRanges[0].From; } set { selectionRanges[0].From = value; } }
		public int Length { get { return selectionRanges[0].Length; } set { selectionRanges[0].Length = value; } }
	}
	#endregion
}
