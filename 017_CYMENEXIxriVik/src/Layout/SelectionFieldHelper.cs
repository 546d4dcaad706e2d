/*
 * Finds the field holding a selection and tells whether it should be selected as one rectangular
 * object.
 */
namespace CYMENEX.IxriVik.Layout {
    #region SelectionFieldHelper
    public class SelectionFieldHelper {
        #region Fields
        readonly Model.Field field;
        #endregion
        public SelectionFieldHelper (Model.Selection selection) {
            FieldController fieldController = new FieldController();
            this.field = fieldController.FindFieldBySelection(selection);
        }
        #region Properties
        protected Model.Field Field { get { return field; } }
        #endregion
        public bool ShouldCreateRectangularObjectSelection() {
            if (Field == null)
                return false;
            // True when the result spans exactly one run, e.g. Start 4 and End 5.
            return Field.Result.End - Field.Result.Start == 1;
        }
        /// <summary>
        /// Dereferences Field, so it needs a field found for the selection.
        /// </summary>
        public Model.RunIndex GetFieldResultStart() {
            return Field.Result.Start;
        }
    }
    #endregion
}
