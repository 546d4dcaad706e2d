/*
 * Process-wide static switches for reordering, with every switch starting as
 * DefaultBoolean.Default.
 */
namespace CYMENEX.Utils.DragDrop
{
    public static class DragDropReorderingOptions
    {
        public static DefaultBoolean DenyReorderingForSortedOrFilteredDataView = DefaultBoolean.Default;
        public static DefaultBoolean DenyReorderingForDataTableWithAutoIncrementColumns = DefaultBoolean.Default;
    }
}
