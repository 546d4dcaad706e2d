/*
 * Reports an edit value and whether in-place value-change events are processed.
 */
namespace CYMENEX.XtraEditors
{
    public interface IProcessInplaceEditValueChanged
    {
        bool ProcessInplaceEditValueChangedEvent { get; }
        object EditValue { get; }
    }
}
