/*
 * A DXTreeView whose UseThemes always reports true, regardless of what the base would return.
 */
using System.Windows.Forms;
namespace CYMENEX.Utils.Design
{
    public class DXTreeViewControl : DXTreeView
    {
        protected override bool UseThemes
        {
            get { return true; }
        }
    }
}
