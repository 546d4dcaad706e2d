/*
 * Copies selected ranges of a source piece table into a target document model, together with
 * default properties, styles, document properties and, when the options ask for it, document
 * variables. ExecuteCore builds a single DocumentModelCopyManager and a single
 * CopySectionOperation and reuses them for every range. Before each range it records the target
 * position, then copies that range's content with bookmark copying turned off. It then normalizes
 * the target's tables, and a second loop copies bookmarks to the positions it recorded.
 * AfterBookmarkCopied runs last. The three apply-phase overrides are empty, so all the work
 * happens in ExecuteCore.
 */
#region Using Directives
using System.Collections.Generic;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Services;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.Services;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class DocumentModelCopyCommand : PieceTableCommand {
		readonly DocumentModel targetModel;
		readonly DocumentModelCopyOptions options;
		ContentControlGroup currentContentControlGroup;
		bool fixLastParagraph;
		/// <summary>
		/// Starts at -1 and is handed unchanged to the copy manager's table helper as
		/// CopyFromNestedLevel in ExecuteCore.
		/// </summary>
		int tableCopyFromNestedLevel = -1;
		bool allowCopyWholeFieldResult;
		bool suppressFieldsUpdate;
		bool suppressDocumentPropertiesCopy;
		/// <summary>
		/// The target model and the options must both be non-null. UpdateFieldOperationType starts
		/// as Copy and is later passed to the section copy operation.
		/// </summary>
		public DocumentModelCopyCommand(PieceTable sourcePieceTable, DocumentModel targetModel, DocumentModelCopyOptions options)
			: base(sourcePieceTable) {
			Guard.ArgumentNotNull(targetModel, "targetModel");
			Guard.ArgumentNotNull(options, "options");
			this.targetModel = targetModel;
			this.options = options;
			this.UpdateFieldOperationType = UpdateFieldOperationType.Copy;
		}
		protected DocumentModel TargetModel { get { return targetModel; } }
		public bool FixLastParagraph { get { return fixLastParagraph; } set { fixLastParagraph = value; } }
		public ContentControlGroup CurrentContentControlGroup { get { return currentContentControlGroup; } set { currentContentControlGroup = value; } }
		public int TableCopyFromNestedLevel { get { return tableCopyFromNestedLevel; } set { tableCopyFromNestedLevel = value; } }
		public bool AllowCopyWholeFieldResult { get { return allowCopyWholeFieldResult; } set { allowCopyWholeFieldResult = value; } }
		public bool SuppressFieldsUpdate { get { return suppressFieldsUpdate; } set { suppressFieldsUpdate = value; } }
		public bool SuppressDocumentPropertiesCopy { get { return suppressDocumentPropertiesCopy; } set { suppressDocumentPropertiesCopy = value; } }
		public bool RemoveLeadingPageBreak { get; set; }
		public UpdateFieldOperationType UpdateFieldOperationType { get; set; }
		public bool UpdateIntervals { get; set; }
		public bool SuppressCopyRevisions { get; set; }
		public bool SuppressCopyDeletedRuns { get; set; }
		protected internal override void ExecuteCore() {
			// Default formatting is replaced only when the options say Always. The style pass
			// below always runs, but it only overwrites target styles whose names also exist in
			// the source.
			if (options.DefaultPropertiesCopyOptions == DefaultPropertiesCopyOptions.Always)
				ReplaceDefaultProperties(TargetModel, DocumentModel);
			ReplaceDefaultStyles(TargetModel, DocumentModel);
			CopyDocumentProperties(TargetModel, DocumentModel);
			if (options.CopyDocumentVariables)
				CopyDocumentVariables(TargetModel, DocumentModel);
			TargetModel.DeleteDefaultNumberingList(TargetModel.NumberingLists);
			DocumentModelCopyManager copyManager = CreateDocumentModelCopyManager(PieceTable, TargetModel.MainPieceTable, options);
			copyManager.TableCopyHelper.CopyFromNestedLevel = TableCopyFromNestedLevel;
			copyManager.SuppressCopyRevisions = SuppressCopyRevisions;
			copyManager.SuppressCopyDeletedRuns = SuppressCopyDeletedRuns;
			copyManager.CurrentContentControlGroup = CurrentContentControlGroup;
			// Bookmarks are switched off on this operation because the second loop copies them
			// separately, after the tables have been normalized.
			CopySectionOperation copyOperation = DocumentModel.CreateCopySectionOperation(copyManager);
			copyOperation.ShouldCopyBookmarks = false;
			copyOperation.SuppressFieldsUpdate = SuppressFieldsUpdate;
			copyOperation.AllowCopyWholeFieldResult = AllowCopyWholeFieldResult;
			copyOperation.RemoveLeadingPageBreak = RemoveLeadingPageBreak;
			copyOperation.UpdateFieldOperationType = UpdateFieldOperationType;
			SelectionRangeCollection selectionRanges = options.SelectionRanges;
			// Entry i holds the target position where range i began. The entry is a clone, so it
			// keeps the value from that moment whatever happens to copyManager.TargetPosition
			// later.
			List<DocumentModelPosition> positionsWithCopiedBookmarks = new List<DocumentModelPosition>();
			// The table integrity check stays off while ranges are copied and tables are padded.
			// It is turned back on only after NormalizeTables and the optional last-paragraph fix.
			TargetModel.ActivePieceTable.SuppressTableIntegrityCheck = true;
			for (int i = 0; i < selectionRanges.Count; i++) {
				SelectionRange selectionRange = selectionRanges[i];
				positionsWithCopiedBookmarks.Add(copyManager.TargetPosition.Clone());
				copyOperation.Execute(selectionRange.From, selectionRange.Length, suppressSelection: false);
			}
			NormalizeTables(TargetModel.ActivePieceTable);
			if (FixLastParagraph)
				TargetModel.MainPieceTable.FixLastParagraph();
			TargetModel.ActivePieceTable.SuppressTableIntegrityCheck = false;
			// Each range gets a fresh bookmark operation aimed at the target position recorded for
			// the same index in the first loop, so the two loops must walk selectionRanges in the
			// same order.
			for (int i = 0; i < selectionRanges.Count; i++) {
				SelectionRange selectionRange = selectionRanges[i];
				CopyBookmarksOperation copyBookmarkOperation = CreateCopyBookmarkOperation(copyManager);
				copyBookmarkOperation.TargetBookmarksPosition = positionsWithCopiedBookmarks[i];
				copyBookmarkOperation.Execute(selectionRange.From, selectionRange.Length, suppressSelection: false);
			}
			// When UpdateIntervals is set, intervals are recomputed in every piece table the
			// target returns for GetPieceTables(true), and not only in the main one.
			if (UpdateIntervals)
				foreach (PieceTable pieceTable in TargetModel.GetPieceTables(true))
					pieceTable.UpdateIntervals();
			// The previous flag value is saved and restored in finally, so AfterBookmarkCopied
			// runs with forced structure notifications and the flag still returns to its old value
			// if that call throws.
			bool prevForceNotifyStructureChanged = TargetModel.ForceNotifyStructureChanged;
			TargetModel.ForceNotifyStructureChanged = true;
			try {
				copyOperation.AfterBookmarkCopied();
			} finally {
				TargetModel.ForceNotifyStructureChanged = prevForceNotifyStructureChanged;
			}
		}
		/// <summary>
		/// Virtual factory for the shared copy manager. Its numbering, formatting and shape-id
		/// settings come from the options.
		/// </summary>
		protected virtual DocumentModelCopyManager CreateDocumentModelCopyManager(PieceTable pieceTable, PieceTable targetPieceTable, DocumentModelCopyOptions options) {
			return new DocumentModelCopyManager(pieceTable, targetPieceTable, options.ParagraphNumerationCopyOptions, options.FormattingCopyOptions, options.ShouldCopyShapeId);
		}
		protected virtual CopyBookmarksOperation CreateCopyBookmarkOperation(DocumentModelCopyManager copyManager) {
			return new CopyBookmarksOperation(copyManager);
		}
		/// <summary>
		/// Pads every row so that its grid-aware cell count reaches the table's total column count.
		/// For example, with 5 total columns and a row holding 3 cells, GridAfter grows by 2. After
		/// padding, the method normalizes vertical merging and column spans. The table count is
		/// read once, and BeginUpdate/EndUpdate wrap the whole pass.
		/// </summary>
		void NormalizeTables(PieceTable pieceTable) {
			TableCollection tables = pieceTable.Tables;
			int count = tables.Count;
			pieceTable.DocumentModel.BeginUpdate();
			try {
				for (int i = 0; i < count; i++) {
					Table table = tables[i];
					int maxColumnsCount = table.FindTotalColumnsCountInTable();
					int count2 = table.Rows.Count;
					for (int j = 0; j < count2; j++) {
						TableRow tableRow = table.Rows[j];
						int cellsCount = table.GetTotalCellsInRowConsiderGrid(tableRow);
						if (cellsCount < maxColumnsCount) {
							int gridAfterValue = maxColumnsCount - cellsCount;
							tableRow.GridAfter += gridAfterValue;
						}
					}
					table.NormalizeVerticalMerging();
					table.NormalizeCellColumnSpans();
					table.NormalizeTableCellVerticalMerging();
				}
			} finally {
				pieceTable.DocumentModel.EndUpdate();
			}
		}
		/// <summary>
		/// Overwrites the target's default character, paragraph, table, table cell and table row
		/// properties with the source's. DocumentSettings also receives both models in its CopyFrom
		/// call.
		/// </summary>
		protected internal static void ReplaceDefaultProperties(DocumentModel targetModel, DocumentModel sourceModel) {
			targetModel.DefaultCharacterProperties.Info.CopyFrom(sourceModel.DefaultCharacterProperties.Info);
			targetModel.DefaultParagraphProperties.Info.CopyFrom(sourceModel.DefaultParagraphProperties.Info);
			targetModel.DefaultTableCellProperties.Info.CopyFrom(sourceModel.DefaultTableCellProperties.Info);
			targetModel.DefaultTableProperties.Info.CopyFrom(sourceModel.DefaultTableProperties.Info);
			targetModel.DefaultTableRowProperties.Info.CopyFrom(sourceModel.DefaultTableRowProperties.Info);
			targetModel.DocumentSettings.Info.CopyFrom(sourceModel.DocumentSettings.Info, sourceModel, targetModel);
		}
		/// <summary>
		/// Updates only the styles that already exist in the target. No new styles are added,
		/// unlike CopyStyles.
		/// </summary>
		protected internal static void ReplaceDefaultStyles(DocumentModel targetModel, DocumentModel sourceModel) {
			ReplaceStylesCore<CharacterStyle>(targetModel.CharacterStyles, sourceModel.CharacterStyles);
			ReplaceStylesCore<ParagraphStyle>(targetModel.ParagraphStyles, sourceModel.ParagraphStyles);
			ReplaceStylesCore<TableStyle>(targetModel.TableStyles, sourceModel.TableStyles);
			ReplaceStylesCore<TableCellStyle>(targetModel.TableCellStyles, sourceModel.TableCellStyles);
			ReplaceStylesCore<NumberingListStyle>(targetModel.NumberingListStyles, sourceModel.NumberingListStyles);
		}
		protected internal static void CopyStyles(DocumentModel targetModel, DocumentModel sourceModel) {
			CopyStyles(targetModel, sourceModel, false);
		}
		/// <summary>
		/// Unlike ReplaceDefaultStyles, this merges every source style into the target, adding any
		/// that are missing. When withId is true, it also carries over each source style's Id.
		/// </summary>
		protected internal static void CopyStyles(DocumentModel targetModel, DocumentModel sourceModel, bool withId) {
			targetModel.BeginUpdate();
			CopyStylesCore<CharacterStyle>(targetModel.CharacterStyles, sourceModel.CharacterStyles, withId);
			CopyStylesCore<ParagraphStyle>(targetModel.ParagraphStyles, sourceModel.ParagraphStyles, withId);
			CopyStylesCore<TableStyle>(targetModel.TableStyles, sourceModel.TableStyles, withId);
			CopyStylesCore<TableCellStyle>(targetModel.TableCellStyles, sourceModel.TableCellStyles, withId);
			CopyStylesCore<NumberingListStyle>(targetModel.NumberingListStyles, sourceModel.NumberingListStyles, withId);
			targetModel.EndUpdate();
		}
		/// <summary>
		/// Adds each source variable to the target by name. Whatever happens with a name already
		/// present in the target is left to DocumentVariableCollection.Add.
		/// </summary>
		void CopyDocumentVariables(DocumentModel targetModel, DocumentModel sourceModel) {
			Dictionary<string, object> variables = sourceModel.Variables.Items;
			DocumentVariableCollection targetVariables = targetModel.Variables;
			foreach (string name in variables.Keys)
				targetVariables.Add(name, variables[name]);
		}
		/// <summary>
		/// This is skipped entirely when SuppressDocumentPropertiesCopy is set. Otherwise both the
		/// built-in and the custom properties are copied.
		/// </summary>
		void CopyDocumentProperties(DocumentModel targetModel, DocumentModel sourceModel) {
			if (suppressDocumentPropertiesCopy)
				return;
			targetModel.DocumentProperties.CopyFrom(sourceModel.DocumentProperties);
			targetModel.CustomProperties.CopyFrom(sourceModel.CustomProperties);
		}
		/// <summary>
		/// Walks the target collection and matches each style by StyleName in the source. If no
		/// source style has that name, the target style is left unchanged.
		/// </summary>
		protected internal static void ReplaceStylesCore<T>(StyleCollectionBase<T> targetStyles, StyleCollectionBase<T> sourceStyles) where T : StyleBase<T> {
			int count = targetStyles.Count;
			for (int i = 0; i < count; i++) {
				T item = targetStyles[i];
				T sourceItem = sourceStyles.GetStyleByName(item.StyleName);
				if (sourceItem != null)
					item.CopyProperties(sourceItem);
			}
		}
		/// <summary>
		/// A target style with the same name takes the source style's properties. Otherwise the
		/// source style is copied into the target model, and the returned index locates the new
		/// style so that withId can set its Id.
		/// </summary>
		protected internal static void CopyStylesCore<T>(StyleCollectionBase<T> targetStyles, StyleCollectionBase<T> sourceStyles, bool withId) where T : StyleBase<T> {
			foreach (T item in sourceStyles) {
				string name = item.StyleName;
				T style = targetStyles.GetStyleByName(name);
				if (style != null)
					style.CopyProperties(item);
				else {
					int index = item.Copy(targetStyles.DocumentModel);
					style = targetStyles[index];
				}
				if (withId)
					style.SetId(item.Id);
			}
		}
		/// <summary>
		/// These three overrides are empty on purpose, because ExecuteCore does all the copying and
		/// notification.
		/// </summary>
		protected internal override void CalculateExecutionParameters() { }
		protected internal override void ApplyChanges() { }
		protected internal override void CalculateApplyChangesParameters() { }
	}
}
