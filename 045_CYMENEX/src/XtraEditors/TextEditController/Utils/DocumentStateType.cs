/*
 * Names four kinds of document edit: insert, remove, delete, and replace.
 */
namespace CYMENEX.XtraEditors.TextEditController.Utils
{
    enum DocumentStateType
    {
        Insert,
        Remove,
        Delete,
        Replace
    }
}
