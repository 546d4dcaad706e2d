/*
 * Chart drop-lines toggle along with the shape properties used to draw them.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model
{
    #region ISupportsDropLines
    public interface ISupportsDropLines
    {
        bool ShowDropLines { get; set; }
        ShapeProperties DropLinesProperties { get; }
    }
    #endregion
}
