/*
 * Internal status of a document state: default, open, or close.
 */
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    enum DocumentStateStatus
    {
        Default,
        Open,
        Close
    }
}
