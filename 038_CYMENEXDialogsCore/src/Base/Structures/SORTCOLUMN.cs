/*
 * One sort rule for a view: the property to sort by and its direction.
 */
namespace CYMENEX.Dialogs.Core.Base.Structures
{
    internal struct SORTCOLUMN
    {
        public PropertiesSystem.PropertyKey propkey;
        public SORTDIRECTION direction;
    }
}
