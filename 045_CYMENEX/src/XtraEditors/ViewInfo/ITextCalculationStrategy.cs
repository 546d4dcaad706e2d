using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Text.Internal;
using System.Drawing;

namespace CYMENEX.XtraEditors.ViewInfo
{
    public interface ITextCalculationStrategy {
        /// <summary>
        /// Calculates the text best size.
        /// </summary>
        /// <param name="cache">Graphics cache object to draw with.</param>
        /// <param name="availableWidth">The width that is available for calculating.</param>
        /// <param name="appearances">The list of appearance object used for text styling.</param>
        Size CalcTextBestSize(GraphicsCache cache, int availableWidth, params AppearanceObject[] appearances);
        /// <summary>
        /// Overload that measures within given bounds instead of within a width alone.
        /// </summary>
        Size CalcTextBestSize(GraphicsCache cache, Rectangle bounds, params AppearanceObject[] appearances);
        /// <summary>
        /// Gets the link block included in the calculated view info by the specified point.
        /// </summary>
        /// <param name="pt">The point.</param>
        /// <returns>Link block object or null.</returns>
        StringBlock GetLinkByPoint(Point pt);
    }
}
