/*
 * Four parameterless callbacks, one each for footnote numbering format, restart type, position and
 * starting number.
 */
namespace CYMENEX.IxriVik.Export.Doc {
    #region IFootNoteActions
    public interface IFootNoteActions {
        void NumberingFormatAction();
        void NumberingRestartTypeAction();
        void PositionAction();
        void StartingNumberAction();
    }
    #endregion
}
