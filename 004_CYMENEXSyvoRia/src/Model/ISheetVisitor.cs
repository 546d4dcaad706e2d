/*
 * Visitor over the two sheet kinds, worksheet and chartsheet, resolved by overload.
 */
namespace CYMENEX.SyvoRia.Model
{
    #region ISheetVisitor
    public interface ISheetVisitor
    {
        void Visit(Worksheet worksheet);
        void Visit(Chartsheet chartsheet);
    }
    #endregion
}
