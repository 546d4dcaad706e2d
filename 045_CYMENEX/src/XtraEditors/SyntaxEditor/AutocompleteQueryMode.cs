/*
 * Internal modes for an autocomplete query: forced, hidden, or visible.
 */
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Repository;
using System.Windows.Forms;
using System.Security.Permissions;
namespace CYMENEX.XtraEditors.SyntaxEditor
{
    enum AutocompleteQueryMode
    {
        Forced,
        Hidden,
        Visible
    }
}
