/*
 * A three-way item kind, whose default value is Worksheet, and a set of action flags.
 */
namespace CYMENEX.DataAccess.Wizard.Presenters
{
    using System;

    public enum ItemType
    {
        Worksheet,
        DefinedName,
        Table
    }

    /// <summary>
    /// EditRemove is 4 + 8 = 12; HasFlag(EditRemove) needs both bits, so a value of 4 alone fails
    /// it.
    /// </summary>
    [Flags]
    public enum MultiQueryItemActions
    {
        None = 0,
        Expand = 1,
        Add = 2,
        Edit = 4,
        Remove = 8,
        EditRemove = Edit + Remove
    }
}
