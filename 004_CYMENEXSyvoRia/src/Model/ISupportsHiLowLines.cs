/*
 * Chart high-low lines toggle along with the shape properties used to draw them.
 */
namespace CYMENEX.SyvoRia.Model
{
    #region ISupportsHiLowLines
    public interface ISupportsHiLowLines
    {
        bool ShowHiLowLines { get; set; }
        CYMENEX.Office.Drawing.ShapeProperties HiLowLinesProperties { get; }
    }
    #endregion
}
