/*
 * A jump list item with no data that marks a separator and is hidden from the designer toolbox and
 * design surface.
 */
using System.ComponentModel;

namespace CYMENEX.Utils.Taskbar
{
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class JumpListItemSeparator : Component, IJumpListItem
    {
        public override string ToString()
        {
            return "Separator";
        }
    }
}
