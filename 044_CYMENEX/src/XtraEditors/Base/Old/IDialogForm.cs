/*
 * Extends the public IDialogForm by also exposing its ViewModelController.
 */
namespace CYMENEX.XtraEditors.Base.Old
{
    internal interface IDialogForm : CYMENEX.XtraEditors.Base.IDialogForm
    {
        ViewModelController Controller { get; }
    }
}
