/*
 * Undo/redo record for removing a shared formula from a worksheet by index. Redo looks up the
 * formula at that index, keeps a reference to it and removes it; undo puts the kept formula back
 * at the same index. The formula is therefore known only after a redo or a Read, and it is written
 * as an object id.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
    public class SharedFormulaRemoveHistoryItem : SpreadsheetHistoryItem {
        readonly int sharedFormulaIndex;
        SharedFormula sharedFormula;

        public SharedFormulaRemoveHistoryItem(Worksheet sheet, int sharedFormulaIndex)
            : base(sheet) {
            this.sharedFormulaIndex = sharedFormulaIndex;
        }
        public int SharedFormulaIndex { get { return sharedFormulaIndex; } }
        public SharedFormula SharedFormula { get { return sharedFormula; } }
        protected override void UndoCore() {
            Worksheet.SharedFormulas.AddCore(sharedFormulaIndex, sharedFormula);
        }
        protected override void RedoCore() {
            // The formula is captured on each redo rather than in the constructor, so the
            // reference is whatever sits at the index when it is removed.
            sharedFormula = Worksheet.SharedFormulas[sharedFormulaIndex];
            Worksheet.SharedFormulas.RemoveCore(sharedFormulaIndex);
        }
        public override void Register(IHistoryWriter writer, bool undone) {
            base.Register(writer, undone);
            writer.RegisterObject(sharedFormula);
        }
        /// <summary>
        /// The full formula data is written only while not undone, the state in which redo has
        /// taken the formula out of the worksheet.
        /// </summary>
        public override void WriteObjects(IHistoryWriter writer, bool undone) {
            if (!undone)
                writer.WriteObject(sharedFormula);
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write(sharedFormulaIndex);
            writer.Write(writer.GetObjectId(sharedFormula));
        }
        /// <summary>
        /// Resolves the formula from an object id through the reader.
        /// </summary>
        public override void Read(IHistoryReader reader) {
            base.Read(reader);
            sharedFormula = reader.GetObject(reader.ReadInt32()) as SharedFormula;
        }
    }
}
