/*
 * Creates and stores the cells of a row in an external sheet. The insert and remove hooks do
 * nothing, and each new cell is bound to the sheet of the owning row.
 */
namespace CYMENEX.SyvoRia.Model.External {
	public class ExternalCellCollection : CellCollectionBase<ExternalCell> {
		public ExternalCellCollection(ExternalRow owner)
			: base(owner) {
		}
		protected internal new ExternalRow Owner { get { return (ExternalRow)base.Owner; } }
		protected override void AfterInsertCell(int innerIndex, ExternalCell cell) {
		}
		protected override void BeforeRemoveCell(ExternalCell cell) {
		}
		public override ExternalCell CreateNewCellCore(CellPosition position) {
			return new ExternalCell(position, Owner.Sheet);
		}
	}
}
