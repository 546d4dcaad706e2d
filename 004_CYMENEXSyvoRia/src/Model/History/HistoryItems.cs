/*
 * Undo and redo records for index changes on tables and table styles. Each item reapplies OldIndex
 * on undo and NewIndex on redo through SetIndexCore. The accessor it uses is chosen by the item's
 * type and, where used, its element index.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.History {
	#region TableBorderFormatIndexChangeHistoryItem
	public class TableBorderFormatIndexChangeHistoryItem : TableFormatIndexChangeHistoryItemBase {
		#region Constructors
		public TableBorderFormatIndexChangeHistoryItem(Table obj, int elementIndex) : base(obj, elementIndex) {
		}
		public TableBorderFormatIndexChangeHistoryItem(Table obj)
			: base(obj) {
		}
		#endregion
		protected override void UndoCore() {
			// ElementIndex selects which border element's accessor receives the old index.
			Object.SetIndexCore(Table.GetTableBorderFormatIndexAccessor(ElementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Table.GetTableBorderFormatIndexAccessor(ElementIndex), NewIndex, ChangeActions);
		}
	}
	#endregion
	#region TableApplyFlagsIndexChangeHistoryItem
	public class TableApplyFlagsIndexChangeHistoryItem : TableHistoryItem {
		#region Constructors
		public TableApplyFlagsIndexChangeHistoryItem(Table obj) : base(obj) {
		}
		#endregion
		protected override void UndoCore() {
			Object.SetIndexCore(Table.TableApplyFlagsIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Table.TableApplyFlagsIndexAccessor, NewIndex, ChangeActions);
		}
	}
	#endregion
	#region TableStyleHistoryItem
	public class TableStyleHistoryItem : IndexChangedHistoryItemCore<DocumentModelChangeActions> {
		readonly TableStyle style;
		int elementIndex;
		/// <summary>
		/// Called inside the base() argument, so a null style is rejected before the base
		/// constructor runs.
		/// </summary>
		static IDocumentModelPart GetModelElement(TableStyle style) {
			Guard.ArgumentNotNull(style, "style");
			return style.DocumentModel;
		}
		#region Constructors
		public TableStyleHistoryItem(TableStyle style, int elementIndex)
			: base(GetModelElement(style)) {
			this.style = style;
			this.elementIndex = elementIndex;
		}
		/// <summary>
		/// This overload leaves elementIndex at 0, so undo and redo address the accessor for
		/// element 0.
		/// </summary>
		public TableStyleHistoryItem(TableStyle style)
			: base(GetModelElement(style)) {
			this.style = style;
		}
		#endregion
		#region Properties
		public TableStyle Style { get { return style; } }
		#endregion
		#region IIndexChangedHistoryItem Members
		public override IIndexBasedObject<DocumentModelChangeActions> GetObject() {
			// Returns null; the style itself is exposed through GetTargetObject.
			return null;
		}
		#endregion
		protected override void UndoCore() {
			style.SetIndexCore(style.GetIndexAccessor(elementIndex), OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			style.SetIndexCore(style.GetIndexAccessor(elementIndex), NewIndex, ChangeActions);
		}
		public override object GetTargetObject() {
			return style;
		}
		/// <summary>
		/// elementIndex is written after the base data; Read must consume the fields in this same
		/// order.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(elementIndex);
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			// Restores the element index so a replayed item addresses the same accessor.
			elementIndex = reader.ReadInt32();
		}
	}
	#endregion
}
