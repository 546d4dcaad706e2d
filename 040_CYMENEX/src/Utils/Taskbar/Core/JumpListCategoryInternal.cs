/*
 * Holds jump list items under a caption, and the builder reads both when it appends a custom
 * category.
 */
using System.Collections.ObjectModel;

namespace CYMENEX.Utils.Taskbar.Core
{
    internal class JumpListCategoryInternal : Collection<IJumpListItemInternal>
    {
        public JumpListCategoryInternal(string caption)
        {
            Caption = caption;
        }

        public string Caption { get; set; }
    }
}
