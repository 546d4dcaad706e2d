/*
 * Internal hook that swaps height and width for a drawing object.
 */
namespace CYMENEX.SyvoRia.Model
{
    internal interface ISupportsSwapHeightAndWidth
    {
        void SwapHeightAndWidth(DrawingObject drawingObject);
    }
}
