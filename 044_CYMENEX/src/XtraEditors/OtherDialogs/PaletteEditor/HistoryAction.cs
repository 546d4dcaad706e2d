/*
 * An undoable step: a delegate plus the value to pass it, where running the step yields its
 * inverse step.
 */
namespace CYMENEX.XtraEditors.OtherDialogs.PaletteEditor {
    class HistoryAction {
        public delegate object ActionDelegate(object value);
        readonly ActionDelegate action;
        readonly object undoValue;
        public HistoryAction(ActionDelegate action, object undoValue) {
            this.action = action;
            this.undoValue = undoValue;
        }
        public HistoryAction Execute() {
            // The delegate's return value becomes the value the next run will pass.
            return new HistoryAction(action, action(undoValue));
        }
    }
}
