/*
 * A table definition's length is given either in pixels or in star units.
 */
namespace CYMENEX.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType
    {
        Pixel,
        Star
    }
}
