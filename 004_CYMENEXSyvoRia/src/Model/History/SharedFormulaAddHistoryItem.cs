/*
 * Undo/redo record for adding a shared formula to a worksheet's shared-formula collection at a
 * fixed index. Redo inserts the held formula at that index and undo removes that index, so the
 * index must still refer to the same slot when undo runs. When writing, the formula is registered
 * as an object and referred to by its id; its full data is written only in the undone state.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SharedFormulaAddHistoryItem : SpreadsheetHistoryItem {
        readonly SharedFormula sharedFormula;
        readonly int sharedFormulaIndex;

        public SharedFormulaAddHistoryItem(Worksheet sheet, SharedFormula sharedFormula, int sharedFormulaIndex)
            : base(sheet) {
            this.sharedFormula = sharedFormula;
            this.sharedFormulaIndex = sharedFormulaIndex;
        }
        public SharedFormula SharedFormula { get { return sharedFormula; } }
        public int SharedFormulaIndex { get { return sharedFormulaIndex; } }
        protected override void UndoCore() {
            Worksheet.SharedFormulas.RemoveCore(sharedFormulaIndex);
        }
        protected override void RedoCore() {
            Worksheet.SharedFormulas.AddCore(sharedFormulaIndex, sharedFormula);
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(sharedFormula);
        }
        /// <summary>
        /// When the item is undone, the formula has been removed from the worksheet, and only then
        /// is its full data written here.
        /// </summary>
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if (undone)
                writer.WriteObject(sharedFormula);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(writer.GetObjectId(sharedFormula));
            writer.Write(sharedFormulaIndex);
        }
    }
}
