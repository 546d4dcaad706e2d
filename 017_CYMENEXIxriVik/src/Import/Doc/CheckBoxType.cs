/*
 * Doc form field control kinds: text box, check box or dropdown list box.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    #region CheckBoxType
    public enum CheckBoxType {
        TextBox,
        CheckBox,
        DropdownListBox
    }
    #endregion
}
