
namespace CYMENEX.XtraEditors {
    /// <summary>
    /// Radio group item layouts: default, column or flow.
    /// </summary>
    public enum RadioGroupItemsLayout { Default, Column, Flow }
}
