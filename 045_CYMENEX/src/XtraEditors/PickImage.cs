/*
 * An obsolete, empty ImageComboBoxEdit subclass, hidden from the toolbox, with all behaviour
 * inherited.
 */
namespace CYMENEX.XtraEditors {
    using System;
    using System.ComponentModel;

    [ToolboxItem(false), CYMENEX.Utils.Design.DefaultBindingPropertyEx("EditValue"), Obsolete("Use the ImageComboBoxEdit control instead.")]
    public class PickImage : ImageComboBoxEdit
    {
    }
}
